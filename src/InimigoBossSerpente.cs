/*
 * A segmented serpent boss whose phases are driven by its health. Each time its health runs out,
 * triggerVidaAcabou advances comportamento and restarts R_comportamento, which sets new health and
 * runs the branch for that phase. Phase 0 builds a 200-segment body. Phase 1 recentres the boss,
 * spins it, appends 100 more segments and alternates them between wandering and halting. Phase 2
 * holds the centre and repeats random spawn attacks, and phase 3 plays the death. Once R_Init has
 * set the ship as alvo, FixedUpdate turns the head and pushes it forward unless parado is set,
 * while partes is shared by the phases and filhoMorreu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class InimigoBossSerpente : Boss
{
    public InimigoSerpente troncoPrefab;
    /// <summary>
    /// Body segments in chain order: index 0 links to this boss and each later entry to the one
    /// before it, apart from the break at the start of the phase 1 batch. Entries read as null once
    /// their segment is destroyed.
    /// </summary>
    public List<InimigoSerpente> partes = new List<InimigoSerpente>();
    public InimigoBossCelula bossCelula;
    public SuperEmitter superEmitter;
    public GameObject tiro;
    public GameObject alienCuspido;
    public GameObject olhoL;
    public GameObject olhoR;
    public ParticleSystem bloodShower;
    public ParticleSystem bloodSpill;
    public ParticleSystem shockWave;
    public Material materialTrail;
    public float velocidade;
    float velocidadeOriginal;
    Transform alvo;
    bool dash = false;
    /// <summary>
    /// While true, FixedUpdate leaves the Rigidbody2D velocity alone, so tweens and zeroed
    /// velocities are not overwritten.
    /// </summary>
    bool parado = false;
    bool rotacionarOlhando = false;
    bool esquerdaDireita = false;
    // Start is called before the first frame update
    void Start () {
        initBoss ();
        velocidadeOriginal = velocidade;
        StartCoroutine (R_Init ());
    }

    public override void aposReceberDano () {

    }

    IEnumerator R_Init () {
        yield return new WaitForSeconds (0.1f);
        // Until this runs alvo is null, so for the first 0.1 s FixedUpdate neither turns nor moves
        // the boss.
        alvo = GM.instance.Nave.transform;
    }

    public override void triggerVidaAcabou () {
        vidaAcabou = false;
        // Each time health runs out the boss moves one phase on: 0 to 1, 1 to 2, then 2 to 3.
        comportamento++;
        // Phase 2 never exits on its own; phase 3 ends its loop by stopping the boss's coroutines.
        ultimaCoroutineUsada = R_comportamento ();
        StartCoroutine (ultimaCoroutineUsada);
    }

    public override IEnumerator R_comportamento () {
        if (comportamento == 0) {
            vida = 200;
            vidaMaxima = 200;
            // Segment i gets a delaytime of 0.2·i s, so the last of the 200 gets 39.8 s; each
            // segment links to the one before it, forming one chain behind the head.
            for (int i = 0; i < 200; i++) {
                InimigoSerpente temp = Instantiate (troncoPrefab, transform.position, Quaternion.identity);
                partes.Add (temp);
                if (i == 0) {
                    temp.pai = this;
                }
                else {
                    temp.pai = partes[(i - 1)];
                }
                temp.paiBoss = this;
                temp.sprite.color = new Color (0.86f, 0.7f, 1f, 1);
                temp.limitesDeArenaNuncaDestruir = true;
                temp.gameObject.SetActive (true);
                temp.delaytime = 0.2f * i;
            }
            yield return new WaitForSeconds (0.5f);
        }
        else if (comportamento == 1) {
            vidaMaxima = 100;
            vida = 100;
            // Setting parado and zeroing velocity keeps FixedUpdate from fighting the 3 s DOMove
            // to the arena centre and the 720° spin over 1 s that follows.
            parado = true;
            GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
            transform.DOMove (new Vector2 (0, 0), 3);
            yield return new WaitForSeconds (3);
            transform.DOLocalRotate (new Vector3 (0, 0, 720), 1, RotateMode.FastBeyond360);
            yield return new WaitForSeconds (1);
            // These segments are appended after the existing ones, so segment 0 of this loop
            // chains to this boss, not to the tail, and each later one to the one added before it.
            for (int i = 0; i < 100; i++) {
                InimigoSerpente temp = Instantiate (troncoPrefab, new Vector2 (0, 20), Quaternion.identity);
                partes.Add (temp);
                if (i == 0) {
                    temp.pai = this;
                }
                else {
                    temp.pai = partes[(partes.Count - 2)];
                }
                temp.paiBoss = this;
                temp.sprite.color = new Color (1, 0.937f, 0.243f, 1);
                temp.limitesDeArenaNuncaDestruir = true;
                temp.gameObject.SetActive (true);
            }
            parado = false;
            // Halting loop: every remaining segment wanders for 6 s, then all are stopped with
            // velocity zeroed for 10 s. Null entries are segments destroyed since they were added,
            // so they are skipped.
            yield return new WaitForSeconds (6);
            while (comportamento == 1) {
                for (int i = 0; i < partes.Count; i++) {
                    if (partes[i] == null)
                        continue;
                    partes[i].perambulando = true;
                }
                yield return new WaitForSeconds (6);
                for (int i = 0; i < partes.Count; i++) {
                    if (partes[i] == null)
                        continue;
                    partes[i].GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
                    partes[i].perambulando = false;
                }
                yield return new WaitForSeconds (10);
                if (comportamento != 1)
                    break;
            }

        }
        else if (comportamento == 2) {
            vidaMaxima = 400;
            vida = 400;
            // parado stays true for this whole phase, so the boss stays at the centre and only
            // turns; two red shock waves 0.25 s apart open each attack.
            resistencia = 0;
            parado = true;
            GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
            transform.DOMove (new Vector2 (0, 0), 2);
            yield return new WaitForSeconds (2);
            while (true) {

                ParticleSystem shock = Instantiate (shockWave, transform.position, Quaternion.identity);
                ParticleSystem.MainModule ma = shock.main;
                ma.startColor = Color.red;
                yield return new WaitForSeconds (0.25f);
                shock = Instantiate (shockWave, transform.position, Quaternion.identity);
                ma = shock.main;
                ma.startColor = Color.red;

                // Random.Range with int bounds excludes the upper one, so attack is 0, 1 or 2 with
                // equal chance.
                int attack = Random.Range (0, 3);
                if (attack == 0) {
                    // Three turns over 12 s while 400 small aliens leave 0.025 s apart (10 s in
                    // all) within 10° of the current facing; they home back on the boss with
                    // decaying steering and have 2 health.
                    transform.DORotate (new Vector3 (0, 0, 1080), 12, RotateMode.FastBeyond360);
                    steer = 0.1f;
                    int vlr = 0;
                    while (vlr < 400) {
                        InimigoAlienPequeno temp = superEmitter.disparar (alienCuspido.gameObject, transform.localRotation.eulerAngles.z + Random.Range (-10f, 10f), 15, new Vector2 (0, 0)).GetComponent<InimigoAlienPequeno> ();
                        temp.comportamentoSurgir = 6;
                        temp.ignorarDrop = true;
                        temp.transform.DOScale (new Vector2 (0f, 0f), 0.5f).From ();
                        temp.alvo = transform;
                        temp.steer = 0.1f;
                        temp.steerDecay (0.005f);
                        temp.sprite.color = new Color (1, 0.7f, 0.7f);
                        temp.vidaMaxima = 2;
                        temp.vida = 2;
                        yield return new WaitForSeconds (0.025f);
                        vlr++;
                    }
                    yield return new WaitForSeconds (4);
                }
                else if (attack == 1) {
                    // Nine tougher aliens, 1 s apart, are fired along the facing with a blood
                    // spill; they home on the ship, have 10 health and leave a red trail lasting 4
                    // s.
                    for (int i = 0; i < 9; i++) {
                        InimigoAlienPequeno temp = superEmitter.disparar (alienCuspido.gameObject, transform.localRotation.eulerAngles.z, 15, new Vector2 (0, 0)).GetComponent<InimigoAlienPequeno> ();
                        ParticleSystem particleTemp = Instantiate (bloodSpill, transform);
                        particleTemp.transform.rotation = transform.rotation;
                        temp.comportamentoSurgir = 7;
                        temp.ignorarDrop = true;
                        temp.velocidade = 12;
                        temp.vidaMaxima = 10;
                        temp.vida = 10;
                        temp.steer = 0.1f;
                        temp.steerDecay (0.005f);
                        temp.sprite.color = new Color (1, 0.7f, 0.7f);
                        temp.extenderLimitesDeArena = false;
                        temp.alvo = GM.instance.Nave.transform;
                        TrailRenderer tr = temp.gameObject.AddComponent<TrailRenderer> ();
                        tr.startColor = Color.red;
                        tr.endColor = Color.red;
                        tr.startWidth = 0.5f;
                        tr.endWidth = 0;
                        tr.material = materialTrail;
                        tr.time = 4;
                        yield return new WaitForSeconds (1);
                    }

                }
                else if (attack == 2) {
                    // Seven rings from the boss's position: each of the first three is followed by
                    // 1.5 s, the rest by 0.25 s, so the burst speeds up.
                    for (int i = 0; i < 7; i++) {
                        GameObject[] gTemps = superEmitter.dispararCirculo (alienCuspido, 0, 5, new Vector2 (0, 0), 1, 60, transform.position);
                        for (int index = 0; index < gTemps.Length; index++) {
                            gTemps[index].GetComponent<InimigoAlienPequeno> ().comportamentoSurgir = 6;
                            gTemps[index].GetComponent<InimigoAlienPequeno> ().ignorarDrop = true;
                            gTemps[index].transform.DOScale (new Vector2 (0f, 0f), 0.5f).From ();
                        }
                        if (i < 3) {
                            yield return new WaitForSeconds (1.5f);
                        }
                        else {
                            yield return new WaitForSeconds (0.25f);
                        }
                    }
                    yield return new WaitForSeconds (4);
                }
                // Every attack ends with this 4 s rest; attacks 0 and 2 add their own 4 s before
                // it, attack 1 does not.
                yield return new WaitForSeconds (4);
            }
        }
        else if (comportamento == 3) {
            StopAllCoroutines ();
            StartCoroutine (animMorrer ());

        }

    }

    /// <summary>
    /// Waits for the frame's end, clears alvo so FixedUpdate stops steering, halts the body, shows
    /// a blood shower for 4 s, then removes it and calls Morrer(true).
    /// </summary>
    IEnumerator animMorrer () {
        yield return new WaitForEndOfFrame ();
        alvo = null;
        GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
        GameObject gTemp = Instantiate (bloodShower.gameObject, transform.position, Quaternion.identity);
        yield return new WaitForSeconds (4);
        Destroy (gTemp);
        Morrer (true);
    }

    private void FixedUpdate () {
        // Steering runs only while alvo is set; the push uses transform.up, so the boss moves
        // along whatever facing it has after olharPara.
        if (alvo != null) {
            if (!esquerdaDireita) {
                olharPara (alvo.position);
            }

            if (!parado) {
                GetComponent<Rigidbody2D> ().velocity = transform.up * velocidade;
            }
        }
        if (dash) {
            velocidade = Mathf.Lerp (velocidade, velocidadeOriginal, 0.01f);
            if (velocidade == velocidadeOriginal)
                dash = false;
        }
        if (esquerdaDireita) {
            transform.up = GetComponent<Rigidbody2D> ().velocity.normalized;
            GetComponent<Rigidbody2D> ().velocity = new Vector3 (Mathf.Sin (Time.time * 1) * 10, GetComponent<Rigidbody2D> ().velocity.y, 0);
            GetComponent<Rigidbody2D> ().velocity = new Vector3 (GetComponent<Rigidbody2D> ().velocity.x, Mathf.Sin (Time.time * 5) * 6, 0);
        }

    }
    /// <summary>
    /// Rebuilds the chain after a segment dies. A null entry is removed and i is set to -1 so the
    /// scan restarts at 0. Otherwise index 0 links to the boss and each other entry to the one
    /// before it. Example: for [A,B,C] with B dead, A links to the boss and C to A. This also joins
    /// the phase 1 segments onto the tail of the phase 0 ones.
    /// </summary>
    public void filhoMorreu (InimigoSerpente morto) {
        partes.Remove (morto);
        for (int i = 0; i < partes.Count; i++) {
            if (partes[i] == null) {
                partes.RemoveAt (i);
                i = -1;
            }
            else if (i == 0) {
                partes[i].GetComponent<InimigoSerpente> ().pai = this;
            }
            else {
                partes[i].GetComponent<InimigoSerpente> ().pai = partes[i - 1];
            }
        }
    }
}
