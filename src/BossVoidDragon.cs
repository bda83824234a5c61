/*
 * Runs a boss fight made of twelve endless attack patterns, followed by a scripted death sequence.
 * Start launches the movimento wander loop and shuffles comportamentosOrdem. R_comportamento maps
 * the current comportamento through that list to one pattern. Each pattern clears enemy shots and
 * sets moverSe to decide whether movimento may keep moving the boss, then spawns shots and beams
 * through HyperEmitter; GM.instance.dificuldade == 2 switches on other timings or extra shots.
 * Helper coroutines steer single shots after they are fired, and each stops once its shot is
 * destroyed. When health runs out, triggerVidaAcabou stops all coroutines and plays animMorte,
 * which ends in Morrer(true).
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BossVoidDragon : Boss
{
    /// <summary>
    /// Beam prefab used by patterns 1, 2, 5 and 11. Each copy gets its delay set right after
    /// Instantiate, and patterns 1 and 2 also set tempoAtivacao.
    /// </summary>
    public InimigoRaio raio;
    /// <summary>
    /// Instantiated as a child at the boss's local origin in patterns 3 and 5. Its rotation, driven
    /// by girar, supplies the firing angles there, and in pattern 5 it also carries four beams.
    /// </summary>
    public PlataformaDummy dummyPrefab;
    public InimigoBulletGigante tiroGigante;
    /// <summary>
    /// animMorte reads a Cloth component from entries 0 to 3, so this array needs at least four
    /// elements with Cloth attached. voidBloods likewise needs four entries.
    /// </summary>
    public GameObject[] tentaculos;
    public ParticleSystem visualWave;
    public ParticleSystem visualParticles;
    public SpriteRenderer visualSprite;
    public ParticleSystem impact, wave, shockSpawnWave;
    public ParticleSystem[] voidBloods;
    public ParticleSystem flameMorte;
    /// <summary>
    /// Gate read by movimento: while false, no new wander tween starts. Patterns that hold the boss
    /// still set it false and also DOKill the tween already running.
    /// </summary>
    public bool moverSe = true;
    /// <summary>
    /// R_comportamento reads comportamentosOrdem[comportamento], so comportamento must stay within
    /// 0..11 or the List indexer throws ArgumentOutOfRangeException.
    /// </summary>
    List<int> comportamentosOrdem = new List<int>() { 0,1,2,3,4,5,6,7,8,9,10,11 };
    void Start(){
        this.initBoss();
        // movimento starts here and runs until triggerVidaAcabou calls StopAllCoroutines.
        StartCoroutine(movimento());
        comportamentosOrdem.Shuffle ();
    }
    /// <summary>
    /// Runs an intro step and then one of the twelve pattern blocks below. Every block loops
    /// forever, so once a block matches, none of the later tests is reached, and this coroutine
    /// ends only when it is stopped.
    /// </summary>
    public override IEnumerator R_comportamento(){
        PlataformaDummy dummy = null;
        // On the first phase, the boss's tweens are killed and it moves to (0, 10), waiting out
        // the whole 4-second tween before attacking. Later phases only pause for 1 second.
        if (comportamento == 0) {
            GM.instance.matarTodosTirosInimigos ();
            this.transform.DOKill ();
            moverSe = false;
            this.transform.DOMove (new Vector2 (0, 10), 4);
            yield return new WaitForSeconds (4f);
        } else {
            yield return new WaitForSeconds(1f);
        }
        if(comportamentosOrdem [comportamento] == 0){
            GM.instance.matarTodosTirosInimigos();
            this.transform.DOKill();
            moverSe = true;
            while(true){
                // Both volleys share the same position and speed 3. circleRicochete gets true for
                // the first volley and false for the second, so the two sets zigzag as mirror
                // images.
                TiroInimigoGenerico[] tirosTemp = HyperEmitter.instance.dispararTiroInimigoEmCirculo(0,0f,3f,this.transform.position, 0.1f,20, this.gameObject,false,false);
                for(int n=0;n<tirosTemp.Length;n++){
                    StartCoroutine(circleRicochete(tirosTemp[n],true));
                }
                tirosTemp = HyperEmitter.instance.dispararTiroInimigoEmCirculo(0,0f,3f,this.transform.position, 0.1f,20, this.gameObject,false,false);
                for(int n=0;n<tirosTemp.Length;n++){
                    StartCoroutine(circleRicochete(tirosTemp[n],false));
                }
                // A fresh pair of volleys comes every 1 s on difficulty 2 and every 3 s otherwise,
                // while the earlier shots keep zigzagging.
                yield return new WaitForSeconds ((GM.instance.dificuldade==2)?1f:3f);
            }
        }
        if (comportamentosOrdem [comportamento] == 1) {
            GM.instance.matarTodosTirosInimigos ();
            this.transform.DOKill ();
            moverSe = false;
            // Pattern 1 draws diagonal beam sweeps and then an edge grid. The delay value is
            // handed to every beam in the pattern.
            float delayRaio = (GM.instance.dificuldade == 2) ? 0.5f : 1f;
            while (true) {
                // x = -16 + 6 * vlr gives -16, -10 ... 56 for vlr 0..12, at y 14 tilted -135
                // degrees. One beam per physics step makes the line appear as a sweep.
                for (int vlr = 0; vlr < 13; vlr++) {
                    InimigoRaio raioTemp = Instantiate (raio, new Vector2 (-16 + vlr * 6, 14), Quaternion.identity);
                    raioTemp.tempoAtivacao = 0.5f;
                    raioTemp.delay = delayRaio;
                    raioTemp.transform.rotation = Quaternion.Euler (0, 0, -135f);
                    yield return new WaitForFixedUpdate ();
                }
                // This loop counts down from 13, so x = 16 - 6 * vlr runs from -62 up to 16 (14
                // beams), tilted -45 degrees to cross the first pass.
                for (int vlr = 13; vlr >= 0; vlr--) {
                    InimigoRaio raioTemp = Instantiate (raio, new Vector2 (16 - vlr * 6, 14), Quaternion.identity);
                    raioTemp.tempoAtivacao = 0.5f;
                    raioTemp.delay = delayRaio;
                    raioTemp.transform.rotation = Quaternion.Euler (0, 0, -45f);
                    yield return new WaitForFixedUpdate ();
                }
                yield return new WaitForSeconds (2f);
                GM.instance.matarTodosTirosInimigos ();
                // Seven beams go on the left edge x = -24 with y from -14 to 10 in steps of 4.
                // Then twelve go along the bottom y = -14 with x from -24 to 20, rotated 90
                // degrees.
                for (int vlr = 0; vlr < 7; vlr++) {
                    InimigoRaio raioTemp = Instantiate (raio, new Vector2 (-24, -14 + vlr * 4), Quaternion.identity);
                    raioTemp.tempoAtivacao = 0.5f;
                    raioTemp.delay = delayRaio;
                    yield return new WaitForFixedUpdate ();
                }
                for (int vlr = 0; vlr < 12; vlr++) {
                    InimigoRaio raioTemp = Instantiate (raio, new Vector2 (-24 + vlr * 4, -14), Quaternion.Euler (0, 0, 90));
                    raioTemp.tempoAtivacao = 0.5f;
                    raioTemp.delay = delayRaio;
                    yield return new WaitForFixedUpdate ();
                }
                yield return new WaitForSeconds (2f);
                GM.instance.matarTodosTirosInimigos ();
            }
        }
        if (comportamentosOrdem [comportamento] == 2) {
            GM.instance.matarTodosTirosInimigos ();
            this.transform.DOKill ();
            moverSe = false;
            while (true) {
                // Pattern 2 places 60 beams on difficulty 2 and 40 otherwise. Integer Random.Range
                // excludes its max, so x falls in -23..22, y in -13..12 and the angle in
                // -180..179.
                for (int vlr = 0; vlr <((GM.instance.dificuldade==2)?60:40); vlr++) {
                    InimigoRaio raioTemp = Instantiate (raio, new Vector2 (Random.Range(-23,23), Random.Range(-13,13)), Quaternion.Euler(0,0,Random.Range(-180,180)));
                    raioTemp.tempoAtivacao = 2f;
                    raioTemp.delay = 2f;
                    yield return new WaitForFixedUpdate ();
                }
                yield return new WaitForSeconds (3f);
                GM.instance.matarTodosTirosInimigos ();
            }
        }
        if (comportamentosOrdem [comportamento] == 3) {
            GM.instance.matarTodosTirosInimigos();
            this.transform.DOKill();
            moverSe = true;
            // Pattern 3 keeps the boss wandering while a child dummy at its centre sets the spiral
            // angle.
            dummy = Instantiate (dummyPrefab,this.transform);
            dummy.transform.girar(1);
            dummy.transform.localPosition = Vector2.zero;
            float giro = 1f;
            for (int vlr = 1; true; vlr++) {
                // Angles come from the dummy's localRotation, so the four shots stay 90 degrees
                // apart and turn with whatever spin girar gives the dummy. One set fires every 5
                // physics steps.
                HyperEmitter.instance.dispararTiroInimigo (0, dummy.transform.localRotation.eulerAngles.z, 10, this.transform.position);
                HyperEmitter.instance.dispararTiroInimigo (0, dummy.transform.localRotation.eulerAngles.z + 90, 10, this.transform.position);
                HyperEmitter.instance.dispararTiroInimigo (0, dummy.transform.localRotation.eulerAngles.z + 180, 10, this.transform.position);
                HyperEmitter.instance.dispararTiroInimigo (0, dummy.transform.localRotation.eulerAngles.z + 270, 10, this.transform.position);
                yield return new WaitForFixedUpdate ();
                yield return new WaitForFixedUpdate ();
                yield return new WaitForFixedUpdate ();
                yield return new WaitForFixedUpdate ();
                yield return new WaitForFixedUpdate ();
                // Every 50 sets, giro steps up and girar is called again with it: giro becomes 2
                // at vlr 50 and 3 at vlr 100. Difficulty 2 also fires a type-1 volley at those
                // moments.
                if (vlr % 50 == 0) {
                    giro++;
                    dummy.transform.girar (giro);
                    if (GM.instance.dificuldade == 2) {
                        HyperEmitter.instance.dispararTiroInimigoEmCirculo (1, 0f, 18f, this.transform.position, 0.1f, 40, this.gameObject, false, false);
                    }
                }
            }
        }
        if (comportamentosOrdem [comportamento] == 4) {
            GM.instance.matarTodosTirosInimigos ();
            // Pattern 4 does not DOKill, and it sets moverSe true, so the boss keeps wandering
            // while it fires.
            moverSe = true;
            while (true) {
                TiroInimigoGenerico[] tiros = HyperEmitter.instance.dispararTiroInimigoEmCirculo (3, 0f, 8f, this.transform.position, 0.1f, 30, this.gameObject, false, false);
                for (int n = 0; n < tiros.Length; n++) {
                    // Each shot gets executarComportamento 7, then 8 with 5.5, in the same frame
                    // it spawns.
                    tiros [n].executarComportamento (7, 0f, 0f, 0f);
                    tiros [n].executarComportamento (8, 5.5f, 0f, 0f);
                }
                yield return new WaitForSeconds (2.5f);
                // A cycle on difficulty 2 lasts 2.5 + 0.25 + 1.5 = 4.25 s and adds two type-2
                // volleys. Otherwise it lasts 2.5 + 2.5 = 5 s.
                if (GM.instance.dificuldade == 2) {
                    HyperEmitter.instance.dispararTiroInimigoEmCirculo (2, 0f, 14f, this.transform.position, 0.1f, 30, this.gameObject, false, false);
                    yield return new WaitForSeconds (0.25f);
                    HyperEmitter.instance.dispararTiroInimigoEmCirculo (2, 0f, 14f, this.transform.position, 0.1f, 30, this.gameObject, false, false);
                    yield return new WaitForSeconds (1.5f);
                } else {
                    yield return new WaitForSeconds (2.5f);
                }
            }
        }
        if (comportamentosOrdem [comportamento] == 5) {
            // Creates the child dummy if this call has not made one yet, then starts its spin with
            // girar(1).
            if (dummy == null) {
                dummy = Instantiate (dummyPrefab,this.transform);
                dummy.transform.localPosition = Vector2.zero;
            }
            dummy.transform.girar(1);
            GM.instance.matarTodosTirosInimigos();
            this.transform.DOKill();
            moverSe = false;
            InimigoRaio[] raioTemp = new InimigoRaio[4];
            // The boss is centred at (0, 10) over 2 s before firing starts.
            this.transform.DOMove (new Vector2 (0, 10), 2);
            yield return new WaitForSeconds (2f);
            for (int vlr = 0; true; vlr++) {
                // Unlike pattern 3, these shots read the dummy's world rotation, which also
                // includes any rotation of the boss transform.
                HyperEmitter.instance.dispararTiroInimigo (0, dummy.transform.rotation.eulerAngles.z, 8, this.transform.position);
                HyperEmitter.instance.dispararTiroInimigo (0, dummy.transform.rotation.eulerAngles.z + 90, 8, this.transform.position);
                HyperEmitter.instance.dispararTiroInimigo (0, dummy.transform.rotation.eulerAngles.z + 180, 8, this.transform.position);
                HyperEmitter.instance.dispararTiroInimigo (0, dummy.transform.rotation.eulerAngles.z + 270, 8, this.transform.position);
                yield return new WaitForFixedUpdate ();
                yield return new WaitForFixedUpdate ();
                yield return new WaitForFixedUpdate ();
                yield return new WaitForFixedUpdate ();
                yield return new WaitForFixedUpdate ();
                yield return new WaitForFixedUpdate ();
                yield return new WaitForFixedUpdate ();
                yield return new WaitForFixedUpdate ();
                // One shot set fires every 8 physics steps on difficulty 2 and every 10 otherwise.
                if (GM.instance.dificuldade != 2) {
                    yield return new WaitForFixedUpdate ();
                    yield return new WaitForFixedUpdate ();
                }
                // At iteration 20, four beams are parented to the dummy at local angles 0, 90, 180
                // and 270. They rotate with it and stay aligned with the four shot streams.
                if (vlr == 20) {
                    raioTemp [0] = Instantiate (raio,dummy.transform);
                    raioTemp [0].transform.localRotation = Quaternion.Euler (0, 0, 0);
                    raioTemp [0].transform.localPosition = Vector2.zero;
                    raioTemp [0].delay = 1;
                    raioTemp [1] = Instantiate (raio,dummy.transform);
                    raioTemp [1].transform.localRotation = Quaternion.Euler (0, 0, 90);
                    raioTemp [1].transform.localPosition = Vector2.zero;
                    raioTemp [1].delay = 1;
                    raioTemp [2] = Instantiate (raio,dummy.transform);
                    raioTemp [2].transform.localRotation = Quaternion.Euler (0, 0, 180);
                    raioTemp [2].transform.localPosition = Vector2.zero;
                    raioTemp [2].delay = 1;
                    raioTemp [3] = Instantiate (raio,dummy.transform);
                    raioTemp [3].transform.localRotation = Quaternion.Euler (0, 0, 270);
                    raioTemp [3].transform.localPosition = Vector2.zero;
                    raioTemp [3].delay = 1;
                }
                // On difficulty 2, girar(1) runs at 10, beams appear at 20, girar(-1) runs at 35
                // and the beams are removed at 45. Resetting vlr to 0 makes the loop's increment
                // restart at 1, so a hard cycle is 45 iterations (45 × 8 = 360 physics steps). The
                // normal branch resets at 35 (35 × 10 = 350 steps). The Morrer calls rely on the
                // beams made at 20 earlier in the same cycle.
                if (GM.instance.dificuldade == 2) {
                    if (vlr == 35) {
                        dummy.transform.girar (-1);
                    }
                    if (vlr == 45) {
                        raioTemp [0].Morrer ();
                        raioTemp [1].Morrer ();
                        raioTemp [2].Morrer ();
                        raioTemp [3].Morrer ();
                        vlr = 0;
                    }
                    if (vlr == 10) {
                        dummy.transform.girar (1);
                    }
                } else {
                    if (vlr == 35) {
                        raioTemp [0].Morrer ();
                        raioTemp [1].Morrer ();
                        raioTemp [2].Morrer ();
                        raioTemp [3].Morrer ();
                        vlr = 0;
                    }
                }
            }
        }
        if (comportamentosOrdem [comportamento] == 6) {
            GM.instance.matarTodosTirosInimigos();
            this.transform.DOKill();
            moverSe = false;
            while (true) {
                // envergadura1 climbs by 2 from 0 to 46, then wraps to -45 and climbs in odd steps
                // -45, -43 ... 45 before wrapping again. envergadura2 mirrors this downward,
                // giving two fans that sweep against each other.
                float envergadura1 = 0;
                float envergadura2 = 0;
                for (int vlr = 0; vlr < 400; vlr++) {
                    if (envergadura1 >= 45) {
                        envergadura1 = -45;
                    } else {
                        envergadura1 += 2;
                    }
                    if (envergadura2 <= -45) {
                        envergadura2 = 45;
                    } else {
                        envergadura2 -= 2;
                    }
                    // Each angle gets up to ±10 degrees of jitter. The integer Random.Range(12,
                    // 16) gives a speed of 12..15.
                    TiroInimigoGenerico tiroTemp = HyperEmitter.instance.dispararTiroInimigo (3, envergadura1 + Random.Range (-10f, 10f), Random.Range (12, 16), this.transform.position);
                    tiroTemp.executarComportamento (6, 0.5f, 0, 0f);
                    tiroTemp.extenderLimitesDeArena = true;
                    tiroTemp = HyperEmitter.instance.dispararTiroInimigo (3, envergadura2 + Random.Range (-10f, 10f), Random.Range (12, 16), this.transform.position);
                    tiroTemp.executarComportamento (6, 0.5f, 0f, 0f);
                    tiroTemp.extenderLimitesDeArena = true;
                    // Difficulty 2 waits 1 physics step per pair and moves the boss at vlr 0 and
                    // 200. Otherwise it waits 2 steps and moves at 0, 100, 200 and 300. Both cases
                    // relocate every 200 physics steps. The target's x range depends on which side
                    // of 0 the boss is on, and y is -2 or -1.
                    if (GM.instance.dificuldade == 2) {
                        yield return new WaitForFixedUpdate ();
                        if (vlr % 200 == 0) {
                            this.transform.DOMove (new Vector2 ((transform.position.x < 0) ? Random.Range (21, 2) : Random.Range(-21,-2), Random.Range (-2, 0)), 4).SetEase (Ease.InOutSine);
                        }
                    } else {
                        yield return new WaitForFixedUpdate ();
                        yield return new WaitForFixedUpdate ();
                        if (vlr % 100 == 0) {
                            this.transform.DOMove (new Vector2 ((transform.position.x < 0f) ? Random.Range (21, 2) : Random.Range(-21,-2), Random.Range (-2, 0)), 4).SetEase (Ease.InOutSine);
                        }
                    }
                }
                yield return new WaitForSeconds (2);
            }
        }
        if (comportamentosOrdem [comportamento] == 7) {
            GM.instance.matarTodosTirosInimigos();
            this.transform.DOKill();
            moverSe = false;
            // Firing starts 0.5 s into the 2-second move to (0, 10), so the first balls launch
            // while the boss is still travelling.
            this.transform.DOMove (new Vector2 (0, 10), 2);
            yield return new WaitForSeconds (0.5f);
            while (true) {
                Instantiate (wave, transform.position, Quaternion.identity);
                // Three balls fire at random integer angles in -180..179 at speed 14, and each is
                // handed to ballTrail.
                TiroInimigoGenerico tiroTemp = HyperEmitter.instance.dispararTiroInimigo (0, Random.Range (-180, 180), 14f, this.transform.position);
                StartCoroutine (ballTrail(tiroTemp));
                tiroTemp = HyperEmitter.instance.dispararTiroInimigo (0, Random.Range (-180, 180), 14f, this.transform.position);
                StartCoroutine (ballTrail(tiroTemp));
                tiroTemp = HyperEmitter.instance.dispararTiroInimigo (0, Random.Range (-180, 180), 14f, this.transform.position);
                StartCoroutine (ballTrail(tiroTemp));
                yield return new WaitForSeconds (9f);
            }
        }
        if (comportamentosOrdem [comportamento] == 8) {
            GM.instance.matarTodosTirosInimigos();
            this.transform.DOKill();
            moverSe = true;
            yield return new WaitForSeconds (0.5f);
            for (int vlr = 0; true; vlr++) {
                GameObject gTemp;
                if (GM.instance.dificuldade == 2) {
                    if (vlr % 2 == 0) {
                        // On difficulty 2, even vlr spawns at the top y 14 with gravityScale 0.5
                        // and odd vlr at the bottom y -14 with -0.5, so both sets fall toward the
                        // middle. Otherwise only the top spawn is used.
                        gTemp = HyperEmitter.instance.disparar (tiroGigante.gameObject, 180f, 0, new Vector2 (Random.Range (-23f, 23), 14f));
                        gTemp.GetComponent<Rigidbody2D> ().gravityScale = 0.5f;
                    } else {
                        gTemp = HyperEmitter.instance.disparar (tiroGigante.gameObject, 180f, 0, new Vector2 (Random.Range (-23f, 23), -14f));
                        gTemp.GetComponent<Rigidbody2D> ().gravityScale = -0.5f;
                    }
                } else {
                    gTemp = HyperEmitter.instance.disparar (tiroGigante.gameObject, 180f, 0, new Vector2 (Random.Range (-23f, 23), 14f));
                    gTemp.GetComponent<Rigidbody2D> ().gravityScale = 0.5f;
                }
                // The body is switched to Dynamic so that the gravityScale set above actually
                // moves it.
                gTemp.GetComponent<Rigidbody2D> ().bodyType = RigidbodyType2D.Dynamic;
                gTemp.GetComponent<Rigidbody2D> ().angularDrag = 0f;
                gTemp.transform.localScale = new Vector3 (2, 2, 2);
                gTemp.GetComponent<InimigoBulletGigante> ().dano = 2f;
                gTemp.GetComponent<InimigoBulletGigante> ().explodirComDisparos = true;
                gTemp.GetComponent<InimigoBulletGigante> ().explodirComDisparosGravidade = false;
                yield return new WaitForSeconds ((GM.instance.dificuldade == 2) ? 0.5f : 1f);
            }
        }
        if (comportamentosOrdem [comportamento] == 9) {
            GM.instance.matarTodosTirosInimigos();
            this.transform.DOKill();
            moverSe = false;
            yield return new WaitForSeconds (0.5f);
            while (true) {
                for (int anel = 0; anel < 5; anel++) {
                    // Five volleys fire in the same frame at speed 15, with 40 passed as the count
                    // argument on difficulty 2 and 30 otherwise.
                    TiroInimigoGenerico[] tirosTemp = HyperEmitter.instance.dispararTiroInimigoEmCirculo (0, 0f, 15f, this.transform.position, 0.1f, (GM.instance.dificuldade == 2) ? 40 : 30, this.gameObject, false, false);
                    for (int n = 0; n < tirosTemp.Length; n++) {
                        tirosTemp [n].rb.bodyType = RigidbodyType2D.Dynamic;
                        // Drag 1.5 + 0.5 * anel gives 1.5, 2, 2.5, 3 and 3.5, so volleys launched
                        // together slow down at different distances.
                        tirosTemp [n].rb.drag = 1.5f + anel * 0.5f;
                        // delayAndShoot waits 1.5 s, matching the pause below, so the enlarged
                        // wave spawns as the shots turn and relaunch.
                        StartCoroutine (delayAndShoot(tirosTemp [n]));
                    }
                }
                yield return new WaitForSeconds (1.5f);
                ParticleSystem ondaTemp = Instantiate (wave, transform.position, Quaternion.identity);
                ondaTemp.transform.localScale = new Vector2 (2, 2);
                // A full cycle takes 1.5 + 1 = 2.5 s on difficulty 2 and 3.5 s otherwise.
                yield return new WaitForSeconds ((GM.instance.dificuldade == 2) ? 1 : 2);
            }
        }
        if (comportamentosOrdem [comportamento] == 10) {
            GM.instance.matarTodosTirosInimigos();
            this.transform.DOKill();
            moverSe = true;
            yield return new WaitForSeconds (0.5f);
            for (int vlr = 0; true; vlr++) {
                // One shot near 90 degrees is pushed rightward by lateralGravity(false). One near
                // -90 is pushed leftward and tinted green by lateralGravity(true). A pair fires
                // every 10 physics steps.
                TiroInimigoGenerico tiroTemp = HyperEmitter.instance.dispararTiroInimigo (3, 90 + Random.Range (-20, 20), Random.Range (16, 8), transform.position);
                StartCoroutine (lateralGravity (tiroTemp, false));
                tiroTemp = HyperEmitter.instance.dispararTiroInimigo (3, -90 + Random.Range (-20, 20), Random.Range (16, 8), transform.position);
                StartCoroutine (lateralGravity (tiroTemp, true));
                // On difficulty 2, every 10th pair (vlr 0, 10, 20 ...) adds a fan of 18 yellow
                // shots at -45, -40 ... 40 degrees.
                if (GM.instance.dificuldade == 2 && vlr % 10 == 0) {
                    for (int n = 0; n < 18; n++) {
                        tiroTemp = HyperEmitter.instance.dispararTiroInimigo (3, -45 + n * 5, 12, transform.position);
                        tiroTemp.executarComportamento (6, 0.5f, 0, 0f);
                        tiroTemp.GetComponent<SpriteRenderer> ().color = Color.yellow;
                        tiroTemp.extenderLimitesDeArena = true;
                    }
                }
                for (int vlr2 = 0; vlr2 < 10; vlr2++) {
                    yield return new WaitForFixedUpdate ();
                }
            }
        }
        if (comportamentosOrdem [comportamento] == 11) {
            GM.instance.matarTodosTirosInimigos ();
            this.transform.DOKill ();
            moverSe = false;
            transform.DOMove (new Vector2 (0, 11), 2f);
            yield return new WaitForSeconds (0.5f);
            // vlr is the sweep offset. Starting downward from 20, it fires at 20, 15 ... 0, -5.
            // Since -5 < 0, it flips upward and fires 0 ... 20, 25, and since 25 > 20 it flips
            // back. So vlr spans -5..25, and the angle 180 + (vlr - 10) sweeps 165..195 degrees.
            int vlr = 20;
            bool direcao = true;
            bool direcaoRaio = true;
            InimigoRaio[] raios = new InimigoRaio[6];
            for (int vlr3 = 0; true; vlr3++) {
                // Six fixed emitters sit 8 units apart at x -20..20 on y 13, all sharing the
                // current sweep angle.
                HyperEmitter.instance.dispararTiroInimigo (1, 180 + (vlr + -10), 10, new Vector2 (-20, 13));
                HyperEmitter.instance.dispararTiroInimigo (1, 180 + (vlr + -10), 10, new Vector2 (-12, 13));
                HyperEmitter.instance.dispararTiroInimigo (1, 180 + (vlr + -10), 10, new Vector2 (-4, 13));
                HyperEmitter.instance.dispararTiroInimigo (1, 180 + (vlr + -10), 10, new Vector2 (4, 13));
                HyperEmitter.instance.dispararTiroInimigo (1, 180 + (vlr + -10), 10, new Vector2 (12, 13));
                HyperEmitter.instance.dispararTiroInimigo (1, 180 + (vlr + -10), 10, new Vector2 (20, 13));
                if (vlr > 20) {
                    direcao = true;
                }
                if (vlr < 0) {
                    direcao = false;
                }
                if (direcao) {
                    vlr -= 5;
                } else {
                    vlr += 5;
                }
                if (vlr3 % 10 == 0) {
                    // Every 10th iteration, starting at 0, three type-2 shots are aimed at the
                    // Nave's current position. Each starts from the left or right edge (x -23 or
                    // 23, chosen by Random.Range(0, 2)) at a random height of -12..12; the last
                    // argument is 0, -5 or 5.
                    HyperEmitter.instance.dispararTiroInimigoEm (2, GM.instance.Nave.transform.position, 14, new Vector2 (new int[] {-23,23}[Random.Range(0,2)], Random.Range (-12f, 12f)), null, 0);
                    HyperEmitter.instance.dispararTiroInimigoEm (2, GM.instance.Nave.transform.position, 14, new Vector2 (new int[] {-23,23}[Random.Range(0,2)], Random.Range (-12f, 12f)), null, -5);
                    HyperEmitter.instance.dispararTiroInimigoEm (2, GM.instance.Nave.transform.position, 14, new Vector2 (new int[] {-23,23}[Random.Range(0,2)], Random.Range (-12f, 12f)), null, 5);
                }
                // On difficulty 2, every 40 iterations the previous beams are removed (Unity's
                // bool test skips empty or destroyed slots) and six new ones spawn. They alternate
                // between the left edge x -23 with y -13..-3 facing 0 and the right edge x 23 with
                // y 13..3 facing 180.
                if (GM.instance.dificuldade == 2 && vlr3 % 40 == 0) {
                    for (int n = 0; n < raios.Length; n++) {
                        if (raios [n]) {
                            raios [n].Morrer ();
                        }
                        raios [n] = Instantiate (raio, (direcaoRaio)?new Vector2(-23,-13+n*2):new Vector2(23,13-n*2),Quaternion.Euler(0,0,(direcaoRaio)?0:180));
                        raios [n].delay = 2;
                    }
                    direcaoRaio = !direcaoRaio;
                }
                for (int vlr2 = 0; vlr2 < 10; vlr2++) {
                    yield return new WaitForFixedUpdate ();
                }
            }
        }

    }
    override public void preMorte(){
        GM.instance.matarTodosTirosInimigos ();
    }
    override public void triggerVidaAcabou(){
        // StopAllCoroutines ends every coroutine running on this component, including movimento
        // and the per-shot helpers. This stops all spawning and steering before the death
        // animation starts.
        StopAllCoroutines ();
        StartCoroutine (animMorte());
    }
    /// <summary>
    /// The waits below add up to 1+3+1+1+1+5+3+3+2+5 = 25 s before Morrer(true), so the tentacles'
    /// 50-second DOLocalMove tweens are still running at that point.
    /// </summary>
    public IEnumerator animMorte(){
        GM.instance.matarTodosTirosInimigos ();
        moverSe = false;
        this.transform.DOKill();
    
        yield return new WaitForSeconds (1f);

        this.transform.DOMove (new Vector2 (0, 0), 1);

        yield return new WaitForSeconds (3f);

        // Cloth worldAccelerationScale is set to 1 on all four tentacles before they are pulled
        // away, so the cloth reacts to that movement.
        tentaculos [0].GetComponent<Cloth> ().worldAccelerationScale = 1;
        tentaculos [1].GetComponent<Cloth> ().worldAccelerationScale = 1;
        tentaculos [2].GetComponent<Cloth> ().worldAccelerationScale = 1;
        tentaculos [3].GetComponent<Cloth> ().worldAccelerationScale = 1;

        // The tentacles leave one per second, going right, up, left and down. Each moves 40 units
        // in local space over 50 s and plays its matching voidBloods effect.
        tentaculos [0].transform.DOLocalMove (new Vector2 (40, 0), 50);
        voidBloods [0].Play ();

        yield return new WaitForSeconds (1f);

        tentaculos [1].transform.DOLocalMove (new Vector2 (0, 40), 50);
        voidBloods [1].Play ();

        yield return new WaitForSeconds (1f);

        tentaculos [2].transform.DOLocalMove (new Vector2 (-40, 0), 50);
        voidBloods [2].Play ();

        yield return new WaitForSeconds (1f);

        tentaculos [3].transform.DOLocalMove (new Vector2 (0, -40), 50);
        voidBloods [3].Play ();

        yield return new WaitForSeconds (5f);

        // Four shock waves spawn 24 units left and right and 14 units up and down from the origin.
        Instantiate (shockSpawnWave,new Vector2(-24,0),Quaternion.identity);
        Instantiate (shockSpawnWave,new Vector2(0,-14),Quaternion.identity);
        Instantiate (shockSpawnWave,new Vector2(24,0),Quaternion.identity);
        Instantiate (shockSpawnWave,new Vector2(0,14),Quaternion.identity);

        yield return new WaitForSeconds (3f);

        flameMorte.Play ();

        yield return new WaitForSeconds (3f);

        visualParticles.Stop ();
        visualWave.Stop ();

        // The sprite fades out over 2 s, matched by the 2-second wait that follows.
        visualSprite.DOFade (0, 2);

        yield return new WaitForSeconds (2f);

        flameMorte.Stop ();

        yield return new WaitForSeconds (5f);

        Morrer (true);
    }
    /// <summary>
    /// Adds 0.1 to the x velocity every physics step, acting like sideways gravity: rightward when
    /// direcao is false, leftward and green when true. After 50 steps the shot has gained 5 units/s
    /// sideways. It ends once Unity's overloaded == reports the shot as destroyed.
    /// </summary>
    IEnumerator lateralGravity(TiroInimigoGenerico tiro,bool direcao){
        tiro.extenderLimitesDeArena = true;
        if (direcao) {
            tiro.GetComponent<SpriteRenderer> ().color = Color.green;
        }
        while (true) {
            if (tiro == null) {
                yield break;
            }
            if (direcao) {
                tiro.rb.velocity = new Vector2(tiro.rb.velocity.x-0.1f,tiro.rb.velocity.y);
            } else {
                tiro.rb.velocity = new Vector2(tiro.rb.velocity.x+0.1f,tiro.rb.velocity.y);
            }
            yield return new WaitForFixedUpdate ();            
        }
    }
    /// <summary>
    /// Points the shot along its motion and waits while drag slows it. If the shot still exists,
    /// drag is removed, the sprite becomes sprites[1] (so sprites needs at least two entries) and
    /// the scale doubles. The shot then turns by a random integer -180..179 from its heading and
    /// relaunches at speed 10 along its new up.
    /// </summary>
    IEnumerator delayAndShoot(TiroInimigoGenerico tiro){
        tiro.extenderLimitesDeArena = true;
        tiro.transform.up = tiro.rb.velocity;
        yield return new WaitForSeconds (1.5f);

        if(tiro == null){
            yield break;
        }
        tiro.rb.drag = 0f;
        tiro.GetComponent<SpriteRenderer> ().sprite = tiro.sprites[1];
        tiro.transform.localScale = new Vector2 (2, 2);
        tiro.transform.Rotate (new Vector3(0, 0, Random.Range (-180, 180)));
        tiro.rb.velocity = tiro.transform.up * 10;
    }
    /// <summary>
    /// The ball grows to scale 4 over 0.5 s. Over 100 iterations, 3 physics steps apart, it drops a
    /// speed-0 shot at its position each time, tied to it through delayAndFollow. On difficulty 2,
    /// vlr 0, 25, 50 and 75 also fire a volley from the ball. A ball that lasts all 100 iterations
    /// gets an impact effect and Morrer; if it is destroyed earlier, the loop exits without the
    /// impact.
    /// </summary>
    IEnumerator ballTrail(TiroInimigoGenerico tiro){
        tiro.executarComportamento (7, 0f, 0f, 0f);
        tiro.executarComportamento (6, 0f, 0f, 0f);
        tiro.transform.DOScale (new Vector2 (4, 4), 0.5f);
        for (int vlr = 0; vlr < 100; vlr++) {
            if(tiro == null){
                yield break;
            }
            TiroInimigoGenerico tiroTemp = HyperEmitter.instance.dispararTiroInimigo (0, 0f, 0, tiro.transform.position);
            StartCoroutine (delayAndFollow (tiroTemp,tiro));
            if (GM.instance.dificuldade==2 && vlr % 25 == 0) {
                HyperEmitter.instance.dispararTiroInimigoEmCirculo (2, 0f, 12f, tiro.transform.position, 0.1f, 20, tiro.gameObject, false, false);
            }
            for (int vlr2 = 0; vlr2 < 3; vlr2++) {
                yield return new WaitForFixedUpdate ();
            }

        }
        if(tiro != null){
            Instantiate (impact, tiro.transform.position, Quaternion.identity);
            tiro.Morrer ();
        }
    }
    IEnumerator delayAndFollow(TiroInimigoGenerico tiro,TiroInimigoGenerico tiroPai){
        // Trail shots stay still until their parent ball is destroyed, so the whole trail is
        // released together.
        yield return new WaitUntil(() => tiroPai == null);

        yield return new WaitForSeconds (0.5f);

        // Checked after each wait because the shot may have been destroyed in the meantime.
        if (tiro == null) {
            yield break;
        }
        // Float Random.Range gives each velocity component a value in -6..6, and the sprite is
        // then turned to face it. The shot is removed 1.5 s later.
        tiro.rb.velocity = new Vector2 (Random.Range (-6f, 6f), Random.Range (-6f, 6f));
        tiro.GetComponent<SpriteRenderer> ().sprite = tiro.sprites [1];
        tiro.transform.localScale = new Vector2 (2, 2);
        tiro.transform.up = tiro.rb.velocity;
        yield return new WaitForSeconds (1.5f);

        if (tiro == null) {
            yield break;
        }

        tiro.Morrer ();
    }
    /// <summary>
    /// The 4-second wait matches the 4-second tween, so while moverSe stays true the moves chain
    /// end to end. When moverSe is false, WaitUntil holds and the next move starts in the first
    /// frame it turns true. The integer y range (-2, 11) gives -2..10.
    /// </summary>
    IEnumerator movimento(){
        while (true) {
            yield return new WaitForSeconds (4f);
            yield return new WaitUntil (() => moverSe);
            this.transform.DOMove (new Vector2 ((transform.position.x < 0) ? Random.Range (21, 2) : Random.Range(-21,-2), Random.Range (-2, 11)), 4).SetEase (Ease.InOutSine);
        }
    }
    /// <summary>
    /// Each leg turns the shot 45 degrees, alternating sign, sets its speed to the current
    /// magnitude plus 0.2 * vlr, and waits 40 + 8 * vlr physics steps. With direcao true, vlr 0
    /// turns +45 with no gain and waits 40; vlr 1 turns -45, adds 0.2 and waits 48; vlr 2 turns
    /// +45, adds 0.4 and waits 56. The new velocity follows transform.up, so the shot's rotation
    /// sets its heading.
    /// </summary>
    IEnumerator circleRicochete(TiroInimigoGenerico tiro,bool direcao){
        for (int vlr = 0; true; vlr++) {
            if (tiro == null) {
                yield break;
            }
            tiro.transform.rotation = Quaternion.Euler (0, 0, tiro.transform.rotation.eulerAngles.z + 45 * ((direcao) ? 1 : -1));
            tiro.rb.velocity = tiro.transform.up * (tiro.rb.velocity.magnitude + vlr * 0.2f);
            direcao = !direcao;
            for (int vlr2 = 0; vlr2 < 40 + vlr * 8; vlr2++) {
                yield return new WaitForFixedUpdate ();
            }
        }
    }
}
