/*
 * Runs a large enemy that rises from below, releases four satellites, then loops a charge-and-fire
 * cycle until its health is gone. Start places it at y -21 and starts movimentar, which starts
 * chargeAtaque once the entry is over. chargeAtaque lights the luzes one by one, then waits on
 * atacar before charging again. Each coroutine is stored in a field so triggerVidaAcabou can stop
 * it before animMorte sinks the hull.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class InimigoTerranDestroyer : Inimigo
{
    public SpriteRenderer[] luzes;
    public AudioClip SFXwarning;
    public AudioClip SFXcharge;
    public Transform[] waypoints;
    public Transform[] spinners;
    public InimigoTerranSatelite satelite;
    public AudioClip shooting;

    /// <summary>
    /// Handles kept for StopCoroutine; the two attack handles stay null until their coroutines
    /// first start.
    /// </summary>
    IEnumerator R_movimentar;
    IEnumerator R_chargeAtaque;
    IEnumerator R_atacar;

    void Start()
    {
        initInimigo();
        transform.position = new Vector2(transform.position.x, -21);

        R_movimentar = movimentar();
        StartCoroutine(R_movimentar);
    }

    IEnumerator movimentar()
    {
        yield return new WaitForEndOfFrame();        
        // A warning mark appears at the hull's x and y -11, two seconds before the 6 s rise to y
        // 3.5. The satellites spawn 4 s into that rise, at the hull's position at that moment.
        VFX.instance.CautionMark(new Vector2(transform.position.x,-11));
        yield return new WaitForSeconds(2);
        transform.DOMoveY(3.5f, 6);       
        yield return new WaitForSeconds(4);

        Inimigo inimigoTemp = GM.instance.levelAtual.instanciarInimigo(satelite, transform.position);
        // Each of the four satellites gets comportamentoMovimento set to 1 through its
        // InimigoTerranSatelite component.
        inimigoTemp.GetComponent<InimigoTerranSatelite>().comportamentoMovimento = 1;
        inimigoTemp = GM.instance.levelAtual.instanciarInimigo(satelite, transform.position);
        inimigoTemp.GetComponent<InimigoTerranSatelite>().comportamentoMovimento = 1;
        inimigoTemp = GM.instance.levelAtual.instanciarInimigo(satelite, transform.position);
        inimigoTemp.GetComponent<InimigoTerranSatelite>().comportamentoMovimento = 1;
        inimigoTemp = GM.instance.levelAtual.instanciarInimigo(satelite, transform.position);
        inimigoTemp.GetComponent<InimigoTerranSatelite>().comportamentoMovimento = 1;

        yield return new WaitForSeconds(2);
        R_chargeAtaque = chargeAtaque();
        StartCoroutine(R_chargeAtaque);
    }

    IEnumerator chargeAtaque()
    {
        yield return new WaitForSeconds(1);
        while(true)
        {
            for (int i = 0; i < luzes.Length; i++)
            {
                // Dying mid-charge breaks out of the light loop, and the check after it ends the
                // cycle before another attack starts.
                if(vida <= 0)
                {
                    break;
                }
                luzes[i].gameObject.SetActive(true);
                luzes[i].DOFade(1, 0.5f);
                // The last light plays the charge sound six times, 0.1 s apart. Earlier lights
                // play it once with a rising second argument (1.3 for index 3) and spin up every
                // spinner with torque 10.
                if (i == luzes.Length - 1)
                {
                    for (int o = 0; o < 6; o++)
                    {
                        SFX.instance.tocarSFXAltaPrioridade(SFXcharge, 4, 1f);
                        yield return new WaitForSeconds(0.1f);
                    }
                }
                else
                {
                    SFX.instance.tocarSFXAltaPrioridade(SFXcharge, (float)i / 10 + 1, 0.3f);
                    for (int s = 0; s < spinners.Length; s++)
                    {
                        spinners[s].GetComponent<Rigidbody2D>().AddTorque(10);
                    }
                }
                // Hard halves the step between lights to 0.5 s.
                if(GM.instance.dificuldade == 2)
                {
                    yield return new WaitForSeconds(0.5f);
                }
                else
                {
                    yield return new WaitForSeconds(1);
                }
            }
            if (vida <= 0)
            {
                break;
            }
            R_atacar = atacar();
            // Yielding on the started coroutine makes the next charge wait until the whole attack
            // has finished.
            yield return StartCoroutine(R_atacar);
        }
    }

    IEnumerator atacar()
    {
        for (int i = luzes.Length - 1; i >= 0; i--)
        {
            // The delays are i * 0.4 s, so index 0 fades first even though the loop runs downward.
            // Each finished fade applies torque -10 to spinners 0 to 3, so at least four spinners
            // are needed.
            luzes[i].DOFade(0, 1).SetDelay(i * 0.4f).OnComplete(() =>
            {
                spinners[0].GetComponent<Rigidbody2D>().AddTorque(-10);
                spinners[1].GetComponent<Rigidbody2D>().AddTorque(-10);
                spinners[2].GetComponent<Rigidbody2D>().AddTorque(-10);
                spinners[3].GetComponent<Rigidbody2D>().AddTorque(-10);
            });
        }
        for (int i = 0; i < 100; i++)
        {
            for (int e = 0; e < spinners.Length; e++)
            {
                // Spinner index e fires a ring from waypoints[e], so waypoints needs at least as
                // many entries as spinners.
                TiroInimigoGenerico[] tiros = HyperEmitter.instance.dispararTiroInimigoEmCirculo(0, 0, 10, waypoints[e].position, 0.01f, 5, waypoints[e].gameObject);
                for (int i2 = 0; i2 < tiros.Length; i2++)
                {
                    tiros[i2].executarComportamento(4, 18, 0.5f,0);
                }
            }
            // Every tenth round waits 0.6 s on hard or 0.75 s otherwise, and the rest wait 0.1 s,
            // so 100 rounds take 15 s on hard and 16.5 s otherwise.
            if (i % 10 == 0)
            {
                yield return new WaitForSeconds((GM.instance.dificuldade == 2) ? 0.6f : 0.75f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
            }
            
        }
    }

    public override void triggerVidaAcabou()
    {
        // The intro and both attack coroutines are stopped so that no satellite or attack comes
        // while the death animation plays.
        StopCoroutine(R_movimentar);
        if (R_atacar != null)
        {
            StopCoroutine(R_atacar);
        }
        if (R_chargeAtaque != null)
        {
            StopCoroutine(R_chargeAtaque);
        }
        StartCoroutine(animMorte());
    }

    IEnumerator animMorte()
    {
        // Killing the hull's tweens stops any rise still running, so it does not fight the 8 s
        // sink to y -22.
        transform.DOKill();
        transform.DOMoveY(-22, 8).SetEase(Ease.InSine);
        dropComum();
        dropDinheiroQtd = 0;

        // Sixteen explosions 0.5 s apart last 8 s, matching the sink, before Morrer runs. They
        // scatter up to 3 units sideways and from 10 below to 2 above the center.
        for (int i = 0; i < 16; i++)
        {
            Instantiate(ExplosaoMorte, transform.position + new Vector3(Random.Range(-3f,3f), Random.Range(-10f,2f)), Quaternion.identity);
            yield return new WaitForSeconds(0.5f);
        }
        Morrer();
    }

}
