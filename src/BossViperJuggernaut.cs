/*
 * Runs a multi-part boss fight as a sequence of phases chosen by the inherited comportamento
 * value, with R_comportamento running one phase each time it is entered. Phases start long-running
 * coroutines for beams, wandering and bullet patterns and keep their handles in fields so that a
 * later phase can stop them before it starts its own attack. The opening phase plays the assembly
 * animation, phases 1 to 5 layer or replace attack patterns, and phase 6 knocks the parts loose,
 * fires explosions and finally calls Morrer. Phases 3 and 4 share circuloDisparos, a spinning
 * child body whose Z angle sets the base direction of each bullet ring. The perambulando flag lets
 * the wandering loop move the boss only while a phase allows it.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BossViperJuggernaut : Boss
{
    /// <summary>
    /// Left and right cores and the cannon sprite stay out of the fight until phase 3 turns them
    /// on; phase 6 fades all three out.
    /// </summary>
    public SpriteRenderer coreL;
    public SpriteRenderer coreR;
    public  SpriteRenderer cannon;
    public GameObject bracoL;
    /// <summary>
    /// The Ponto transforms are muzzles: their position is the spawn point and their world Z angle
    /// is the firing angle, so bullets follow the arm's current rotation.
    /// </summary>
    public Transform bracoLPonto;
    public GameObject bracoR;
    public Transform bracoRPonto;
    public GameObject foot;
    public ParticleSystem footFogo;
    public SpriteRenderer footAura;
    public GameObject cabeca;
    public SpriteRenderer cabecaOlhos;
    public Transform olhoPontoL;
    public Transform olhoPontoR;
    public GameObject back;
    public InimigoBulletGigante balaGigante;
    public Transform pontoOmbroR;
    public Transform pontoOmbroL;
    /// <summary>
    /// VFXSpawn is destroyed once the spawn animation ends. footVFXSpawn is always replaced in
    /// Start by the component found on foot, so any inspector value is ignored.
    /// </summary>
    public _2dxFX_NewTeleportation2 VFXSpawn;
    public _2dxFX_NewTeleportation2 footVFXSpawn;
    public ParticleSystem shockwave;
    /// <summary>
    /// Prefab for the shield that phase 2 builds around the boss; shieldTemp holds the live copy so
    /// phase 3 can remove it if it is still there.
    /// </summary>
    public ObstaculoEnergyShieldInimigo shield;
    public InimigoRaio raio;
    public Material square;
    public ExplosaoVFX faisca;
    public ExplosaoVFX bigExplosion;
    public ExplosaoVFX smallExplosion;

    //SFX
    public AudioClip SFXDispararBig;
    public AudioClip SFXMiniShot;
    public AudioClip SFXBulletPattern;
    public AudioClip SFXLight;
    public AudioClip SFXMecanismo1;
    public AudioClip SFXMecanismo2;
    public AudioClip SFXMecanismo3;
    public AudioClip SFXMecanismo4;

    public AudioClip SFXTeleport;

    /// <summary>
    /// Empty child created in Start; phases 3 and 4 set its angular velocity and read its rotation
    /// as the base angle of each ring of shots.
    /// </summary>
    private GameObject circuloDisparos;
    private ObstaculoEnergyShieldInimigo shieldTemp;
    /// <summary>
    /// Coroutine handles are kept so that later phases can pass them to StopCoroutine; a handle
    /// stays null until its coroutine has been started.
    /// </summary>
    IEnumerator R_dispararRaios;
    /// <summary>
    /// While false, perambular waits instead of choosing a new destination; a move that is already
    /// running is only stopped by the DOKill calls in later phases.
    /// </summary>
    bool perambulando;
    IEnumerator R_bulletsCircle;
    IEnumerator R_rodarCannon;
    IEnumerator R_tiroPersguidor;
    /// <summary>
    /// Filled by tiroPersguidor with the bullets of one volley, then walked again to freeze,
    /// re-aim, scatter and kill the same bullets.
    /// </summary>
    TiroInimigoGenerico[] tiros;
    IEnumerator R_dispararBalaGigante;
    IEnumerator R_bounceBullets;
    IEnumerator R_shoulderBullets;
    /// <summary>
    /// Turns off the automatic life bar before initBoss runs; phase 0 shows the bar itself once the
    /// spawn animation ends.
    /// </summary>
    void Start()
    {
        //criar circulo de disparos

        autoBossLifeBarra = false;

        initBoss();

        // The firing ring gets a Rigidbody2D with no drag and no gravity, so an angular velocity
        // set later keeps it spinning at a constant rate and it never drifts from the boss's
        // centre.
        circuloDisparos = new GameObject();
        circuloDisparos.transform.parent = this.transform;
        circuloDisparos.transform.localPosition = Vector2.zero;
        circuloDisparos.AddComponent<Rigidbody2D>();
        circuloDisparos.GetComponent<Rigidbody2D>().drag = 0;
        circuloDisparos.GetComponent<Rigidbody2D>().angularDrag = 0;
        circuloDisparos.GetComponent<Rigidbody2D>().gravityScale = 0;

        footVFXSpawn = foot.GetComponent<_2dxFX_NewTeleportation2>();
    }

    /// <summary>
    /// Repeats a beam cycle without end: the eyes fade in over 4 s, one beam leaves each eye, the
    /// eyes fade out, then the cycle rests. One cycle takes 12 s, or 13 s on difficulty 2 because
    /// of the extra pause between the two beams.
    /// </summary>
    IEnumerator dispararRaios()
    {
        while(true) {
            cabecaOlhos.DOFade(1f, 4f);
            yield return new WaitForSeconds(4f);
            GameObject gTemp = Instantiate(raio.gameObject, olhoPontoL.transform.position, Quaternion.identity);
            // Setting transform.right points the beam's local X axis at the ship's position at
            // this moment; the beam does not track the ship afterwards.
            gTemp.transform.right = GM.instance.Nave.transform.position - gTemp.transform.position;
            // Parenting to the eye point keeps the beam attached while the boss wanders or
            // rotates.
            gTemp.transform.parent = olhoPontoL;
            gTemp.GetComponent<InimigoRaio>().delay = 3f;
            gTemp.GetComponent<InimigoRaio>().tempoVida = 4f;
            // On difficulty 2 the right beam comes one second after the left, so the second beam
            // is aimed at where the ship has moved by then.
            if (GM.instance.dificuldade == 2)
            {
                yield return new WaitForSeconds(1f);
            }
            GameObject gTemp2 = Instantiate(raio.gameObject, olhoPontoR.transform.position, Quaternion.identity);
            gTemp2.transform.right = GM.instance.Nave.transform.position - gTemp2.transform.position;
            gTemp2.transform.parent = olhoPontoR;
            gTemp2.GetComponent<InimigoRaio>().delay = 3f;
            gTemp2.GetComponent<InimigoRaio>().tempoVida = 4f;
            yield return new WaitForSeconds(3f);
            yield return new WaitForSeconds(1f);
            cabecaOlhos.DOFade(0, 2f);
            yield return new WaitForSeconds(4f);
        }
    }
    
    /// <summary>
    /// Each pass waits until wandering is allowed, picks a point up to 8 units away on each axis
    /// and tweens there over 6 s, so a new destination is chosen every 6 s at most.
    /// </summary>
    IEnumerator perambular()
    {
        while (true)
        {
            yield return new WaitUntil(() => perambulando);
            float tempo = 6;
            Vector2 destino = new Vector2(transform.position.x + Random.Range(-8f, 8f), transform.position.y + Random.Range(-8f, 8f));
            // The destination is clamped to x in [-21, 21] and y in [0, 11]. For example, from x =
            // 18 a random offset of +6 gives 24, which is clamped to 21; from y = 3 an offset of
            // -5 gives -2, which becomes 0.
            if (destino.x > 21)
            {
                destino.x = 21;
            }
            if (destino.x < -21)
            {
                destino.x = -21;
            }
            if (destino.y > 11)
            {
                destino.y = 11;
            }
            if (destino.y < 0)
            {
                destino.y = 0;
            }
            transform.DOMove(destino, tempo);
            yield return new WaitForSeconds(tempo);
        }
    }
    
    /// <summary>
    /// Each branch is one phase of the fight. Phases 0 and 1 only start coroutines and return;
    /// phases 2 to 5 end in loops that never exit, so their coroutine keeps firing until it is
    /// stopped from outside; phase 6 ends with Morrer.
    /// </summary>
    public override IEnumerator R_comportamento()
    {
        if (comportamento == 0)
        {

            // During the spawn animation resistencia is raised to 9999 and collision damage to 0;
            // both go back to their former values once the animation has finished.
            resistencia = 9999;
            float danoColisaoOriginal = danoColisao;
            danoColisao = 0;

            // Waits for the whole assembly sequence before the life bar, wandering and attacks
            // begin.
            yield return animSpawn();
            Destroy(VFXSpawn);
            Energia.instance.startBossLifeBar(this.gameObject);
            resistencia = 0;
            danoColisao = danoColisaoOriginal;

            perambulando = true;
            StartCoroutine(perambular());

            R_dispararRaios = dispararRaios();
            StartCoroutine(R_dispararRaios);

            R_shoulderBullets = shoulderBullets();
            StartCoroutine(R_shoulderBullets);



        }
        else if (comportamento == 1)
        {

            // Phase 1 adds the bouncing-bullet arm to the attacks that phase 0 left running.
            R_bounceBullets = bounceBullets();
            StartCoroutine(R_bounceBullets);


        }
        else if (comportamento == 2)
        {
            // Stops the three attack loops started in phases 0 and 1 before the bullet list is
            // cleared.
            StopCoroutine(R_bounceBullets);
            StopCoroutine(R_shoulderBullets);
            StopCoroutine(R_dispararRaios);
            for (int i = 0; i < GM.instance.ListaTirosInimigos.Count; i++)
            {
                // Giant bullets have explodirComDisparos turned off before Morrer is called on
                // them.
                if (GM.instance.ListaTirosInimigos[i].GetComponent<InimigoBulletGigante>())
                {
                    GM.instance.ListaTirosInimigos[i].GetComponent<InimigoBulletGigante>().explodirComDisparos = false;
                }
                GM.instance.ListaTirosInimigos[i].Morrer(null, true);
            }
            // After two end-of-frame waits the whole list is walked again and Morrer is called
            // once more on every bullet still in it.
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();

            for (int i = 0; i < GM.instance.ListaTirosInimigos.Count; i++)
            {
                GM.instance.ListaTirosInimigos[i].Morrer(null, true);
            }

            perambulando = false;
            bracoL.transform.DOKill();
            bracoR.transform.DOKill();
            bracoL.transform.DOLocalRotate(new Vector3(0, 0, 0), 1);
            bracoR.transform.DOLocalRotate(new Vector3(0, 0, 0), 1);

            // A 5000-point shield, scaled 3x, is linked to the boss while it moves to the corner
            // and rotates; it is removed once the foot has dropped away.
            shieldTemp = Instantiate(shield, transform.position, Quaternion.identity);
            shieldTemp.vidaMaxima = 5000;
            shieldTemp.vida = 5000;
            shieldTemp.criarVinculo(this, 0);
            shieldTemp.transform.localScale = new Vector3(3, 3, 3); ;
            
            // DOKill stops any wandering tween on the boss so that the move to (19, 9) is not
            // fought by an earlier one.
            transform.DOKill();
            transform.DOMove(new Vector2(19, 9), 2);
            yield return new WaitForSeconds(1.5f);
            transform.DORotate(new Vector3(0, 0, 297), 1);
            yield return new WaitForSeconds(1);
            footFogo.Play();
            foot.transform.DOShakePosition(2, 1, 10);
            yield return new WaitForSeconds(2f);
            // The foot slides 50 units down in local space at a constant speed; with the body
            // rotated to 297 degrees, that local direction is not straight down on screen.
            foot.transform.DOLocalMove(new Vector2(0, -50), 1).SetEase(Ease.Linear);
            yield return new WaitForSeconds(1);
            footFogo.gameObject.SetActive(true);
            footAura.gameObject.SetActive(true);
            // From() makes the aura grow from 0.01 up to the scale it already had, instead of
            // shrinking to 0.01.
            footAura.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 1).From();
            shieldTemp.Morrer();

            R_tiroPersguidor = tiroPersguidor();
            StartCoroutine(R_tiroPersguidor);

            while (true)
            {
                // Random.Range with int arguments excludes the maximum, so each shot gets a
                // whole-number angle from 330 to 354 and a speed from 10 to 21, fired every 0.2 s
                // from (-24, -14), which lies outside the arena limits that extenderLimitesDeArena
                // widens.
                TiroInimigoGenerico gTemp = HyperEmitter.instance.dispararTiroInimigo(2, Random.Range(330, 355), Random.Range(10, 22), new Vector2(-24, -14));
                gTemp.executarComportamento(6, 0.7f, 0, 0);
                gTemp.extenderLimitesDeArena = true;
                yield return new WaitForSeconds(0.2f);
            }
           
        }
        else if (comportamento == 3)
        {
            // Phase 3 can only stop the homing volley if phase 2 started it, hence the null check.
            if (R_tiroPersguidor != null)
            {
                StopCoroutine(R_tiroPersguidor);
            }

            for (int i = 0; i < GM.instance.ListaTirosInimigos.Count; i++)
            {
                GM.instance.ListaTirosInimigos[i].Morrer(null, true);
            }

            // The shield is removed here as well, for when phase 2 was left before its own Morrer
            // call on the shield.
            if (shieldTemp != null)
            {
                shieldTemp.Morrer();
            }
            coreL.gameObject.SetActive(true);
            coreR.gameObject.SetActive(true);
            cannon.gameObject.SetActive(true);
            // With the body sprite made fully transparent, damage flashes are sent to the cannon
            // sprite instead.
            danoFlashAlvoAlternativo = cannon.gameObject;
            GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
            footAura.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f),0.5f);
            transform.DOMove(new Vector2(0, 8),3);
            transform.DOLocalRotate(new Vector3(0, 0, 0), 2.5f);
            // The foot returns to local Y -3.8, the same place the spawn animation puts it.
            foot.transform.DOLocalMoveY(-3.8f, 3);
            yield return new WaitForSeconds(2.5f);
            SFX.instance.tocarSFXAltaPrioridade(SFXMecanismo2, 1, 1);
            yield return new WaitForSeconds(0.5f);
            footFogo.Stop();
            GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
            coreL.transform.DOLocalMoveX(-1.7f, 2);
            coreR.transform.DOLocalMoveX(1.7f, 2);
            SFX.instance.tocarSFXAltaPrioridade(SFXMecanismo3, 0.8f, 0.7f);
            yield return new WaitForSeconds(2);
           
            // The cannon rotation runs without end; nothing in this class stops it.
            R_rodarCannon = rodarCannon();
            StartCoroutine(R_rodarCannon);
            yield return new WaitForSeconds(2);
            // Waves alternate on vlrZ: even waves spin the ring fast (300 deg/s on difficulty 2,
            // else 250) and odd waves slow (20 deg/s), so the spiral's tightness changes from wave
            // to wave.
            int vlrZ = 0;
            while (true)
            {
                yield return new WaitForSeconds(2);

                if (vlrZ % 2 == 0)
                {
                    circuloDisparos.GetComponent<Rigidbody2D>().angularVelocity = (GM.instance.dificuldade == 2) ? 300 : 250;

                }
                else
                {
                    circuloDisparos.GetComponent<Rigidbody2D>().angularVelocity = 20;
                }
                SFX.instance.tocarSFXLoop(SFXBulletPattern, 6, 1, 0.2f);
                // One wave is 100 volleys with three physics steps between volleys. Each volley
                // holds 6 shots 60 degrees apart, or 8 shots 45 degrees apart on difficulty 2, so
                // a wave fires 600 or 800 bullets.
                for (int vlr = 0; vlr < 100; vlr++)
                {
                    for (int z = 0; z < ((GM.instance.dificuldade == 2) ? 8 : 6); z++)
                    {
                        TiroInimigoGenerico gTemp = HyperEmitter.instance.dispararTiroInimigo(0, circuloDisparos.transform.rotation.eulerAngles.z + z * ((GM.instance.dificuldade == 2) ? 45 : 60), 6, circuloDisparos.transform.position);
                        // Every ring bullet is handed to ViperJuggernautBulletAtrasada as soon as
                        // it is fired.
                        gTemp.ViperJuggernautBulletAtrasada();
                        gTemp.extenderLimitesDeArena = true;
                       
                    }
                    yield return new WaitForFixedUpdate();
                    yield return new WaitForFixedUpdate();
                    yield return new WaitForFixedUpdate();
                }
                vlrZ++;
            }
            
        }
        else if (comportamento == 4)
        {
            for (int i = 0; i < GM.instance.ListaTirosInimigos.Count; i++)
            {
                GM.instance.ListaTirosInimigos[i].Morrer(null, true);
            }
            transform.DOMove(new Vector2(0, 8.3f), 2);
            yield return new WaitForSeconds(2.5f);
            // vlrZ is counted up once per cycle but never read in this phase.
            int vlrZ = 0;
            while (true)
            {
                // One bullet type from 0 to 3 (the int Random.Range excludes 4) is drawn per cycle
                // and used for all four sub-patterns of that cycle.
                int tipo = Random.Range(0,4);
                yield return new WaitForSeconds(2);
               
                circuloDisparos.GetComponent<Rigidbody2D>().angularVelocity = 300;
                // First sub-pattern: the ring spins at 300 deg/s and speed rises before each
                // volley, so the 25 volleys go from 3.5 to 15.5 on difficulty 2 and from 3.2 to
                // 8.0 otherwise.
                float bulletSpeed = 3;
                SFX.instance.tocarSFXLoop(SFXBulletPattern, 2, 1, 0.2f);
                for (int vlr = 0; vlr < 25; vlr++)
                {
                    if (GM.instance.dificuldade == 2)
                    {
                        bulletSpeed = bulletSpeed + 0.5f;
                    }
                    else
                    {
                        bulletSpeed = bulletSpeed + 0.2f;
                    }
                    for (int z = 0; z < 8; z++)
                    {
                        TiroInimigoGenerico gTemp = HyperEmitter.instance.dispararTiroInimigo(tipo, circuloDisparos.transform.rotation.eulerAngles.z + z * 45, bulletSpeed, circuloDisparos.transform.position);
                    }

                    yield return new WaitForFixedUpdate();
                    yield return new WaitForFixedUpdate();
                    yield return new WaitForFixedUpdate();
                }

                yield return new WaitForSeconds(4);
                circuloDisparos.GetComponent<Rigidbody2D>().angularVelocity = 20;
                bulletSpeed = 3;
                SFX.instance.tocarSFXLoop(SFXBulletPattern, 2, 1, 0.2f);
                // Second sub-pattern: slow spin of 20 deg/s, and the speed rises by 0.5 whatever
                // the difficulty, 3.5 to 15.5 over 25 volleys.
                for (int vlr = 0; vlr < 25; vlr++)
                {
                    
                    bulletSpeed = bulletSpeed + 0.5f;
                    for (int z = 0; z < 8; z++)
                    {
                        TiroInimigoGenerico gTemp = HyperEmitter.instance.dispararTiroInimigo(tipo, circuloDisparos.transform.rotation.eulerAngles.z + z * 45, bulletSpeed, circuloDisparos.transform.position);
                       
                    }

                    yield return new WaitForFixedUpdate();
                    yield return new WaitForFixedUpdate();
                    yield return new WaitForFixedUpdate();
                }
                yield return new WaitForSeconds(1);
                circuloDisparos.GetComponent<Rigidbody2D>().angularVelocity = 30;
                bulletSpeed = 3;
                SFX.instance.tocarSFXLoop(SFXBulletPattern, 1.5f, 1, 0.2f);
                // Third sub-pattern: on difficulty 2 the rings are 16 shots 22.5 degrees apart
                // with speeds from 3.25 to 9.25; otherwise 8 shots 45 degrees apart from 3.5 to
                // 15.5. Only two physics steps pass between volleys here.
                for (int vlr = 0; vlr < 25; vlr++)
                {
                    if (GM.instance.dificuldade == 2)
                    {
                        bulletSpeed = bulletSpeed + 0.25f;
                    } else
                    {
                        bulletSpeed = bulletSpeed + 0.5f;
                    }
                   
                    for (int z = 0; z < ((GM.instance.dificuldade == 2) ? 16:8); z++)
                    {
                        TiroInimigoGenerico gTemp = HyperEmitter.instance.dispararTiroInimigo(tipo, circuloDisparos.transform.rotation.eulerAngles.z + z * ((GM.instance.dificuldade == 2) ? 22.5f : 45f), bulletSpeed, circuloDisparos.transform.position);
                    }

                    yield return new WaitForFixedUpdate();
                    yield return new WaitForFixedUpdate();
                }
                // 50 volleys of 8 shots give exactly 400 bullets, so this array is filled to its
                // last slot; more volleys or more shots per volley would run past its end.
                TiroInimigo[] tiroTemps = new TiroInimigo[400];
                int tiroTempsContador = 0;
                yield return new WaitForSeconds(1f);
                circuloDisparos.GetComponent<Rigidbody2D>().angularVelocity = 40;
                // The last sub-pattern starts almost still at 0.5 and ends at 6.5 on difficulty 2
                // (+0.12 per volley) or 5.5 otherwise (+0.1), which piles slow and fast shots into
                // layered rings.
                bulletSpeed = 0.5f;
                SFX.instance.tocarSFXLoop(SFXBulletPattern, 3.5f, 1, 0.2f);
                for (int vlr = 0; vlr < 50; vlr++)
                {
                    if (GM.instance.dificuldade == 2)
                    {
                        bulletSpeed = bulletSpeed + 0.12f;
                    } else
                    {
                        bulletSpeed = bulletSpeed + 0.1f;
                    }
                    
                    for (int z = 0; z < 8; z++)
                    {
                        TiroInimigoGenerico gTemp = HyperEmitter.instance.dispararTiroInimigo(tipo, circuloDisparos.transform.rotation.eulerAngles.z + z * 45, bulletSpeed, circuloDisparos.transform.position);
                        tiroTemps[tiroTempsContador] = gTemp.GetComponent<TiroInimigo>();
                        tiroTempsContador++;
                    }
                    yield return new WaitForFixedUpdate();
                    yield return new WaitForFixedUpdate();
                    yield return new WaitForFixedUpdate();
                }



                // The stored bullets are killed one per physics step, so clearing all 400 takes
                // 400 steps. The null test also skips bullets already destroyed, because Unity's
                // equality operator treats a destroyed object as null.
                for (int n = 0; n < tiroTemps.Length; n++)
                {
                    if (tiroTemps[n] == null)
                    {
                        continue;
                    }
                    tiroTemps[n].Morrer(null, true);
                    yield return new WaitForFixedUpdate();
                }

                vlrZ++;
            }
            
        }
        else if (comportamento == 5)
        {
            for (int i = 0; i < GM.instance.ListaTirosInimigos.Count; i++)
            {
                GM.instance.ListaTirosInimigos[i].Morrer(null, true);
            }
            perambulando = false;
            transform.DOKill();
            // The arms are turned on and rotated to -90 and 90 degrees, which points their
            // muzzles, and so the angles read from bracoLPonto and bracoRPonto, sideways.
            bracoL.SetActive(true);
            bracoR.SetActive(true);
            bracoL.transform.DOLocalRotate(new Vector3(0, 0, -90), 1);
            bracoR.transform.DOLocalRotate(new Vector3(0, 0, 90), 1);
            transform.DOMove(new Vector2(0, 10), 1.5f);
            yield return new WaitForSeconds(1.5f);
            R_bulletsCircle = bulletsCircle();
            StartCoroutine(R_bulletsCircle);
            while (true)
            {
                yield return new WaitForSeconds(3);
                // Every 3 s a burst of 40 pairs of shots leaves the two arms at speed 16 with up
                // to 10 degrees of random spread, two physics steps apart.
                for (int vlr = 0; vlr < 40; vlr++)
                {
                    SFX.instance.tocarSFX(SFXMiniShot, 1, 0.5f, 8);
                    TiroInimigoGenerico gTemp = HyperEmitter.instance.dispararTiroInimigo(1, bracoLPonto.transform.rotation.eulerAngles.z + Random.Range(-10f, 10f), 16, bracoLPonto.transform.position);
                    gTemp.ViperJuggernautBulletLateral();
                    gTemp = HyperEmitter.instance.dispararTiroInimigo(1, bracoRPonto.transform.rotation.eulerAngles.z + Random.Range(-10f, 10f), 16, bracoRPonto.transform.position);
                    // extenderLimitesDeArena is set here only on the right-arm shot.
                    gTemp.extenderLimitesDeArena = true;
                    gTemp.ViperJuggernautBulletLateral();

                    yield return new WaitForFixedUpdate();
                    yield return new WaitForFixedUpdate();
                }

            }

        }
        else if (comportamento == 6)
        {
            for (int i = 0; i < GM.instance.ListaTirosInimigos.Count; i++)
            {
                GM.instance.ListaTirosInimigos[i].Morrer(null, true);
            }
            // The circle pattern from phase 5 is stopped if it was started; the other loops from
            // earlier phases are not touched here.
            if (R_bulletsCircle != null)
            {
                StopCoroutine(R_bulletsCircle);
            }

            // The boss is moved to the layer held in layerDesativados before the break-up sequence
            // starts.
            gameObject.layer = GM.instance.layerDesativados;
            perambulando = false;
            transform.DOKill();
            transform.DOMove(Vector2.zero, 2);
            // Shake lengths of 4, 5, 7, 9 and 11 s match the waits below, so each part turns into
            // a free Dynamic body just as its shake ends: left arm, right arm, foot, back, then
            // head.
            bracoL.transform.DOShakePosition(4, 1, 10).SetEase(Ease.Linear);
            bracoR.transform.DOShakePosition(5, 1, 10).SetEase(Ease.Linear);
            foot.transform.DOShakePosition(7, 1, 10).SetEase(Ease.Linear);
            back.transform.DOShakePosition(9, 1, 10).SetEase(Ease.Linear);
            cabeca.transform.DOShakePosition( 11, 1, 10).SetEase(Ease.Linear);

            yield return new WaitForSeconds(4);
            bracoL.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            bracoL.GetComponent<Rigidbody2D>().AddForce(new Vector2(-300, 800));
            bracoL.GetComponent<Rigidbody2D>().AddTorque(-100);
            Instantiate(faisca,bracoL.transform.position,Quaternion.identity);

            yield return new WaitForSeconds(1);
            bracoR.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            bracoR.GetComponent<Rigidbody2D>().AddForce(new Vector2(300, 800));
            bracoR.GetComponent<Rigidbody2D>().AddTorque(100);
            Instantiate(faisca, bracoR.transform.position, Quaternion.identity);

            yield return new WaitForSeconds(2);
            foot.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            Instantiate(faisca, foot.transform.position, Quaternion.identity);

            yield return new WaitForSeconds(2);
            back.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            Instantiate(faisca, back.transform.position, Quaternion.identity);

            yield return new WaitForSeconds(2);
            cabeca.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            // The head alone gets low gravity (0.2) and an upward push with spin, so it drifts up
            // before it falls.
            cabeca.GetComponent<Rigidbody2D>().gravityScale = 0.2f;
            cabeca.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 300));
            cabeca.GetComponent<Rigidbody2D>().AddTorque(50);
            Instantiate(faisca, cabeca.transform.position, Quaternion.identity);

            yield return new WaitForSeconds(2);
            // Four large explosions, 0.2 s apart, land at random offsets of up to 2 units on each
            // axis around the boss while the cores and cannon fade out.
            Instantiate(bigExplosion, transform.position + new Vector3(Random.Range(-2f, 2f), Random.Range(-2f, 2f)),Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(bigExplosion, transform.position + new Vector3(Random.Range(-2f, 2f), Random.Range(-2f, 2f)), Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            coreL.DOFade(0, 0.5f); ;
            coreR.DOFade(0,0.5f);
            cannon.DOFade(0, 0.5f);
            Instantiate(bigExplosion, transform.position + new Vector3(Random.Range(-2f, 2f), Random.Range(-2f, 2f)), Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            Instantiate(bigExplosion, transform.position + new Vector3(Random.Range(-2f, 2f), Random.Range(-2f, 2f)), Quaternion.identity);
            yield return new WaitForSeconds(0.2f);

            // After a 5 s pause the head is hidden behind a small explosion, and Morrer is called
            // 2 s later.
            yield return new WaitForSeconds(5);
            Instantiate(smallExplosion, cabeca.transform.position, Quaternion.identity);
            cabeca.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            cabecaOlhos.color = new Color(1, 1, 1, 0);
            yield return new WaitForSeconds(2);
            Morrer();
        }
    }

    /// <summary>
    /// Every 2 s it fires a shockwave and a ring from the emitter's circle call at the boss
    /// position, then enlarges each bullet, gives it behaviour 9 and a red trail. The second
    /// argument to behaviour 9 alternates -1 on even waves and 1 on odd waves, so consecutive rings
    /// differ.
    /// </summary>
    IEnumerator bulletsCircle()
    {
        int vlr = 0;
        while (true)
        {
            Instantiate(shockwave, transform.position,Quaternion.identity);
            SFX.instance.tocarSFXAltaPrioridade(SFXDispararBig, 0.5f, 0.5f);
            TiroInimigoGenerico[] gTemps = HyperEmitter.instance.dispararTiroInimigoEmCirculo(0,50,8, transform.position, 0.01f, 10, gameObject);
            for(int b = 0;b< gTemps.Length; b++)
            {
                gTemps[b].scaleAlternativo = 3;
                gTemps[b].extenderLimitesDeArena = true;
                if(vlr % 2 == 0)
                {
                    gTemps[b].executarComportamento(9, -1,2);
                } else
                {
                    gTemps[b].executarComportamento(9, 1, 2);
                }
              
                gTemps[b].DelayMorrer = 0.5f;
                // Each bullet gets a new TrailRenderer: red at the head, zero width at the tail,
                // half a second long, drawn with the square material.
                gTemps[b].gameObject.AddComponent<TrailRenderer>();
                gTemps[b].GetComponent<TrailRenderer>().material = square;
                gTemps[b].GetComponent<TrailRenderer>().startColor = new Color(1, 0.15f, 0.15f);
                gTemps[b].GetComponent<TrailRenderer>().endColor = new Color(1, 0.15f, 0.15f);
                gTemps[b].GetComponent<TrailRenderer>().startWidth = 0.5f;
                gTemps[b].GetComponent<TrailRenderer>().endWidth = 0;
                gTemps[b].GetComponent<TrailRenderer>().time = 0.5f;
            }
            
            yield return new WaitForSeconds(2);
            vlr++;
        }
    }

    /// <summary>
    /// The cannon turns once per physics step by a step that grows by 0.03 degrees. Starting at
    /// 0.1, the step passes 30 after 997 steps and then stays there, so the spin speeds up smoothly
    /// and then stays constant.
    /// </summary>
    IEnumerator rodarCannon()
    {
        float rotacao = 0.1f;
        while (true)
        {
            
            yield return new WaitForFixedUpdate();
            cannon.transform.Rotate(0, 0, rotacao);
            if(rotacao < 30)
            {
                rotacao = rotacao + 0.03f;
            }
          
        }
    }

    /// <summary>
    /// Difficulty 2 gives 70 bullets at speed 20; otherwise 50 bullets at speed 16. The array is
    /// made once and refilled by each volley, so its length fixes the volley size.
    /// </summary>
    IEnumerator tiroPersguidor()
    {
        float velocidade = 16;
        if (GM.instance.dificuldade == 2)
        {
            tiros =new TiroInimigoGenerico[70];
            velocidade = 20;
        } else
        {
            tiros = new TiroInimigoGenerico[50];
        }
        // After a 3 s start delay, each cycle waits 2 s, fires a volley, then freezes and re-aims
        // it four times, scatters it and finally kills it.
        yield return new WaitForSeconds(3);
        while (true)
        {
            yield return new WaitForSeconds(2);
            float intervalo = 0.02f;
            for (int vlr = 0; vlr < tiros.Length; vlr++)
            {
                TiroInimigoGenerico gTemp ;
                // Even slots fire from the right arm and odd slots from the left, each with up to
                // 10 degrees of random spread.
                if(vlr % 2 == 0)
                {
                    gTemp = HyperEmitter.instance.dispararTiroInimigo(1, bracoRPonto.transform.rotation.eulerAngles.z + Random.Range(-10f, 10f), velocidade, bracoRPonto.transform.position);
                } else
                {
                    gTemp = HyperEmitter.instance.dispararTiroInimigo(1, bracoLPonto.transform.rotation.eulerAngles.z + Random.Range(-10f, 10f), velocidade, bracoLPonto.transform.position);
                }
                
                tiros[vlr] = gTemp;
                tiros[vlr].extenderLimitesDeArena = true;
                tiros[vlr].executarComportamento(7, 0, 0, 0);
                SFX.instance.tocarSFX(SFXMiniShot, 1, 0.5f, 8);
                // WaitForSeconds resumes no sooner than the next frame, so at most one shot fires
                // per frame even though the interval is only 0.02 s.
                yield return new WaitForSeconds(intervalo);
            }

            // Four rounds of freeze and launch: every bullet is stopped and shown yellow at scale
            // 1 with sprites[0], then sent straight at the ship's current position at full speed,
            // white at scale 2 with sprites[1].
            for (int vlr2 = 0; vlr2 < 4; vlr2++)
            {
                for (int vlr = 0; vlr < tiros.Length; vlr++)
                {
                    // Slots whose bullet has already been destroyed test as null under Unity's
                    // equality and are skipped.
                    if(tiros[vlr] == null)
                    {
                        continue;
                    }
                    tiros[vlr].GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    tiros[vlr].GetComponent<SpriteRenderer>().color = Color.yellow;
                    tiros[vlr].GetComponent<SpriteRenderer>().sprite = tiros[vlr].sprites[0];
                    tiros[vlr].transform.localScale = new Vector3(1, 1, 1);
                    yield return new WaitForSeconds(intervalo);
                }
                for (int vlr = 0; vlr < tiros.Length; vlr++)
                {
                    if (tiros[vlr] == null)
                    {
                        continue;
                    }
                    // The direction is taken from each bullet's own position, so bullets launched
                    // later in the loop aim at where the ship is by then.
                    tiros[vlr].GetComponent<Rigidbody2D>().velocity = (GM.instance.Nave.transform.position-tiros[vlr].transform.position).normalized * velocidade;
                   
                    tiros[vlr].GetComponent<SpriteRenderer>().color = Color.white;
                    tiros[vlr].GetComponent<SpriteRenderer>().sprite = tiros[vlr].sprites[1];
                    tiros[vlr].transform.localScale = new Vector3(2, 2, 2);
                    yield return new WaitForSeconds(intervalo);
                }
            }
            for (int vlr = 0; vlr < tiros.Length; vlr++)
            {
                if (tiros[vlr] == null)
                {
                    continue;
                }
                tiros[vlr].GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                tiros[vlr].GetComponent<SpriteRenderer>().color = Color.yellow;
                tiros[vlr].GetComponent<SpriteRenderer>().sprite = tiros[vlr].sprites[0];
                tiros[vlr].transform.localScale = new Vector3(1, 1, 1);
                yield return new WaitForSeconds(intervalo);
            }

            for (int vlr = 0; vlr < tiros.Length; vlr++)
            {
                if (tiros[vlr] == null)
                {
                    continue;
                }
                // After a final freeze, each bullet flies off in a random direction at half speed;
                // the direction is the normalized form of a random point in the square from -1 to
                // 1.
                tiros[vlr].GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized * (velocidade/2);

                tiros[vlr].GetComponent<SpriteRenderer>().color = Color.white;
                tiros[vlr].GetComponent<SpriteRenderer>().sprite = tiros[vlr].sprites[1];
                tiros[vlr].transform.localScale = new Vector3(2, 2, 2);
                yield return new WaitForSeconds(intervalo/2);
            }

            // The volley is cleared one bullet per half interval before the next cycle reuses the
            // array.
            for (int vlr = 0; vlr < tiros.Length; vlr++)
            {
                yield return new WaitForSeconds(intervalo / 2);
                if (tiros[vlr] == null) {
                    continue;
                }
                tiros[vlr].Morrer(null, true);
            }
        }
        
    }

    /// <summary>
    /// The left arm turns to -120 degrees, then swings between -120 and -60 over 3 s in an endless
    /// yoyo while a giant bullet leaves the muzzle every 2 s on difficulty 2 or every 3 s
    /// otherwise, following the arm's angle at that moment.
    /// </summary>
    IEnumerator dispararBalaGigante()
    {

        bracoL.transform.DOLocalRotate(new Vector3(0, 0, -120), 1);
        yield return new WaitForSeconds(1);

        bracoL.transform.DOLocalRotate(new Vector3(0, 0, -60), 3).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
        while (true)
        {
            GameObject gTemp = HyperEmitter.instance.disparar(balaGigante.gameObject, bracoLPonto.transform.rotation.eulerAngles.z, 4, bracoLPonto.transform.position);
            gTemp.transform.localScale = new Vector3(2, 2, 2);
            // Each giant bullet is doubled in size, deals 2 damage and has both
            // explodirComDisparos flags turned on.
            gTemp.GetComponent<InimigoBulletGigante>().dano = 2;
            gTemp.GetComponent<InimigoBulletGigante>().explodirComDisparos = true;
            gTemp.GetComponent<InimigoBulletGigante>().explodirComDisparosGravidade = true;
            Instantiate(shockwave, bracoLPonto.transform.position, Quaternion.identity);
            if(GM.instance.dificuldade == 2)
            {
                yield return new WaitForSeconds(2);
            } else
            {
                yield return new WaitForSeconds(3);
            }
        }
    }

    /// <summary>
    /// The right arm turns to 120 degrees, then sweeps between 120 and 60 every 1.3 s in an endless
    /// yoyo, firing one speed-10 bullet along the arm every 2 s on difficulty 2 or every 3 s
    /// otherwise.
    /// </summary>
    IEnumerator bounceBullets()
    {
 
        
        bracoR.transform.DOLocalRotate(new Vector3(0, 0, 120),1);
        yield return new WaitForSeconds(1);

        bracoR.transform.DOLocalRotate(new Vector3(0, 0, 60), 1.3f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
        while (true)
        {
            TiroInimigoGenerico gTemp = HyperEmitter.instance.dispararTiroInimigo(0, bracoRPonto.transform.rotation.eulerAngles.z, 10, bracoRPonto.transform.position);
            // Behaviours 7 and 8 are both applied to the same bullet, 7 first and then 8 with 10
            // as its first argument.
            gTemp.executarComportamento(7, 0, 0, 0);
            gTemp.executarComportamento(8, 10, 0, 0);
            gTemp.DelayMorrer = 0.5f;
            gTemp.gameObject.AddComponent<TrailRenderer>();
            gTemp.GetComponent<TrailRenderer>().material = square;
            gTemp.GetComponent<TrailRenderer>().startColor = new Color(1, 0.15f, 0.15f);
            gTemp.GetComponent<TrailRenderer>().endColor = new Color(1, 0.15f, 0.15f);
            gTemp.GetComponent<TrailRenderer>().startWidth = 0.5f;
            gTemp.GetComponent<TrailRenderer>().endWidth = 0;
            gTemp.GetComponent<TrailRenderer>().time = 0.5f;
            SFX.instance.tocarSFXAltaPrioridade(SFXMiniShot, 0.5f, 0.5f);
            if (GM.instance.dificuldade == 2)
            {
                yield return new WaitForSeconds(2);
            } else
            {
                yield return new WaitForSeconds(3);
            }
        }
    }

    /// <summary>
    /// Each cycle waits 0.1 s on difficulty 2 or 0.7 s otherwise, then fires three fans from both
    /// shoulders 0.3 s apart, at offsets of -60, -50 and -40, then -10 and +10, then +40, +50 and
    /// +60 degrees. That is 16 bullets per cycle, one cycle every 1.0 s or 1.6 s.
    /// </summary>
    IEnumerator shoulderBullets()
    {
        while (true)
        {
            if (GM.instance.dificuldade == 2)
            {
                yield return new WaitForSeconds(0.1f);
            } else
            {
                yield return new WaitForSeconds(0.7f);
            }
            SFX.instance.tocarSFX(SFXMiniShot, 1, 0.5f, 8);
            // Offsets are added to each shoulder point's own world Z angle, so the fans turn with
            // the body.
            TiroInimigoGenerico gTemp = HyperEmitter.instance.dispararTiroInimigo(1, pontoOmbroR.transform.rotation.eulerAngles.z -60, 10, pontoOmbroR.transform.position);
            gTemp.executarComportamento(6, 0.7f, 0, 0);
            gTemp.extenderLimitesDeArena = true;

            gTemp = HyperEmitter.instance.dispararTiroInimigo(1, pontoOmbroR.transform.rotation.eulerAngles.z - 50, 10, pontoOmbroR.transform.position);
            gTemp.executarComportamento(6, 0.7f, 0, 0);
            gTemp.extenderLimitesDeArena = true;

            gTemp = HyperEmitter.instance.dispararTiroInimigo(1, pontoOmbroR.transform.rotation.eulerAngles.z - 40, 10, pontoOmbroR.transform.position);
            gTemp.executarComportamento(6, 0.7f, 0, 0);
            gTemp.extenderLimitesDeArena = true;

            gTemp = HyperEmitter.instance.dispararTiroInimigo(1, pontoOmbroL.transform.rotation.eulerAngles.z - 60, 10, pontoOmbroL.transform.position);
            gTemp.executarComportamento(6, 0.7f, 0, 0);
            gTemp.extenderLimitesDeArena = true;

            gTemp = HyperEmitter.instance.dispararTiroInimigo(1, pontoOmbroL.transform.rotation.eulerAngles.z - 50, 10, pontoOmbroL.transform.position);
            gTemp.executarComportamento(6, 0.7f, 0, 0);
            gTemp.extenderLimitesDeArena = true;

            gTemp = HyperEmitter.instance.dispararTiroInimigo(1, pontoOmbroL.transform.rotation.eulerAngles.z - 40, 10, pontoOmbroL.transform.position);
            gTemp.executarComportamento(6, 0.7f, 0, 0);
            gTemp.extenderLimitesDeArena = true;

            yield return new WaitForSeconds(0.3f);

            SFX.instance.tocarSFX(SFXMiniShot, 1, 0.5f, 8);
            gTemp = HyperEmitter.instance.dispararTiroInimigo(1, pontoOmbroR.transform.rotation.eulerAngles.z - 10, 10, pontoOmbroR.transform.position);
            gTemp.executarComportamento(6, 0.7f, 0, 0);
            gTemp.extenderLimitesDeArena = true;

            gTemp = HyperEmitter.instance.dispararTiroInimigo(1, pontoOmbroR.transform.rotation.eulerAngles.z + 10, 10, pontoOmbroR.transform.position);
            gTemp.executarComportamento(6, 0.7f, 0, 0);
            gTemp.extenderLimitesDeArena = true;

            gTemp = HyperEmitter.instance.dispararTiroInimigo(1, pontoOmbroL.transform.rotation.eulerAngles.z - 10, 10, pontoOmbroL.transform.position);
            gTemp.executarComportamento(6, 0.7f, 0, 0);
            gTemp.extenderLimitesDeArena = true;

            gTemp = HyperEmitter.instance.dispararTiroInimigo(1, pontoOmbroL.transform.rotation.eulerAngles.z + 10, 10, pontoOmbroL.transform.position);
            gTemp.executarComportamento(6, 0.7f, 0, 0);
            gTemp.extenderLimitesDeArena = true;

            yield return new WaitForSeconds(0.3f);

            SFX.instance.tocarSFX(SFXMiniShot, 1, 0.5f, 8);
            gTemp = HyperEmitter.instance.dispararTiroInimigo(1, pontoOmbroR.transform.rotation.eulerAngles.z + 60, 10, pontoOmbroR.transform.position);
            gTemp.executarComportamento(6, 0.7f, 0, 0);
            gTemp.extenderLimitesDeArena = true;

            gTemp = HyperEmitter.instance.dispararTiroInimigo(1, pontoOmbroR.transform.rotation.eulerAngles.z + 50, 10, pontoOmbroR.transform.position);
            gTemp.executarComportamento(6, 0.7f, 0, 0);
            gTemp.extenderLimitesDeArena = true;

            gTemp = HyperEmitter.instance.dispararTiroInimigo(1, pontoOmbroR.transform.rotation.eulerAngles.z + 40, 10, pontoOmbroR.transform.position);
            gTemp.executarComportamento(6, 0.7f, 0, 0);
            gTemp.extenderLimitesDeArena = true;

            gTemp = HyperEmitter.instance.dispararTiroInimigo(1, pontoOmbroL.transform.rotation.eulerAngles.z + 60, 10, pontoOmbroL.transform.position);
            gTemp.executarComportamento(6, 0.7f, 0, 0);
            gTemp.extenderLimitesDeArena = true;

            gTemp = HyperEmitter.instance.dispararTiroInimigo(1, pontoOmbroL.transform.rotation.eulerAngles.z + 50, 10, pontoOmbroL.transform.position);
            gTemp.executarComportamento(6, 0.7f, 0, 0);
            gTemp.extenderLimitesDeArena = true;

            gTemp = HyperEmitter.instance.dispararTiroInimigo(1, pontoOmbroL.transform.rotation.eulerAngles.z + 40, 10, pontoOmbroL.transform.position);
            gTemp.executarComportamento(6, 0.7f, 0, 0);
            gTemp.extenderLimitesDeArena = true;

            yield return new WaitForSeconds(0.3f);
        }
    }


    /// <summary>
    /// Takes about 17 s: a 2 s pause, at least 5 s of teleport fade, then the back, foot, arms and
    /// head slide into place one after another with mechanism sounds.
    /// </summary>
    IEnumerator animSpawn()
    {
        yield return new WaitForSeconds(2);
        SFX.instance.tocarSFXAltaPrioridade(SFXTeleport, -0.4f, 1);
        // Both teleport effects lose 0.01 of _Fade every 0.05 s, 1.0 in total over 100 steps.
        for (int vlr = 0; vlr < 100; vlr++)
        {
            VFXSpawn._Fade = VFXSpawn._Fade - 0.01f;
            footVFXSpawn._Fade= footVFXSpawn._Fade- 0.01f;
            yield return new WaitForSeconds(0.05f);
        }
        // The body parts are only activated after the fade, and the tweens that follow move them
        // to their set local or world positions.
        back.SetActive(true);
        bracoR.SetActive(true);
        bracoL.SetActive(true);
        cabeca.SetActive(true);
        back.transform.DOMoveY(-1.12f,2);
        SFX.instance.tocarSFXAltaPrioridade(SFXMecanismo3, 0.5f, 1);
        yield return new WaitForSeconds(2);
        foot.transform.DOLocalMoveY(-3.8f, 2);
        SFX.instance.tocarSFXAltaPrioridade(SFXMecanismo2, -0.3f, 1);
        yield return new WaitForSeconds(2);
        SFX.instance.tocarSFXAltaPrioridade(SFXMecanismo4, 1, 1);
        bracoR.transform.DOLocalMove(new Vector2(2.94f, 0.68f), 0.5f);
        yield return new WaitForSeconds(0.3f);
        bracoL.transform.DOLocalMove(new Vector2(-2.94f, 0.68f), 0.5f);
        yield return new WaitForSeconds(0.3f);
        bracoR.transform.DOLocalRotate(new Vector3(0, 0, 0), 1);
        SFX.instance.tocarSFXAltaPrioridade(SFXMecanismo1, 1, 0.5f);
        yield return new WaitForSeconds(0.5f);
        bracoL.transform.DOLocalRotate(new Vector3(0, 0, 0), 1);
        SFX.instance.tocarSFXAltaPrioridade(SFXMecanismo1, 1, 0.5f);
        yield return new WaitForSeconds(1);
        cabeca.transform.DOMoveY(1.9f, 2);
        SFX.instance.tocarSFXAltaPrioridade(SFXMecanismo3, 0.7f, 0.5f);
        yield return new WaitForSeconds(2);
        // Two yoyo loops make the eyes fade in over 1 s and back out over 1 s, a single blink.
        cabecaOlhos.DOFade(1, 1).SetLoops(2, LoopType.Yoyo);
        SFX.instance.tocarSFXAltaPrioridade(SFXMecanismo3, 0.3f, 1);
        yield return new WaitForSeconds(2);

    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Any collider on layer 27 that carries a ViperPowerup gets Morrer(null) as soon as it
        // enters the boss's trigger; other colliders are ignored.
        if (col.gameObject.layer == 27)
        {
            if(col.GetComponent<ViperPowerup>())
            {
                col.GetComponent<ViperPowerup>().Morrer(null);
            }
        }
    }
}
