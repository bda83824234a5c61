/*
 * Drives a boss enemy that moves toward a target point and commands a swarm of small aliens. Start
 * sets up endless tweens and ten pooled child balls. R_comportamento then plays an intro and runs
 * the abilities of usarHabilidade in a fixed order, followed by an endless loop. The abilities
 * share state with FixedUpdate through alvo, seguirAlvo and velocidade. They share state with the
 * swarm through the aliens array, whose live slots they edit in place and whose null slots ability
 * 1 refills. Ability 0 and, on difficulty 2, rogueAlien run alongside the others as endless
 * coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class InimigoBossCelula : Boss
{
    public SpriteRenderer spriteAro;
    public SpriteRenderer spriteNucleo;
    public GameObject bolaBrilhante;
    /// <summary>
    /// Ten pooled balls created in Start; ability 4 shows the first five as route markers and hides
    /// them again afterwards.
    /// </summary>
    GameObject[] bolasBrilhantes;
    /// <summary>
    /// Slot table for the swarm; R_comportamento replaces it with 300 empty slots. A null slot is
    /// free and ability 1 fills it. rogueAlien nulls a slot to release an alien, so every later
    /// loop here ignores that alien.
    /// </summary>
    public GameObject[] aliens;
    public GameObject alien;
    /// <summary>
    /// Every spawned alien gets this Transform as its alvo. The abilities shift it in local y (2 in
    /// ability 3, 0 in ability 4, 1.5 afterward) to move the point the whole swarm is given.
    /// </summary>
    public GameObject marcador;

    public ParticleSystem shockwave;

    /// <summary>
    /// FixedUpdate steers toward this point while seguirAlvo is true; the intro and ability 0's
    /// loop write it.
    /// </summary>
    private Vector2 alvo = new Vector2(0, 0);
    private bool seguirAlvo;
    private float velocidade = 4;
    /// <summary>
    /// Read by ability 0's loop: true picks random arena points, false aims at the ship; ability 3
    /// clears it for its duration.
    /// </summary>
    private bool perambular;
    private bool gerarExtras;
    private int cotaExtra;
    private Rigidbody2D rb;
    /// <summary>
    /// True only during ability 2, so that ability 0 keeps picking points on the boss's current
    /// side of x = 0.
    /// </summary>
    private bool apenasEsquerdaDireita;

    void Start()
    {
        initBoss();
        rb = GetComponent<Rigidbody2D>();
        spriteAro.GetComponent<Rigidbody2D>().AddTorque(100);
        spriteAro.transform.DOScale(new Vector2(1.5f, 1.5f), 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
        spriteNucleo.transform.DOShakeScale(3, 0.2f, 1, 90, false).SetLoops(-1, LoopType.Yoyo);
        // Ability 4's route has five points, so only indices 0 to 4 are ever shown.
        bolasBrilhantes = new GameObject[10];
        for (int vlr = 0; vlr < bolasBrilhantes.Length; vlr++)
        {
            bolasBrilhantes[vlr] = Instantiate(bolaBrilhante, transform);
        }
    }

    public override IEnumerator R_comportamento()
    {
        yield return new WaitForEndOfFrame();
        switch (comportamento)
        {
            case 0:
                // Each run starts with 300 empty slots, which caps how many aliens the boss tracks
                // at once.
                aliens = new GameObject[300];
                spriteAro.transform.DOScale(new Vector2(3, 3), 1).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo);
                transform.DORotate(new Vector3(0, 0, 720), 2, RotateMode.FastBeyond360);
                // The intro tweens last 2 s (the ring scales out and back in 1 s each, and the
                // rotation takes 2 s), so waiting 2.5 s lets them finish before movement starts.
                yield return new WaitForSeconds(2.5f);
                alvo = new Vector2(0, 0);
                seguirAlvo = true;
                // The first swarm is spawned before any other ability so they have aliens to act
                // on; yield return on a nested coroutine waits until it ends.
                yield return usarHabilidade(1);
                if (GM.instance.dificuldade == 2)
                {
                    StartCoroutine(rogueAlien(2));
                }
                // Ability 0 never ends, so it is started in parallel; yielding on it would stall
                // the sequence forever.
                StartCoroutine(usarHabilidade(0));
                yield return usarHabilidade(2);
                yield return usarHabilidade(1);
                yield return usarHabilidade(3);
                yield return usarHabilidade(1);
                yield return usarHabilidade(4);
                while (true)
                {
                    yield return usarHabilidade(1);
                    // Integer Random.Range excludes the maximum, so this picks ability 2, 3 or 4.
                    // Running ability 1 before each pick refills slots emptied since the last
                    // refill.
                    yield return usarHabilidade(Random.Range(2, 5));
                }
        }
    }

    void FixedUpdate()
    {
        if (seguirAlvo)
        {
            olharPara(alvo);
            // The boss always moves along its local up axis, so its heading comes entirely from
            // olharPara.
            rb.velocity = transform.up * velocidade;
        }
    } 

    IEnumerator gerarAliensExtras(int qtd)
    {
        // Arms the quota and, through gerarExtras, lets refilling run until ability 4 pauses it.
        cotaExtra = qtd;
        gerarExtras = true;
        yield return new WaitForEndOfFrame();
        while (true)
        {
            // The quota is checked only before each pass; the loop ends once it reaches zero or
            // below.
            if (cotaExtra <= 0)
                break;
            for (int vlr = 0; vlr < aliens.Length; vlr++)
            {
                if (aliens[vlr] == null)
                {
                    cotaExtra--;
                    aliens[vlr] = Instantiate(alien,transform.position, Quaternion.identity);
                    aliens[vlr].GetComponent<InimigoAlienPequeno>().comportamentoSurgir = 3;
                    aliens[vlr].GetComponent<InimigoAlienPequeno>().alvo = marcador.transform;
                    aliens[vlr].GetComponent<InimigoAlienPequeno>().velocidade = 16;
                    aliens[vlr].GetComponent<InimigoAlienPequeno>().steer = 0.03f;
                    aliens[vlr].GetComponent<InimigoAlienPequeno>().ignorarDrop = true;
                    aliens[vlr].GetComponent<InimigoAlienPequeno>().limitesDeArenaNuncaDestruir = true;
                    aliens[vlr].GetComponent<InimigoAlienPequeno>().vinculoBoss = this;
                }
            }
            // Holds refilling while gerarExtras is false, which ability 4 sets during its route
            // phase, then waits a second between passes.
            yield return new WaitWhile(() => gerarExtras == false);
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Runs one ability by number. Every case except 0 restores the speeds, colours, marcador
    /// height and alien steering it changed before returning, so the next ability starts from the
    /// base state.
    /// </summary>
    IEnumerator usarHabilidade(int habilidadeNum)
    {
        switch (habilidadeNum)
        {
            case 0:
                seguirAlvo = true;
                perambular = true;
                while (true)
                {
                    if (perambular)
                    {
                        if (apenasEsquerdaDireita)
                        {
                            // Side-keeping example: a boss at x = -3 gets a target x between -21
                            // and -5, so it is drawn away from the centre on its own side.
                            if (transform.position.x <= 0)
                            {
                                alvo = new Vector2(Random.Range(-21f, -5f), Random.Range(-13f, 13f));
                            }
                            else
                            {
                                alvo = new Vector2(Random.Range(5f, 21f), Random.Range(-13f, 13f));
                            }
                        }
                        else
                        {
                            alvo = new Vector2(Random.Range(-21f, 21f), Random.Range(-13f, 13f));
                        }
                        
                    }
                    else
                    {
                        // The ship's position at this instant, refreshed every 2 s, so the boss
                        // chases with up to a 2 s lag.
                        alvo = GM.instance.Nave.transform.position;
                    }
                    
                    yield return new WaitForSeconds(2);
                }
            case 1:
                // ParticleSystem.main is a struct whose setters write through to the system, so it
                // is edited through a local copy.
                var ma = shockwave.main;
                ma.startColor = Color.green;
                spriteNucleo.DOColor(Color.green, 0.5f);
                shockwave.Play();
                yield return new WaitForSeconds(0.5f); 
                // Walks all 300 slots and fills only the null ones, so living aliens are kept.
                // Each slot's wait costs at least one frame, so a full pass takes about five
                // seconds at 60 frames per second.
                for (int vlr = 0; vlr < aliens.Length; vlr++)
                {
                    if (aliens[vlr] == null)
                    {
                        aliens[vlr] = Instantiate(alien, new Vector2(Random.Range(-21f, 21f), Random.Range(13f, 20f)), Quaternion.identity);
                        aliens[vlr].GetComponent<InimigoAlienPequeno>().comportamentoSurgir = 3;
                        aliens[vlr].GetComponent<InimigoAlienPequeno>().alvo = marcador.transform;
                        aliens[vlr].GetComponent<InimigoAlienPequeno>().velocidade = 16;
                        aliens[vlr].GetComponent<InimigoAlienPequeno>().steer = 0.03f;
                        aliens[vlr].GetComponent<InimigoAlienPequeno>().ignorarDrop = true;
                        aliens[vlr].GetComponent<InimigoAlienPequeno>().limitesDeArenaNuncaDestruir = true;
                        aliens[vlr].GetComponent<InimigoAlienPequeno>().piercingResist = 2;
                        aliens[vlr].GetComponent<InimigoAlienPequeno>().vinculoBoss = this;
                        if (GM.instance.dificuldade == 2)
                        {
                            // Slot indices 0, 20, …, 280 give up to 15 white, sturdier aliens;
                            // their resistencia of 0.5 also makes rogueAlien skip them.
                            if (vlr % 20 == 0)
                            {
                                aliens[vlr].GetComponent<InimigoAlienPequeno>().sprite.color = Color.white;
                                aliens[vlr].GetComponent<InimigoAlienPequeno>().piercingResist = 10000;
                                aliens[vlr].GetComponent<InimigoAlienPequeno>().resistencia = 0.5f;
                            }
                        }
                    }
                    yield return new WaitForSeconds(0.005f);
                }
                spriteNucleo.DOColor(Color.white, 1);
                yield return new WaitForSeconds(1);
                break;
            case 2:
                ma = shockwave.main;
                ma.startColor = Color.yellow;
                spriteNucleo.DOColor(Color.yellow, 2);
                shockwave.Play();
                // Sets the side restriction for ability 0's loop until the end of this ability.
                apenasEsquerdaDireita = true;
                for (int vlr = 0; vlr < aliens.Length; vlr++)
                {
                    if (aliens[vlr] != null)
                    {
                        aliens[vlr].GetComponent<InimigoAlienPequeno>().steerAleatorioMin = 0.08f;
                        aliens[vlr].GetComponent<InimigoAlienPequeno>().steerAleatorioMax = 0.16f;
                    }
                }
                // The steering sequence is 3 s of wider random steering (0.08–0.16), a second
                // pulse, then 5 s of narrow steering (0.01–0.02), before the 0.03–0.1 range is
                // restored.
                yield return new WaitForSeconds(3); 
                shockwave.Play();
                yield return new WaitForSeconds(1);
                for (int vlr = 0; vlr < aliens.Length; vlr++)
                {
                    if (aliens[vlr] != null)
                    {
                        aliens[vlr].GetComponent<InimigoAlienPequeno>().steerAleatorioMin = 0.01f;
                        aliens[vlr].GetComponent<InimigoAlienPequeno>().steerAleatorioMax = 0.02f;
                    }
                }
                yield return new WaitForSeconds(4);
                spriteNucleo.DOColor(Color.white, 1);
                yield return new WaitForSeconds(1);
                for (int vlr = 0; vlr < aliens.Length; vlr++)
                {
                    if (aliens[vlr] != null)
                    {
                        aliens[vlr].GetComponent<InimigoAlienPequeno>().steerAleatorioMin = 0.03f;
                        aliens[vlr].GetComponent<InimigoAlienPequeno>().steerAleatorioMax = 0.1f;
                    }
                }
                apenasEsquerdaDireita = false;
                yield return new WaitForSeconds(1);
                break;
            case 3:
                ma = shockwave.main;
                ma.startColor = Color.red;
                spriteNucleo.DOColor(Color.red, 2);
                shockwave.Play();
                yield return new WaitForSeconds(0.5f);
                // steer is the inherited Boss field; it and velocidade are raised for this charge
                // and put back to 0.02 and 4 below.
                velocidade = 10;
                steer = 0.08f;
                // Switches ability 0's loop to targeting the ship, which takes effect at its next
                // 2 s retarget.
                perambular = false;
                marcador.transform.localPosition = new Vector2(marcador.transform.localPosition.x,2);
                for (int vlr = 0; vlr < aliens.Length; vlr++)
                {
                    if (aliens[vlr] != null)
                    {
                        // Only aliens alive now are sped up; the restore loop below likewise
                        // touches only those still in their slots.
                        aliens[vlr].GetComponent<InimigoAlienPequeno>().velocidade = 22;
                    }
                }
                yield return new WaitForSeconds(8);
                spriteNucleo.DOColor(Color.white, 2);
                yield return new WaitForSeconds(1);
                perambular = true;
                velocidade = 4;
                steer = 0.02f;
                marcador.transform.localPosition = new Vector2(marcador.transform.localPosition.x, 1.5f);
                for (int vlr = 0; vlr < aliens.Length; vlr++)
                {
                    if (aliens[vlr] != null)
                    {
                        aliens[vlr].GetComponent<InimigoAlienPequeno>().velocidade = 16;
                        aliens[vlr].GetComponent<InimigoAlienPequeno>().steerAleatorioMin = 0.03f;
                        aliens[vlr].GetComponent<InimigoAlienPequeno>().steerAleatorioMax = 0.1f;
                    }
                }
                yield return new WaitForSeconds(1);
                break;
            case 4:
                ma = shockwave.main;
                ma.startColor = Color.cyan;
                spriteNucleo.DOColor(Color.cyan, 2);
                shockwave.Play();
                yield return new WaitForSeconds(1);
                // Stops FixedUpdate from driving the body and pauses gerarAliensExtras while the
                // route runs.
                seguirAlvo = false;
                gerarExtras = false;
                velocidade = 0;
                // With seguirAlvo false, FixedUpdate no longer writes velocity, so the body is
                // stopped here explicitly.
                rb.velocity = Vector2.zero;
                marcador.transform.localPosition = new Vector2(marcador.transform.localPosition.x, 0);
                Vector3[] rota = new Vector3[5];
                for (int vlr = 0; vlr < rota.Length; vlr++)
                {
                    Vector3 posicaoRand = new Vector3(Random.Range(-20f, 20f),
                    Random.Range(-10f, 10f), 0);
                    rota[vlr] = posicaoRand;
                    Debug.DrawLine(posicaoRand, posicaoRand + new Vector3(0, 3, 0),Color.white,10);
                    bolasBrilhantes[vlr].SetActive(true);
                    bolasBrilhantes[vlr].transform.DOScale(new Vector2(1, 1), 1);
                    bolasBrilhantes[vlr].transform.localPosition = Vector2.zero;
                    // With rotation cleared, subtracting the boss position turns the world point
                    // into a local offset for DOLocalMove. For example, a boss at (3, 1) and a
                    // point at (8, -4) give a local offset of (5, -5).
                    transform.rotation = Quaternion.identity;
                    bolasBrilhantes[vlr].transform.DOLocalMove(posicaoRand - transform.position, 1);
                    ma = bolasBrilhantes[vlr].transform.Find("shockwave").GetComponent<ParticleSystem>().main;
                    // Resets the size to 4 because adicionalHabilidade4 leaves the last ball of
                    // the previous run at 12.
                    ma.startSize = new ParticleSystem.MinMaxCurve(4);
                    bolasBrilhantes[vlr].transform.Find("shockwave").GetComponent<ParticleSystem>().Play();
                    yield return new WaitForSeconds(0.2f);
                }
                // Runs in parallel for 5 × 2 = 10 s, which ends before the balls are hidden at
                // least 10.5 s later.
                StartCoroutine(adicionalHabilidade4(rota.Length));
                yield return new WaitForSeconds(0.5f);
                for (int vlr = 0; vlr < aliens.Length; vlr++)
                {
                    if (aliens[vlr] != null)
                    {
                        // Every alien receives the same array reference, so all of them follow the
                        // same five points.
                        aliens[vlr].GetComponent<InimigoAlienPequeno>().rota = rota;
                        aliens[vlr].GetComponent<InimigoAlienPequeno>().steerAleatorioMin = 0.08f;
                        aliens[vlr].GetComponent<InimigoAlienPequeno>().steerAleatorioMax = 0.1f;
                        aliens[vlr].GetComponent<InimigoAlienPequeno>().iniciarRota();
                        // The stagger applies only per living alien, so a larger swarm lengthens
                        // this phase.
                        yield return new WaitForSeconds(0.01f);
                    }
                }
                yield return new WaitForSeconds(8.5f);
                for (int vlr = 0; vlr < aliens.Length; vlr++)
                {
                    if (aliens[vlr] != null)
                    {
                        aliens[vlr].GetComponent<InimigoAlienPequeno>().steerAleatorioMin = 0.03f;
                        aliens[vlr].GetComponent<InimigoAlienPequeno>().steerAleatorioMax = 0.1f;
                        // Ends the route on every tracked alien before the markers shrink away.
                        aliens[vlr].GetComponent<InimigoAlienPequeno>().cancelarRota();
                    }
                }
                spriteNucleo.DOColor(Color.white, 2);
                for (int vlr = 0; vlr < rota.Length; vlr++)
                {
                    bolasBrilhantes[vlr].transform.DOScale(new Vector2(0.01f, 0.01f), 1);
                    bolasBrilhantes[vlr].transform.Find("shockwave").GetComponent<ParticleSystem>().Stop();
                }
                yield return new WaitForSeconds(1.5f);
                for (int vlr = 0; vlr < rota.Length; vlr++)
                {
                    bolasBrilhantes[vlr].SetActive(false);
                }
                velocidade = 4;
                // Resumes the paused refill loop and boss movement; marcador goes back to its 1.5
                // height.
                gerarExtras = true;
                seguirAlvo = true;
                marcador.transform.localPosition = new Vector2(marcador.transform.localPosition.x, 1.5f);
                break;
        }
    }

    /// <summary>
    /// Highlights the route balls in order, one every 2 s: the current ball's shockwave grows to
    /// size 12 and the previous one drops back to 4. Expects qtd to be no more than the number of
    /// pooled balls.
    /// </summary>
    IEnumerator adicionalHabilidade4(int qtd)
    {
        for (int vlr = 0; vlr < qtd; vlr++)
        {
            var ma = bolasBrilhantes[vlr].transform.Find("shockwave").GetComponent<ParticleSystem>().main;
            if (vlr > 0)
            {
                var maAnterior = bolasBrilhantes[vlr - 1].transform.Find("shockwave").GetComponent<ParticleSystem>().main;
                maAnterior.startSize = new ParticleSystem.MinMaxCurve(4);
            }
            ma.startSize = new ParticleSystem.MinMaxCurve(12);
            yield return new WaitForSeconds(2);
        }
    }
    /// <summary>
    /// Every intervalo seconds, releases at most one alien from the swarm: the first live slot that
    /// neither already targets the ship nor has resistencia of 0.5 or more. The alien turns red and
    /// chases the ship at speed 6.
    /// </summary>
    IEnumerator rogueAlien(float intervalo)
    {
        while (true)
        {
            for (int vlr = 0; vlr < aliens.Length; vlr++)
            {
                if (aliens[vlr] != null)
                {
                    if (aliens[vlr].GetComponent<InimigoAlienPequeno>().alvo == GM.instance.Nave.transform || aliens[vlr].GetComponent<InimigoAlienPequeno>().resistencia >= 0.5f)
                        continue;
                    
                    aliens[vlr].GetComponent<InimigoAlienPequeno>().sprite.DOColor(Color.red, 1);
                    aliens[vlr].GetComponent<InimigoAlienPequeno>().alvo = GM.instance.Nave.transform;
                    aliens[vlr].GetComponent<InimigoAlienPequeno>().velocidade = 6;
                    // Clearing the slot hands the alien off for good; no ability or the destroy
                    // hook touches it again, and ability 1 can refill the slot.
                    aliens[vlr] = null;
                    break;
                }
            }
            yield return new WaitForSeconds(intervalo);
        }
    }

    /// <summary>
    /// Runs as the boss's extra destroy step and slows every alien still tracked in the table to
    /// speed 1; aliens already released by rogueAlien keep their speed.
    /// </summary>
    public override void OnDestroyAdicionalBoss()
    {
        for (int vlr = 0; vlr < aliens.Length; vlr++)
        {
            if (aliens[vlr] != null)
            {
                aliens[vlr].GetComponent<InimigoAlienPequeno>().velocidade = 1;
            }
        }
    }
}
