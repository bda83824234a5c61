/*
 * An enemy that grows in from nothing, spins, and fires bullets from each entry in Marcadores.
 * Start runs the base initInimigo, queues a one-frame-late health boost for difficulty 2, and
 * starts a scale tween that plays its spawn particles and begins firing only once it actually
 * starts. R_atirar never returns. It picks a firing pattern from comportamento: 0 fires plain
 * single volleys, and 1 swaps the sprite and fires angled pairs that get an extra bullet
 * behaviour.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class InimigoTerranSpinner : Inimigo
{
    public int comportamento;
    public GameObject superEmitter;
    public GameObject spawnWave;
    public Sprite spriteComportamento1;
    public GameObject[] Marcadores;

    private void Start()
    {
        initInimigo();
        // The boost runs after the end of the first frame rather than inside Start, so it scales
        // whatever vida holds by then; for example, 100 becomes 150.
        StartCoroutine(R_init());
        // From() animates from zero up to the current scale. OnPlay fires after the 3.5 s delay,
        // so shooting starts 3.5 s after Start while the enemy is still growing.
        transform.DOScale(new Vector3(0, 0, 0), 4).From().SetDelay(3.5f).SetEase(Ease.Linear).OnPlay(() =>
        {
            spawnWave.GetComponent<ParticleSystem>().Play();
            StartCoroutine(R_atirar());
        });
    }

    IEnumerator R_init()
    {
        yield return new WaitForEndOfFrame();
        if (dificuldade == 2)
        {
            vida *= 1.5f;
        }
    }


    IEnumerator R_atirar()
    {
        TiroInimigoGenerico tiro;
        if (comportamento == 0)
        {
            // The torque spins the rigidbody. Each bullet takes its marker's current z rotation,
            // so successive volleys follow whatever rotation the markers pick up.
            GetComponent<Rigidbody2D>().AddTorque(60);
            int loops = 1;

            if (dificuldade == 2)
            {
                loops = 4;
            }
            while (true)
            {
                yield return new WaitForSeconds(1);
                // On difficulty 2, each 1 s wait is followed by four volleys, two physics steps
                // apart; otherwise a single volley.
                for (int vlr2 = 0; vlr2 < loops; vlr2++)
                {
                    yield return new WaitForFixedUpdate();
                    yield return new WaitForFixedUpdate();
                    for (int i = 0; i < Marcadores.Length; i++)
                    {
                        tiro = superEmitter.GetComponent<SuperEmitter>().dispararTiroInimigo(1, Marcadores[i].transform.eulerAngles.z, 8, Marcadores[i].transform.position);
                    }
                    
                }
            }
        }

        if (comportamento == 1)
        {
            GetComponent<SpriteRenderer>().sprite = spriteComportamento1;
            GetComponent<Rigidbody2D>().AddTorque(60);
            float velocidadeDisparo = 8;
            float loops = 6;

            if (dificuldade == 2)
            {
                velocidadeDisparo = 14;
                loops = 12;
            }

            while(true)
            {
                // Each burst waits ten physics steps. There are 6 bursts, or 12 on difficulty 2,
                // before the 1.5 s pause.
                for (int vlr2 = 0; vlr2 < loops; vlr2++)
                {
                    for (int i2 = 0; i2 < 10; i2++) //Apenas diminui a velocidade de disparo
                    {
                        yield return new WaitForFixedUpdate();
                    }
                    for (int i = 0; i < Marcadores.Length; i++)
                    {
                        // Each marker fires two bullets, 10° either side of its facing, at speed
                        // 8, or 14 on difficulty 2.
                        tiro = superEmitter.GetComponent<SuperEmitter>().dispararTiroInimigo(1, Marcadores[i].transform.eulerAngles.z - 10, velocidadeDisparo, Marcadores[i].transform.position);
                        tiro.executarComportamento(2);
                        tiro = superEmitter.GetComponent<SuperEmitter>().dispararTiroInimigo(1, Marcadores[i].transform.eulerAngles.z + 10, velocidadeDisparo, Marcadores[i].transform.position);
                        tiro.executarComportamento(2);
                    }
                }
                yield return new WaitForSeconds(1.5f);
            }
        }
        
        



    }

}
