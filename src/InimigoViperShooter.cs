/*
 * Drives a shooter enemy built on InimigoViper through coroutines that Start launches together
 * after initViper: one moves the ship to random points, one fires missiles whenever
 * GM.instance.Nave rises above it, and one runs the cannon pattern picked by the comportamento
 * field. Pattern 2, and pattern 0 at dificuldade 2, also start disparoAdicional for aimed bursts.
 * Pattern 2 hands each bomb it fires to its own bombaSpread coroutine. The coroutines share only
 * the cannon fields, the tiro prefab and the difficulty read from GM.instance.dificuldade, and the
 * looping ones run for as long as this component lives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class InimigoViperShooter : InimigoViper
{

    /// <summary>
    /// Either cannon may be left null; every pattern checks each one before rotating or firing from
    /// it, and the matching Ponto transform supplies the spawn position for its shots.
    /// </summary>
    public GameObject canhaoL;
    public GameObject canhaoR;
    public Transform canhaoLPonto;
    public Transform canhaoRPonto;
    /// <summary>
    /// Prefab handed to HyperEmitter for every cannon shot, bomb, ring and aimed burst; each
    /// spawned copy must carry a TiroInimigoGenerico, since the code sets its comportamento right
    /// after spawning.
    /// </summary>
    public TiroInimigoGenerico tiro;
    /// <summary>
    /// Instantiated by dispararAcima one at a time, or three at a time at dificuldade 2.
    /// </summary>
    public TiroInimigoMissil missil;
    /// <summary>
    /// Spawned above the ship with each missile launch, and at each bomb's start point in pattern
    /// 2.
    /// </summary>
    public ParticleSystem shockwave;

    /// <summary>
    /// Turned opaque red when a missile warning starts and faded to transparent as the missiles
    /// launch.
    /// </summary>
    public SpriteRenderer laser;

    /// <summary>
    /// Selects the case run by disparar: 0, 1 and 2 start looping patterns, 3 and 4 end at once,
    /// and any other value matches no case.
    /// </summary>
    public int comportamento;
    /// <summary>
    /// Names for the values 0 and 1 of comportamento; the field itself is a plain int, so the
    /// switch in disparar compares numbers.
    /// </summary>
    public enum Comportamento
    {
        Descer = 0,
        Lateral = 1
    }

    /// <summary>
    /// initViper is called before any coroutine starts; the three coroutines then run side by side
    /// with no ordering between them.
    /// </summary>
    void Start()
    {
        initViper();
        // The current value of comportamento is passed once, so changing the field later does not
        // switch the running pattern.
        StartCoroutine(disparar(comportamento));
        StartCoroutine(movimentar());
        StartCoroutine(dispararAcima());
    }

    IEnumerator movimentar()
    {
        while (true)
        {
          // Each leg picks a random target with x in -20..20 and y in 2..10 and a duration of 4..8
          // s; waiting that same duration lets the tween end before the next one begins, e.g. a
          // 5.3 s leg is followed by a 5.3 s wait.
          float tempo = Random.Range(4f, 8f);
          transform.DOMove(new Vector2(Random.Range(-20f, 20f), Random.Range(2f, 10f)), tempo);

            yield return new WaitForSeconds(tempo);
        }
    }

    IEnumerator dispararAcima()
    {
        while (true)
        {
            // WaitUntil re-checks every frame, so the warning starts on the first frame
            // GM.instance.Nave is higher than this ship; if it stays above, the cycle repeats
            // every 7 s (2 s warning plus 5 s cooldown).
            yield return new WaitUntil(() => GM.instance.Nave.transform.position.y > transform.position.y);
            laser.color = new Color(1, 0, 0, 1);
            // Passes the position GM.instance.Nave has at this moment, read once per warning.
            VFX.instance.CautionMark(GM.instance.Nave.transform.position, false);
            yield return new WaitForSeconds(2);
            laser.DOFade(0, 1);
            // Shockwave and missiles all spawn 2 units above the ship's position.
            Instantiate(shockwave, (Vector2)transform.position + new Vector2(0, 2), Quaternion.identity);
            Instantiate(missil, (Vector2)transform.position + new Vector2(0, 2), Quaternion.Euler(new Vector3(0, 0, 0)));
            // At dificuldade 2 two more missiles leave at z rotations of 20 and -20, giving a
            // three-way fan.
            if (GM.instance.dificuldade == 2)
            {
                Instantiate(missil, (Vector2)transform.position + new Vector2(0, 2), Quaternion.Euler(new Vector3(0, 0, 20)));
                Instantiate(missil, (Vector2)transform.position + new Vector2(0, 2), Quaternion.Euler(new Vector3(0, 0, -20)));
            }
            yield return new WaitForSeconds(5);
        }
    }

    IEnumerator disparar(int tipo)
    {
        // Waits to the end of the first frame before reading the difficulty or touching the
        // cannons.
        yield return new WaitForEndOfFrame();
        // One variable serves every case, reassigned for each shot spawned.
        GameObject gTemp;
        switch (tipo) 
        {
            case 0:
                // At dificuldade 2 this pattern also runs the three-burst aimed volley of
                // disparoAdicional(0) alongside it.
                if (GM.instance.dificuldade == 2)
                {
                   StartCoroutine(disparoAdicional(0));
                }

                if (canhaoL != null)
                {
                    // Opens the cannons outward over 1 s, the left to -80 and the right to 80
                    // degrees.
                    canhaoL.transform.DORotate(new Vector3(0, 0, -80), 1);
                }
                if (canhaoR != null)
                {
                    canhaoR.transform.DORotate(new Vector3(0, 0, 80), 1);
                }
                // The wait matches the opening tween, so the yoyo below starts from the opened
                // angle; from there each cannon swings back to 0 and out again every 2 s, forever.
                yield return new WaitForSeconds(1);
                if (canhaoL != null)
                {
                    canhaoL.transform.DORotate(new Vector3(0, 0, 0), 2).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
                }
                if (canhaoR != null)
                {
                    canhaoR.transform.DORotate(new Vector3(0, 0, 0), 2).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
                }

                while (true)
                {
                    // One shot per cannon, its angle taken from the cannon's current z rotation
                    // plus 180, so the stream sweeps as the cannon swings.
                    if (canhaoL != null)
                    {
                        gTemp = HyperEmitter.instance.disparar(tiro.gameObject, canhaoL.transform.rotation.eulerAngles.z + 180, 8, canhaoLPonto.transform.position, null, -1);
                        gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 1;
                    }
                    if (canhaoR != null)
                    {
                        gTemp = HyperEmitter.instance.disparar(tiro.gameObject, canhaoR.transform.rotation.eulerAngles.z + 180, 8, canhaoRPonto.transform.position, null, -1);
                        gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 1;
                    }
                    // Eight fixed-update waits space the shots (0.16 s apart at a 0.02 s fixed
                    // timestep), tying the fire rate to the physics rate instead of the frame
                    // rate.
                    yield return new WaitForFixedUpdate();
                    yield return new WaitForFixedUpdate();
                    yield return new WaitForFixedUpdate();
                    yield return new WaitForFixedUpdate();
                    yield return new WaitForFixedUpdate();
                    yield return new WaitForFixedUpdate();
                    yield return new WaitForFixedUpdate();
                    yield return new WaitForFixedUpdate();
                }
            // At dificuldade 2 the third argument stays 8 with a 1 s interval, otherwise it
            // becomes 6 with a 1.5 s interval; the initial 8 is replaced in both branches.
            case 1:
                float forcaDisparo = 8;
                float intervalo;
                if (GM.instance.dificuldade == 2)
                {
                    forcaDisparo = 8;
                    intervalo = 1;
                }
                else{
                    forcaDisparo = 6;
                    intervalo = 1.5f;
                }
                while (true)
                {
                    // New random targets each volley, the left in -90..40 and the right in
                    // -40..90, mirrored around 0; the wait equals the tween time, so each volley
                    // leaves from the settled angle.
                    if (canhaoL != null)
                    {
                        canhaoL.transform.DORotate(new Vector3(0, 0, Random.Range(-90f, 40f)), intervalo);
                    }
                    if (canhaoR != null)
                    {
                        canhaoR.transform.DORotate(new Vector3(0, 0, Random.Range(-40f, 90f)), intervalo);
                    }
                    yield return new WaitForSeconds(intervalo);
                    // Each cannon fires nine shots: five at offsets 160 to 200 in steps of 10 with
                    // comportamento 2, then four at 165 to 195 in between, with the third argument
                    // one higher and comportamento 1, so one volley from both cannons is 18 shots.
                    if (canhaoL != null)
                    {
                        //principais
                        gTemp = HyperEmitter.instance.disparar(tiro.gameObject, canhaoL.transform.rotation.eulerAngles.z + 160, forcaDisparo, canhaoLPonto.transform.position, null, -1);
                        gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 2;
                        gTemp = HyperEmitter.instance.disparar(tiro.gameObject, canhaoL.transform.rotation.eulerAngles.z + 170, forcaDisparo, canhaoLPonto.transform.position, null, -1);
                        gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 2;
                        gTemp = HyperEmitter.instance.disparar(tiro.gameObject, canhaoL.transform.rotation.eulerAngles.z + 180, forcaDisparo, canhaoLPonto.transform.position, null, -1);
                        gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 2;
                        gTemp = HyperEmitter.instance.disparar(tiro.gameObject, canhaoL.transform.rotation.eulerAngles.z + 190, forcaDisparo, canhaoLPonto.transform.position, null, -1);
                        gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 2;
                        gTemp = HyperEmitter.instance.disparar(tiro.gameObject, canhaoL.transform.rotation.eulerAngles.z + 200, forcaDisparo, canhaoLPonto.transform.position, null, -1);
                        gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 2;
                        //secundarios
                        gTemp = HyperEmitter.instance.disparar(tiro.gameObject, canhaoL.transform.rotation.eulerAngles.z + 165, forcaDisparo + 1, canhaoLPonto.transform.position, null, -1);
                        gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 1;
                        gTemp = HyperEmitter.instance.disparar(tiro.gameObject, canhaoL.transform.rotation.eulerAngles.z + 175, forcaDisparo + 1, canhaoLPonto.transform.position, null, -1);
                        gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 1;
                        gTemp = HyperEmitter.instance.disparar(tiro.gameObject, canhaoL.transform.rotation.eulerAngles.z + 185, forcaDisparo + 1, canhaoLPonto.transform.position, null, -1);
                        gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 1;
                        gTemp = HyperEmitter.instance.disparar(tiro.gameObject, canhaoL.transform.rotation.eulerAngles.z + 195, forcaDisparo + 1, canhaoLPonto.transform.position, null, -1);
                        gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 1;
                    }

                    // The same nine-shot fan from the right cannon, using its own rotation and
                    // spawn point.
                    if (canhaoR != null)
                    {
                        //principais
                        gTemp = HyperEmitter.instance.disparar(tiro.gameObject, canhaoR.transform.rotation.eulerAngles.z + 160, forcaDisparo, canhaoRPonto.transform.position, null, -1);
                        gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 2;
                        gTemp = HyperEmitter.instance.disparar(tiro.gameObject, canhaoR.transform.rotation.eulerAngles.z + 170, forcaDisparo, canhaoRPonto.transform.position, null, -1);
                        gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 2;
                        gTemp = HyperEmitter.instance.disparar(tiro.gameObject, canhaoR.transform.rotation.eulerAngles.z + 180, forcaDisparo, canhaoRPonto.transform.position, null, -1);
                        gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 2;
                        gTemp = HyperEmitter.instance.disparar(tiro.gameObject, canhaoR.transform.rotation.eulerAngles.z + 190, forcaDisparo, canhaoRPonto.transform.position, null, -1);
                        gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 2;
                        gTemp = HyperEmitter.instance.disparar(tiro.gameObject, canhaoR.transform.rotation.eulerAngles.z + 200, forcaDisparo, canhaoRPonto.transform.position, null, -1);
                        gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 2;
                        //secundarios
                        gTemp = HyperEmitter.instance.disparar(tiro.gameObject, canhaoR.transform.rotation.eulerAngles.z + 165, forcaDisparo + 1, canhaoRPonto.transform.position, null, -1);
                        gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 1;
                        gTemp = HyperEmitter.instance.disparar(tiro.gameObject, canhaoR.transform.rotation.eulerAngles.z + 175, forcaDisparo + 1, canhaoRPonto.transform.position, null, -1);
                        gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 1;
                        gTemp = HyperEmitter.instance.disparar(tiro.gameObject, canhaoR.transform.rotation.eulerAngles.z + 185, forcaDisparo + 1, canhaoRPonto.transform.position, null, -1);
                        gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 1;
                        gTemp = HyperEmitter.instance.disparar(tiro.gameObject, canhaoR.transform.rotation.eulerAngles.z + 195, forcaDisparo + 1, canhaoRPonto.transform.position, null, -1);
                        gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 1;
                    }
                }
            // disparoAdicional(1) starts at every difficulty; intervaloTiro, 2 s at dificuldade 2
            // or 3 s otherwise, sets both the swing time and the fire interval.
            case 2:
                StartCoroutine(disparoAdicional(1));
                float intervaloTiro;
                if (GM.instance.dificuldade == 2)
                {
                    intervaloTiro = 2;
                }
                else{
                    intervaloTiro = 3;
                }
                if (canhaoL != null)
                {
                    canhaoL.transform.DORotate(new Vector3(0, 0, -90), intervaloTiro).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
                }
                if (canhaoR != null)
                {
                    // The right cannon's swing is delayed by one interval, so the two cannons move
                    // out of step; the left swings from its starting rotation to -90 and back, the
                    // right to 90 and back.
                    canhaoR.transform.DORotate(new Vector3(0, 0, 90), intervaloTiro).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear).SetDelay(intervaloTiro);
                }
                while (true)
                {
                    // Each interval fires one bomb per cannon, right first, each with a shockwave
                    // at its spawn point and its own bombaSpread coroutine, so bomb coroutines
                    // accumulate at two per interval.
                    yield return new WaitForSeconds(intervaloTiro);
                    //direito primeiro
                    if (canhaoR != null)
                    {
                        gTemp = HyperEmitter.instance.disparar(tiro.gameObject, canhaoR.transform.rotation.eulerAngles.z + 180, 6, canhaoRPonto.transform.position, null, -1);
                        Instantiate(shockwave, gTemp.transform.position, Quaternion.identity);
                        StartCoroutine(bombaSpread(gTemp.GetComponent<TiroInimigoGenerico>()));
                    }
                    if (canhaoL != null)
                    {
                        gTemp = HyperEmitter.instance.disparar(tiro.gameObject, canhaoL.transform.rotation.eulerAngles.z + 180, 6, canhaoLPonto.transform.position, null, -1);
                        Instantiate(shockwave, gTemp.transform.position, Quaternion.identity);
                        StartCoroutine(bombaSpread(gTemp.GetComponent<TiroInimigoGenerico>()));
                    }
                }

            // Cases 3 and 4 end the coroutine without firing, leaving dispararAcima as this ship's
            // only attack.
            case 3:

                break;
            case 4:

                break;
        }
    }

    /// <summary>
    /// Keeps one bomb emitting rings: each pass waits 0.5 s, then holds until the bomb lies
    /// strictly inside x -23..23 and y -13..13, then fires a ring from dispararCirculo at its
    /// position. The null tests use Unity's overloaded equality, so they also catch a destroyed
    /// bomb, and that is the only way the loop ends; a bomb staying in the area fires a ring about
    /// every 0.5 s.
    /// </summary>
    IEnumerator bombaSpread(TiroInimigoGenerico bomba){
        while (true)
        {
            if(bomba == null){
                break;
            }
            yield return new WaitForSeconds(0.5f);
               // Re-checked after every wait because the bomb can be destroyed while the coroutine
               // is suspended, and reading its transform then would throw.
               if(bomba == null){
                break;
            }
            // Holds until the bomb is inside the ±23 by ±13 area, or gone.
            yield return new WaitUntil(() => bomba == null || (bomba.transform.position.x > -23 && bomba.transform.position.y > -13 && bomba.transform.position.x < 23 && bomba.transform.position.y < 13));
               if(bomba == null){
                break;
            }
            // Each ring bullet is switched to comportamento 3 and has executarComportamento(2)
            // called on it right after spawning.
            GameObject [] gTemps = HyperEmitter.instance.dispararCirculo(tiro.gameObject, 0, 8, bomba.transform.position, 0.01f, 4, bomba.transform.position);
            for (int b = 0; b < gTemps.Length; b++)
            {
                gTemps[b].GetComponent<TiroInimigoGenerico>().comportamento = 3;
                gTemps[b].GetComponent<TiroInimigoGenerico>().executarComportamento(2);

            }
        }
       
    }

    IEnumerator disparoAdicional(int tipo)
    {
        yield return new WaitForEndOfFrame();
        // Bursts are aimed at GM.instance.Nave, its position read anew for every shot, and all
        // leave from the ship's own position.
        switch (tipo)
        {
            case 0:
               
                // Declared inside case 0, but a switch block shares one scope in C#, so case 1
                // reuses this variable; it assigns before each read, as definite assignment
                // requires.
                GameObject gTemp;
                while (true)
                {
                    // Each burst is three shots whose last argument is -10, 0 and 10; three bursts
                    // 0.1 s apart followed by a 3 s pause make a 3.2 s cycle.
                    gTemp = HyperEmitter.instance.dispararEm(tiro.gameObject, GM.instance.Nave.transform.position, 12, transform.position, null, -10);
                    gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 2;
                    gTemp = HyperEmitter.instance.dispararEm(tiro.gameObject, GM.instance.Nave.transform.position, 12, transform.position, null, 0);
                    gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 2;
                    gTemp = HyperEmitter.instance.dispararEm(tiro.gameObject, GM.instance.Nave.transform.position, 12, transform.position, null, 10);
                    gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 2;
                    yield return new WaitForSeconds(0.1f);
                    gTemp = HyperEmitter.instance.dispararEm(tiro.gameObject, GM.instance.Nave.transform.position, 12, transform.position, null, -10);
                    gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 2;
                    gTemp = HyperEmitter.instance.dispararEm(tiro.gameObject, GM.instance.Nave.transform.position, 12, transform.position, null, 0);
                    gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 2;
                    gTemp = HyperEmitter.instance.dispararEm(tiro.gameObject, GM.instance.Nave.transform.position, 12, transform.position, null, 10);
                    gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 2;
                    yield return new WaitForSeconds(0.1f);
                    gTemp = HyperEmitter.instance.dispararEm(tiro.gameObject, GM.instance.Nave.transform.position, 12, transform.position, null, -10);
                    gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 2;
                    gTemp = HyperEmitter.instance.dispararEm(tiro.gameObject, GM.instance.Nave.transform.position, 12, transform.position, null, 0);
                    gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 2;
                    gTemp = HyperEmitter.instance.dispararEm(tiro.gameObject, GM.instance.Nave.transform.position, 12, transform.position, null, 10);
                    gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 2;
                    yield return new WaitForSeconds(3);
                }

            case 1:
               
                while (true)
                {
                    // Six shots in one frame that differ only in the third argument, 12 down to 7,
                    // all with last argument -10, then a 3 s pause.
                    gTemp = HyperEmitter.instance.dispararEm(tiro.gameObject, GM.instance.Nave.transform.position, 12, transform.position, null, -10);
                    gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 2;
                    gTemp = HyperEmitter.instance.dispararEm(tiro.gameObject, GM.instance.Nave.transform.position, 11, transform.position, null, -10);
                    gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 2;
                    gTemp = HyperEmitter.instance.dispararEm(tiro.gameObject, GM.instance.Nave.transform.position, 10, transform.position, null, -10);
                    gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 2;
                    gTemp = HyperEmitter.instance.dispararEm(tiro.gameObject, GM.instance.Nave.transform.position, 9, transform.position, null, -10);
                    gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 2;
                    gTemp = HyperEmitter.instance.dispararEm(tiro.gameObject, GM.instance.Nave.transform.position, 8, transform.position, null, -10);
                    gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 2;
                    gTemp = HyperEmitter.instance.dispararEm(tiro.gameObject, GM.instance.Nave.transform.position, 7, transform.position, null, -10);
                    gTemp.GetComponent<TiroInimigoGenerico>().comportamento = 2;
                    yield return new WaitForSeconds(3);
                }
        }
    }
}
