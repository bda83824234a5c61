/*
 * A winged enemy that wanders between random points, sways and flaps, and every 4–6 seconds pauses
 * the wander to dive at a point and release a circular burst. Losing either wing sends it into a
 * spinning fall, and it dies once it drops below y = -13. The coroutine handles are kept in fields
 * so that atacar and removerAsa can stop them. The wander enumerator is also reused, so restarting
 * it resumes the same sequence.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InimigoViperFirefly : InimigoViper {
    public GameObject asaL, asaR;
    public ParticleSystem shockwave;
    IEnumerator R_movimentoFirefly;
    IEnumerator R_atacar;
    bool caindo;

    void Start() {

        initViper();
        transform.DORotate(new Vector3(0, 0, 185), 1f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
        baterAsas();
        // Both wings call removerAsa through their InimigoGenerico callback, so either wing being
        // lost triggers the fall.
        asaL.GetComponent<InimigoGenerico>().metodoExtra = removerAsa;
        asaR.GetComponent<InimigoGenerico>().metodoExtra = removerAsa;
        transform.localRotation = Quaternion.Euler(0, 0, 175);
        R_movimentoFirefly = movimentoFirefly();
        StartCoroutine(R_movimentoFirefly);
        R_atacar = atacar();
        StartCoroutine(R_atacar);
        StartCoroutine(morrerSeCair());
    }
    void baterAsas() {
        asaL.transform.DOLocalRotate(new Vector3(0, 0, 60), 0.05f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        asaR.transform.DOLocalRotate(new Vector3(0, 0, -60), 0.05f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
    }
    IEnumerator atacar() {
        while(true) {
            yield return new WaitForSeconds(Random.Range(4f, 6f));
            // Wander and every running tween are stopped so the dive tweens below do not fight
            // them.
            StopCoroutine(R_movimentoFirefly);
            transform.DOKill();
            if(asaL != null) {
                asaL.transform.DOKill();
            }
            if(asaR != null) {
                asaR.transform.DOKill();
            }
            // Difficulty 2 aims at the ship; otherwise x is a float in -21..21 and y an integer
            // from -5 to 10, because the int overload excludes 11.
            Vector2 alvoAtaque = GM.instance.dificuldade == 2 ? (Vector2)GM.instance.Nave.transform.position : new Vector2(Random.Range(-21f, 21f), Random.Range(-5, 11));
            var relative = transform.InverseTransformPoint(alvoAtaque);
            // Atan2(x, y) measures the angle from the local up axis; a target directly to the
            // local right gives 90, so z drops by 90 and up turns toward it.
            float angle = Mathf.Atan2(relative.x, relative.y) * Mathf.Rad2Deg;
            transform.DORotate(new Vector3(0, 0, -angle + transform.rotation.eulerAngles.z), 0.3f, RotateMode.FastBeyond360);
            asaL.transform.DOLocalRotate(new Vector3(0, 0, -50), 0.2f);
            asaR.transform.DOLocalRotate(new Vector3(0, 0, 50), 0.2f);
            yield return new WaitForSeconds(0.3f);
            transform.DOMove(alvoAtaque, 1).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(1f);
            asaL.transform.DOLocalRotate(new Vector3(0, 0, 35), 0.3f);
            asaR.transform.DOLocalRotate(new Vector3(0, 0, -35), 0.3f);
            yield return new WaitForSeconds(0.3f);
            transform.DORotate(new Vector3(0, 0, 535), 1f, RotateMode.FastBeyond360);
            Instantiate(shockwave, transform.position, Quaternion.identity);
            // 16 shots are released in a circle at the dive point, together with the shockwave.
            HyperEmitter.instance.dispararTiroInimigoEmCirculo(1, 0, 10, transform.position, 0.01f, 16, gameObject);
            yield return new WaitForSeconds(1f);
            asaL.transform.DOLocalRotate(new Vector3(0, 0, 110), 0.5f);
            asaR.transform.DOLocalRotate(new Vector3(0, 0, -110), 0.5f);
            transform.DOMoveY(10, 1f).SetEase(Ease.OutSine);
            yield return new WaitForSeconds(0.5f);
            asaL.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.3f);
            asaR.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.3f);
            yield return new WaitForSeconds(0.8f);
            baterAsas();
            yield return new WaitForSeconds(1f);
            transform.DORotate(new Vector3(0, 0, 185), 1f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
            // The same enumerator instance is passed back, so the wander resumes from its last
            // yield instead of starting over.
            StartCoroutine(R_movimentoFirefly);


        }
    }
    IEnumerator movimentoFirefly() {

        while (true) {
            // Alternates between the right half (x 0..21) and the left half (x -22..-1), with y
            // from 0 to 11, tweening 0.5s and waiting 1.5s on each side.
            transform.DOMove(new Vector2(Random.Range(0, 22), Random.Range(0, 12)), 0.5f);
            yield return new WaitForSeconds(1.5f);
            transform.DOMove(new Vector2(Random.Range(-22, 0), Random.Range(0, 12)), 0.5f);
            yield return new WaitForSeconds(1.5f);

        }
    }
    public void removerAsa() {

        // The caindo guard makes this run once, even when the second wing is lost later.
        if(!caindo) {
            StopCoroutine(R_atacar);
            StopCoroutine(R_movimentoFirefly);
            asaL.transform.DOKill();
            asaR.transform.DOKill();
            caindo = true;
            transform.DOKill();
            // If the right wing is dead, the body spins and drifts one way (-100 degrees per loop,
            // x velocity -1); otherwise it goes the other way.
            transform.DORotate(new Vector3(0, 0, transform.eulerAngles.z + (asaR.GetComponent<InimigoGenerico>().morto?-100:100)), 1, RotateMode.FastBeyond360).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);
            GetComponent<Rigidbody2D>().velocity = new Vector2(asaR.GetComponent<InimigoGenerico>().morto ? -1 : 1, 5);
            StartCoroutine(GetComponent<Rigidbody2D>().cair(-20, 6));
        }
    }

    IEnumerator morrerSeCair() {
        // Waits for the fall, or any other movement, to take the body below y = -13, then kills
        // it.
        yield return new WaitUntil(() => transform.position.y < -13);
        Morrer(true);

    }


}
