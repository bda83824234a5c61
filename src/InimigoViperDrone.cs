/*
 * A drone enemy that fades in with a teleport effect, then follows a target transform while facing
 * the player's ship, and picks one of two attack loops at random. spawn runs once from Start and
 * hands off to disparar. The olhandoParaNave and moverAteAlvo flags are shared between the
 * coroutines and FixedUpdate, which reads them every physics step. On death or destruction, the
 * drone cleans up its live ray and its entry in the target's drone list.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class InimigoViperDrone : Inimigo {

    public GameObject rocket;
    public int comportamento;
    public InimigoRaio raio;
    public Transform alvo;
    public ParticleSystem shockwave;
    bool moverAteAlvo;
    public _2dxFX_NewTeleportation2 VFXTeleport;
    InimigoRaio raioTemp;
    bool olhandoParaNave;
    public Vector2 ajusteEspaco = new Vector2(0, 0);
    void Start() {

        initInimigo();
        // On difficulty 2 the base resistance is overridden with a much larger value after
        // initInimigo has run.
        if (GM.instance.dificuldade == 2) {

            resistencia = 10000;
        }
        StartCoroutine(spawn());
    }
    IEnumerator spawn() {
        int vlr = 0;
        // 100 steps of 0.01 every 0.02s lower _Fade by 1.0 in total over about 2 seconds, before
        // movement or aiming begins.
        while (vlr < 100) {
            VFXTeleport._Fade -= 0.01f;
            yield return new WaitForSeconds(0.02f);
            vlr += 1;
        }
        moverAteAlvo = true;
        olhandoParaNave = true;
        rocket.GetComponent<SpriteRenderer>().DOFade(1, 0.5f);
        yield return new WaitForSeconds(0.5f);
        // Infinite yoyo bob of the rocket sprite, about 0.1 units down and back every 0.2s.
        rocket.transform.DOLocalMove(new Vector2(0, -0.1f), 0.2f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
        StartCoroutine(disparar());
    }
    IEnumerator disparar() {
        // The integer overload excludes the upper bound, so the choice is only 0 or 1.
        comportamento = Random.Range(0, 2);
        switch (comportamento) {
            case 0:
                while (true) {
                    yield return new WaitForSeconds(2f);
                    // Case 0 fires a three-shot spread, at 5 degrees either side of the current
                    // facing, every 2 seconds.
                    HyperEmitter.instance.dispararTiroInimigo(0, transform.eulerAngles.z + 5, 10, transform.position);
                    HyperEmitter.instance.dispararTiroInimigo(0, transform.eulerAngles.z, 10, transform.position);
                    HyperEmitter.instance.dispararTiroInimigo(0, transform.eulerAngles.z - 5, 10, transform.position);
                }
            case 1:
                steer = 0.01f;
                // Each cycle lasts 11s: 3s wait, ray spawned as a child, 2.5s to the shockwave,
                // 0.5s later aim and movement freeze for 5s while the ray stays fixed, then both
                // resume and the ray is detached and killed.
                while (true) {
                    yield return new WaitForSeconds(3f);
                    olhandoParaNave = true;
                    raioTemp = Instantiate(raio, transform);
                    raioTemp.transform.localRotation = Quaternion.Euler(0, 0, 90);
                    raioTemp.delay = 3f;
                    yield return new WaitForSeconds(2.5f);
                    ParticleSystem shockwaveTemp =  Instantiate(shockwave, transform.position, Quaternion.identity);
                    shockwaveTemp.transform.localScale = new Vector3(2, 2, 2);
                    yield return new WaitForSeconds(0.5f);
                    olhandoParaNave = false;
                    moverAteAlvo = false;
                    yield return new WaitForSeconds(5f);
                    moverAteAlvo = true;
                    olhandoParaNave = true;
                    raioTemp.transform.parent = null;
                    raioTemp.Morrer();
                }
        }
    }
    void FixedUpdate() {
        if(olhandoParaNave) {

            olharPara(GM.instance.Nave.transform.position);
        }
        if(moverAteAlvo && alvo != null) {
            // Moves at most 0.15 units per physics step toward the target, shifted by
            // ajusteEspaco.
            transform.position = Vector2.MoveTowards(transform.position, (Vector2)alvo.position+ajusteEspaco, 0.15f);

        }
    }

    public override void preMorte() {
        // Detaching first lets the ray run its own death apart from this object.
        if(raioTemp != null) {

            raioTemp.transform.parent = null;
            raioTemp.Morrer();
        }
    }
    public override void OnDestroyAdicional() {
        // Only removes itself when the target is an InimigoViper, keeping that enemy's drone list
        // free of destroyed drones.
        if(alvo != null && alvo.GetComponent<InimigoViper>()) {
            alvo.GetComponent<InimigoViper>().drones.Remove(this);
        }
    }
}
