/*
 * Creates a Tiro projectile whose colour is chosen by comportamento. It holds still for 1.3
 * seconds and then flies at speed 10. During each physics step it turns toward a fixed position,
 * an assigned transform, or the nearest InimigoViper, which it searches for once per second. On
 * death it stops its particles, plays a sound and destroys itself after a delay so its effects can
 * finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ViperPowerup : Tiro
{
    public int tipo;
    public int comportamento = 0;

    public ParticleSystem particle1;
    public ParticleSystem particle2;
    public ParticleSystem particle3;
    public ParticleSystem particle4;
    public ParticleSystem spawn;
    public ObstaculoEnergyShieldInimigo shield;
    public ObstaculoSlowField slowField;
    public InimigoViperDrone drone;
    public InimigoViperSpawnerMinion minion;

    public AudioClip SFXPowerUp;

    [HideInInspector]
    public Transform alvo;
    [HideInInspector]
    public Vector2 alvoPosicao;
    public bool usarAlvoPosicao;

    void Start()
    {
        initTiro();

        StartCoroutine(iniciarComportamento());
    }

    IEnumerator iniciarComportamento()
    {

        // Values 0 to 3 map to the four listed colours, and any other value gives white.
        switch (comportamento)
        {
            case 0: mudarCor(Color.green); break;
            case 1: mudarCor(new Color(0f, 0.7f, 1f)); break;
            case 2: mudarCor(new Color(0.5f, 0.1f, 0f)); break;
            case 3: mudarCor(new Color(0.95f, 1f, 0f)); break;

            default: mudarCor(Color.white); break;
        }

        // FixedUpdate copies velocidade into the Rigidbody, so a value of zero keeps the
        // projectile in place while it spawns.
        velocidade = 0;

        yield return new WaitForSeconds(1.3f);

        velocidade = 10;
        particle1.Play();
        particle2.Play();
        particle3.Play();
        particle4.Play();

        // The search starts only if nothing was assigned before the 1.3 s wait ended and no fixed
        // position is in use.
        if (alvo == null && !usarAlvoPosicao)
        {
            StartCoroutine(getInimigoMaisProximo());
        }
    }

    /// <summary>
    /// This loop never ends and reassigns alvo every second, so the target follows whichever enemy
    /// is currently closest.
    /// </summary>
    IEnumerator getInimigoMaisProximo()
    {
  
        while (true)
        {
            // Set our closest distance to something far away to begin with.
            Transform bestTarget = this.transform;
            // Squared distances rank targets in the same order as real distances, without a square
            // root.
            float closestDistanceSqr = Mathf.Infinity;

            // Store the current position of our object to speed things up.
            Vector3 currentPosition = this.transform.position;

            // Go through all enemies to find the closest one.
            for (int i = 0; i < GM.instance.ListaInimigos.Count; i++)
            {
                // Only entries on layer 14 that also carry an InimigoViper component are counted
                // as candidates.
                if (GM.instance.ListaInimigos[i].gameObject.layer != 14) continue;
                if (!GM.instance.ListaInimigos[i].GetComponent<InimigoViper>()) continue;

                // Get our distance from the enemy and store it so we don't have to calculate things again.
                Vector3 directionToTarget = GM.instance.ListaInimigos[i].transform.position - currentPosition;
                float dSqrToTarget = directionToTarget.sqrMagnitude;

                // If the newly calculated distance is closer than the stored one, store that one instead.
                if (dSqrToTarget < closestDistanceSqr)
                {
                    closestDistanceSqr = dSqrToTarget;
                    bestTarget = GM.instance.ListaInimigos[i].transform;
                }
            }

            // If no enemy qualifies, bestTarget is still this object's own transform, and alvo
            // becomes that transform.
            alvo = bestTarget;

            yield return new WaitForSeconds(1);
        }
    }

    void FixedUpdate()
    {
        if (ativado)
        {
            // A fixed position takes precedence over a tracked transform.
            if (usarAlvoPosicao) olharPara(alvoPosicao);
            else if (alvo != null) olharPara(alvo.position);

            // Velocity follows transform.up, so the turn made by olharPara sets the direction of
            // travel.
            GetComponent<Rigidbody2D>().velocity = transform.up * velocidade;
        }
    }

    public override void posMorte()
    {
        Desativar();

        particle1.Stop();
        particle2.Stop();
        particle3.Stop();
        particle4.Stop();

        SFX.instance.tocarSFXAltaPrioridade(SFXPowerUp, 0.35f, 0.1f);

        // The 2 s delay lets the stopped particles and the trail fade out before the object is
        // removed.
        Destroy(gameObject, 2);
    }

    /// <summary>
    /// Gives the same start colour to all four particle systems, the spawn burst and both ends of
    /// the trail.
    /// </summary>
    public void mudarCor(Color novaCor)
    {
        var main1 = particle1.main;
        main1.startColor = novaCor;

        var main2 = particle2.main;
        main2.startColor = novaCor;

        GetComponent<TrailRenderer>().startColor = novaCor;
        GetComponent<TrailRenderer>().endColor = novaCor;

        var mainSpawn = spawn.main;
        mainSpawn.startColor = novaCor;

        Gradient grad = new Gradient();
        // The colour stays constant while alpha rises from 0 to 1 over the first quarter of each
        // particle's lifetime and then holds at 1, so spawn particles fade in.
        grad.SetKeys(new GradientColorKey[] { new GradientColorKey(novaCor, 0.0f), new GradientColorKey(novaCor, 1.0f) }, new GradientAlphaKey[] { new GradientAlphaKey(0.0f, 0.0f), new GradientAlphaKey(1.0f, 0.25f), new GradientAlphaKey(1.0f, 1.0f) });

        var colorSpawn = spawn.colorOverLifetime;
        colorSpawn.color = grad;

        var main3 = particle3.main;
        main3.startColor = novaCor;

        var main4 = particle4.main;
        main4.startColor = novaCor;
    }
}
