/*
 * An enemy with two wing objects runs one of four looping coroutine patterns, chosen in Start from
 * the integer comportamento, and steers toward the point alvo each physics step while seguirAlvo
 * is set. The coroutines and FixedUpdate share alvo, seguirAlvo and velocidade: coroutines set the
 * target and speed, and FixedUpdate turns the body with olharPara and drives its Rigidbody2D along
 * transform.up. Wings swing between open and folded poses with DOTween rotations. Shots fired
 * through HyperEmitter stay in tiros until launched, so death can destroy them. On death,
 * coroutines and tweens stop and the wings drift, spin and fade; on destroy, the wings die through
 * their own InimigoGenerico.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class InimigoViperWing : InimigoViper
{
    public GameObject wingL, wingR;
    public TiroInimigoGenerico tiroPrefab;
    public ParticleSystem shockwave;
    /// <summary>
    /// alvo is the point FixedUpdate steers toward; a nonzero alvoManual replaces the random first
    /// target in movimentarAoAlvo.
    /// </summary>
    public Vector2 alvo, alvoManual;
    /// <summary>
    /// When false, FixedUpdate stops writing velocity, so the body keeps whatever velocity it last
    /// had.
    /// </summary>
    bool seguirAlvo;
    public int comportamento; //0 = Alvo, 1 = Reto, 2 = Energia, 3 = Baixo->Cima
    public enum Comportamento
    {
        Perseguir = 0,
        Dash = 1,
        Circular = 2,
        SpawnRandom = 3
    }
    /// <summary>
    /// Death ends all of these at once through StopAllCoroutines rather than stopping them one by
    /// one.
    /// </summary>
    IEnumerator R_voarBaixoCima, R_carregarBolaEnergia, R_movimentarReto, R_movimentarAoAlvo, R_spreadWings;
    /// <summary>
    /// Shots still owned by this enemy (the growing orb and barbs before launch); entries are
    /// removed once launched, and any left are destroyed in preMorteAdicionalViper.
    /// </summary>
    List<TiroInimigoGenerico> tiros = new List<TiroInimigoGenerico>();
    public float velocidade = 10;

    void Start()
    {
        initViper();
        // Start switches on the raw int, so a value outside 0 to 3 starts no behavior at all.
        switch (comportamento)
        {
            case 0:
                R_movimentarAoAlvo = movimentarAoAlvo();
                StartCoroutine(R_movimentarAoAlvo);
                break;
            case 1:
                R_movimentarReto = movimentarReto();
                StartCoroutine(R_movimentarReto);
                break;
            case 2:
                R_carregarBolaEnergia = carregarBolaEnergia();
                StartCoroutine(R_carregarBolaEnergia);
                break;
            case 3:
                R_voarBaixoCima = voarBaixoCima();
                StartCoroutine(R_voarBaixoCima);
                break;
        }
    }

    /// <summary>
    /// Heads straight up from the current x toward y 40; the integer Random.Range(3, 6) gives speed
    /// 3, 4 or 5.
    /// </summary>
    IEnumerator voarBaixoCima()
    {
        alvo = new Vector2(transform.position.x, 40);
        seguirAlvo = true;
        velocidade = Random.Range(3, 6);
        // The horizontal band -23 to 23 is the entry check every pattern uses before acting.
        yield return new WaitUntil(() => transform.position.x > -23 && transform.position.x < 23);

        while(true)
        {
            yield return new WaitForSeconds(Random.Range(0f, 3f));
            // A destroyed Unity object compares equal to null, so the loop ends instead of
            // tweening a missing wing.
            if (wingL == null || wingR == null)
                break;
            wingL.transform.DOLocalRotate(new Vector3(0, 180, -55), 1);
            wingR.transform.DOLocalRotate(new Vector3(0, 0, -55), 1);
            yield return new WaitForSeconds(1.2f);
            if (wingL == null || wingR == null)
                break;
            wingL.transform.DOLocalRotate(new Vector3(0, 180, -148), 1);
            wingR.transform.DOLocalRotate(new Vector3(0, 0, -148), 1);
            yield return new WaitForSeconds(2);
        }
    }

    /// <summary>
    /// Repeating cycle: go to the origin, wait in the band plus 3 s, open the wings, grow an orb at
    /// the origin to scale 6 over 4 s, then spray shots while it shrinks, destroy it, fly to (0,
    /// 28) and fold.
    /// </summary>
    IEnumerator carregarBolaEnergia()
    {
        yield return new WaitForEndOfFrame();
        seguirAlvo = true;
        while (true)
        {
            alvo = Vector2.zero;

            yield return new WaitUntil(()=> transform.position.x > -23 && transform.position.x < 23);
            yield return new WaitForSeconds(3);

            wingL.transform.DOLocalRotate(new Vector3(0, 180, -75), 1);
            wingR.transform.DOLocalRotate(new Vector3(0, 0, -75), 1);

            TiroInimigoGenerico tiroTemp = Instantiate(tiroPrefab, Vector2.zero, Quaternion.identity);
            tiroTemp.transform.localScale = new Vector2(0, 0);
            tiros.Add(tiroTemp);
            tiroTemp.transform.DOScale(new Vector2(6, 6), 4).SetEase(Ease.Linear);
            yield return new WaitForSeconds(4);
            tiroTemp.transform.DOScale(new Vector2(0.01f, 0.01f), 5).SetEase(Ease.Linear);
            // Each 0.01 s wait lasts at least one frame, so at 60 fps the 500 shots take about 8.3
            // s, longer than the 5 s shrink.
            for (int vlr = 0; vlr < 500; vlr++)
            {
                TiroInimigoGenerico tiroTemp2 = HyperEmitter.instance.disparar(tiroPrefab.gameObject, Random.Range(0f,360), Random.Range(6f,12f), null).GetComponent<TiroInimigoGenerico>();
                tiroTemp2.comportamento = 1;
                yield return new WaitForSeconds(0.01f);
            }
            // The orb may already be gone, for example destroyed with the other tracked shots on
            // death.
            if (tiroTemp != null)
            {
                tiros.Remove(tiroTemp);
                Destroy(tiroTemp.gameObject);
            }
            yield return new WaitForSeconds(1);
            alvo = new Vector2(0, 28);
            wingL.transform.DOLocalRotate(new Vector3(0, 180, -148), 1);
            wingR.transform.DOLocalRotate(new Vector3(0, 0, -148), 1);
            yield return new WaitForSeconds(3);
        }
    }

    /// <summary>
    /// Flies horizontally across the band at the current height, fires four barb volleys 0.5 s
    /// apart while inside, then folds and waits to leave before turning back.
    /// </summary>
    IEnumerator movimentarReto()
    {
        steer = 0.04f;
        yield return new WaitForEndOfFrame();
        while (true)
        {
            // Target is recomputed from the current side: at x = -30 it becomes (100, y), and
            // after crossing to x = 30 it becomes (-100, y).
            alvo = new Vector2((transform.position.x < 0)?100:-100, transform.position.y);
            seguirAlvo = true;
            velocidade = 6;
            yield return new WaitUntil(() => transform.position.x > -23 && transform.position.x < 23);

            yield return new WaitForSeconds(1);
            wingL.transform.DOLocalRotate(new Vector3(0, 180, -55), 1);
            wingR.transform.DOLocalRotate(new Vector3(0, 0, -55), 1);
            yield return new WaitForSeconds(1.5f);
            StartCoroutine(tiroFarpas(transform.position, 0, 2, 1));
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(tiroFarpas(transform.position, 0, 2, 1));
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(tiroFarpas(transform.position, 0, 2, 1));
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(tiroFarpas(transform.position, 0, 2, 1));
            yield return new WaitForSeconds(1);

            wingL.transform.DOLocalRotate(new Vector3(0, 180, -148), 1);
            wingR.transform.DOLocalRotate(new Vector3(0, 0, -148), 1);
            yield return new WaitUntil(() => transform.position.x < -23 || transform.position.x > 23);

        }
    }

    /// <summary>
    /// Each loop follows the target for 3 s, brakes to a stop, runs spreadWings inline, then picks
    /// a new random target and restores the speed.
    /// </summary>
    IEnumerator movimentarAoAlvo()
    {
        yield return new WaitForEndOfFrame();
        if (alvoManual != Vector2.zero)
        {
            alvo = alvoManual;
        }
        else
        {
            alvo = new Vector2(Random.Range(-20f, 20f), Random.Range(5f, 8f));
        }
        while (true)
        {
            seguirAlvo = true;
            yield return new WaitForSeconds(3);
            float velocidadeInicial = velocidade;
            // Braking takes one unit per 0.2 s: speed 10 loops 10 times over 2 s to reach 0, while
            // 10.5 loops 11 times and ends at -0.5.
            for (int vlr = 0; vlr < velocidadeInicial; vlr++)
            {
                velocidade--;
                yield return new WaitForSeconds(.2f);
            }
            seguirAlvo = false;
            R_spreadWings = spreadWings(true);
            // Yielding the IEnumerator runs spreadWings as a nested step, so this loop waits about
            // 5 s for it to finish.
            yield return R_spreadWings;
            alvo = new Vector2(Random.Range(-20f, 20f), Random.Range(5f, 8f));
            velocidade = velocidadeInicial;
        }
    }

    void FixedUpdate()
    {
        if (seguirAlvo)
        {
            olharPara(alvo);
            // Motion always follows the facing direction, so how directly alvo is reached depends
            // on how olharPara turns the body.
            GetComponent<Rigidbody2D>().velocity = transform.up * velocidade;
        }
    }

    /// <summary>
    /// Straightens the body, opens the wings flat, then fires barbs from side offsets: four on
    /// dificuldade 2, otherwise two, from offsets -1 and 1 first.
    /// </summary>
    IEnumerator spreadWings(bool atirar)
    {
        yield return new WaitForEndOfFrame();
        transform.DOLocalRotate(new Vector3(0, 0, 0), 1);
        yield return new WaitForSeconds(.5f);
        wingL.transform.DOLocalRotate(new Vector3(0, 180, 0), 1);
        wingR.transform.DOLocalRotate(new Vector3(0, 0, 0), 1);
        yield return new WaitForSeconds(.5f);
        float[] posicoes = new float[4] { -1,1,-2,2 };
        for (int b = 0; b < (GM.instance.dificuldade == 2 ? 4 : 2); b++)
        {
            // Staggered delays of 1.0, 1.1, 1.2 and 1.3 s make the barbs launch one after another.
            StartCoroutine(tiroFarpas((Vector2)transform.position + new Vector2(posicoes[b], 0), 0, 2, 1+(b*0.1f)));
        }
        yield return new WaitForSeconds(3);
        wingL.transform.DOLocalRotate(new Vector3(0, 180, -148), 1);
        wingR.transform.DOLocalRotate(new Vector3(0, 0, -148), 1);
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Spawns a barb that grows from zero scale and slows under random drag 1 to 6; after the delay
    /// it aims at the Nave's current position, fires two extra shots at the same point, spawns a
    /// red shockwave and switches to its launched sprite.
    /// </summary>
    IEnumerator tiroFarpas(Vector2 posicao, float angulo = 0, float forca = 2, float delay = 1)
    {
        TiroInimigoGenerico tiroTemp = HyperEmitter.instance.disparar(tiroPrefab.gameObject, angulo, forca, posicao, null, -1, false).GetComponent<TiroInimigoGenerico>();
        tiros.Add(tiroTemp);
        tiroTemp.GetComponent<Rigidbody2D>().drag = Random.Range(1f, 6);
        tiroTemp.comportamento = -1;
        tiroTemp.transform.DOScale(new Vector2(0, 0), 1).From();
        tiroTemp.extenderLimitesDeArena = true;

        yield return new WaitForSeconds(delay);

        // If the barb was destroyed during the wait, nothing more is fired.
        if (tiroTemp == null)
            yield break;
        tiroTemp.irEmDirecaoAlvo(GM.instance.Nave.transform.position, 12, Random.Range(5f, 45f));
        TiroInimigoGenerico tiroTemp2 = HyperEmitter.instance.dispararEm(tiroPrefab.gameObject, GM.instance.Nave.transform.position, 12, tiroTemp.transform.position, null, Random.Range(-5f, -45f)).GetComponent<TiroInimigoGenerico>();
        tiroTemp2.comportamento = 1;
        tiroTemp2 = HyperEmitter.instance.dispararEm(tiroPrefab.gameObject, GM.instance.Nave.transform.position, 12, tiroTemp.transform.position, null, 0).GetComponent<TiroInimigoGenerico>();
        tiroTemp2.comportamento = 1;
        tiroTemp.executarComportamento(1);

        ParticleSystem particleTemp = Instantiate(shockwave, tiroTemp.transform.position, Quaternion.identity);
        var ma = particleTemp.main;
        ma.startColor = Color.red;

        tiroTemp.GetComponent<Rigidbody2D>().drag = 0;
        tiroTemp.GetComponent<SpriteRenderer>().sprite = tiroTemp.sprites[1];
        tiroTemp.transform.localScale = new Vector2(2, 2);
        // Once launched, the barb is no longer destroyed when this enemy dies.
        tiros.Remove(tiroTemp);
    }

    public override void preMorteAdicionalViper()
    {
        for (int b = 0; b < tiros.Count; b++)
        {
            if (tiros[b] != null)
            {
                ParticleSystem particleTemp = Instantiate(shockwave, tiros[b].transform.position, Quaternion.identity);
                var ma = particleTemp.main;
                ma.startColor = Color.red;
                Destroy(tiros[b].gameObject);
            }
        }
        // Coroutines and tweens stop first so no coroutine turns movement back on and no old tween
        // overrides the death animation set below.
        StopAllCoroutines();
        transform.DOKill();
        wingL.transform.DOKill();
        wingR.transform.DOKill();
        wingL.transform.GetChild(0).GetComponent<TrailRenderer>().startWidth = 0;
        wingR.transform.GetChild(0).GetComponent<TrailRenderer>().startWidth = 0;
        wingL.layer = GM.instance.layerDesativados;
        wingR.layer = GM.instance.layerDesativados;
        seguirAlvo = false;
        velocidade = 0;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // The integer Random.Range gives offsets from -2 to 1, since the max is exclusive.
        wingL.transform.DOLocalMove(new Vector2(Random.Range(-2, 2), Random.Range(-2, 2)), 3).SetEase(Ease.Linear);
        wingR.transform.DOLocalMove(new Vector2(Random.Range(-2, 2), Random.Range(-2, 2)), 3).SetEase(Ease.Linear);
        wingL.transform.DOLocalRotate(new Vector3(0, 180, Random.Range(-180, 180)), 3).SetEase(Ease.Linear);
        wingR.transform.DOLocalRotate(new Vector3(0, 0, Random.Range(-180, 180)), 3).SetEase(Ease.Linear);
        // The fade starts at 2.5 s and lasts 0.5 s, ending with the 3 s drift and spin.
        wingL.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).SetDelay(2.5f);
        wingR.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).SetDelay(2.5f);
        for (int b = 0; b < drones.Count; b++)
        {
            if (drones[b] != null)
                drones[b].Morrer(true);
        }
    }

    /// <summary>
    /// Each wing still present is killed through the InimigoGenerico component on it, which each
    /// wing must have.
    /// </summary>
    public override void OnDestroyAdicionalViper()
    {
        if (wingL != null)
        {
            wingL.GetComponent<InimigoGenerico>().Morrer(true);
        }
        if (wingR != null)
        {
            wingR.GetComponent<InimigoGenerico>().Morrer(true);
        }
    }
}
