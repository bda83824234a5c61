/*
 * The Viper enemy, which grows stronger by touching ViperPowerup objects. OnTriggerEnter2D applies
 * and consumes a pickup, and powerUp branches on its comportamento. Case 0 adds resistance and
 * size, case 1 attaches an energy shield, case 2 spawns two drones and case 3 spawns minions. On
 * death it drops a random pickup, and on destroy it kills its drones. Subclasses add to these
 * through preMorteAdicionalViper and OnDestroyAdicionalViper instead of overriding. Subclasses
 * must call initViper, because it caches the starting scale that defence growth builds on.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;

public class InimigoViper : Inimigo
{
    public ViperPowerup viperPowerup;
    /// <summary>
    /// The target scale, kept apart from transform.localScale. A second pickup during the 1 s tween
    /// therefore grows from the previous target instead of the partial, mid-tween scale.
    /// </summary>
    Vector3 tamanho;
    public bool soltarPowerUpAoMorrer = true;
    public List<InimigoViperDrone> drones = new List<InimigoViperDrone>();

    //Essa classe é o Viper inteiro, tanto a parte com os powerups/shields quanto aonde o jogador atira. Nenhuma outra classe deve ter a classe Inimigo base
    //para esse inimigo específico, apenas os filhos de InimigoViper.

    public void initViper()
    {
        initInimigo();
        tamanho = transform.localScale;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Only objects on layer 27 that carry a ViperPowerup count. Each one is applied and then
        // killed, so it is consumed once.
        if (col.gameObject.layer == 27 && col.GetComponent<ViperPowerup>())
        {
            powerUp(col.GetComponent<ViperPowerup>());
            col.GetComponent<ViperPowerup>().Morrer();
        }
    }



    public void powerUp(ViperPowerup col)
    {
        switch (col.comportamento)
        {
            case 0: //Defesa
                // The values are set, not added. The first defence pickup gives 25 (40 on
                // difficulty 2), and every later one gives 50 (70), so a third pickup changes
                // nothing but size.
                if (resistenciaPorcentagem > 0)
                {
                    if (GM.instance.dificuldade == 2)
                    {
                        resistenciaPorcentagem = 70f;
                    }
                    else
                    {
                        resistenciaPorcentagem = 50f;
                    }

                }
                else
                {
                    if (GM.instance.dificuldade == 2)
                    {
                        resistenciaPorcentagem = 40f;
                    }
                    else
                    {
                        resistenciaPorcentagem = 25f;
                    }
                }

                if (GM.instance.dificuldade == 2)
                {
                    piercingResist = 9999;
                }

                // Each pickup multiplies the target by 1.25; for example, 1 → 1.25 → 1.5625.
                tamanho = new Vector3(tamanho.x * 1.25f, tamanho.y * 1.25f, tamanho.z * 1.25f);
                transform.DOScale(new Vector3(tamanho.x, tamanho.y, tamanho.z), 1).SetEase(Ease.OutBack);
                break;
            case 1: //Shield
                ObstaculoEnergyShieldInimigo escudo = Instantiate(col.shield, transform.position, Quaternion.identity);
                escudo.criarVinculo(this, 1);
                // The shield gets 100 health on difficulty 2, otherwise 50.
                escudo.vidaMaxima = GM.instance.dificuldade == 2 ? 100 : 50;
                escudo.vida = GM.instance.dificuldade == 2 ? 100 : 50;
                break;
            case 2: //Drones
                InimigoViperDrone drone = Instantiate(col.drone, transform.position, Quaternion.identity);
                drone.alvo = transform;
                drone.ajusteEspaco = new Vector2(5, 0);
                // Integer Random.Range excludes its upper bound, so this always yields 1.
                drone.comportamento = Random.Range(1, 2);
                // The first drone moves 5 units right with two clockwise-positive turns, and the
                // second mirrors it to the left. Both are listed so OnDestroyAdicional can kill
                // them.
                drone.transform.DOLocalMove((Vector2)drone.transform.position + drone.ajusteEspaco, 1);
                drone.transform.DOLocalRotate(new Vector3(0, 0, 720f), 1, RotateMode.FastBeyond360).SetEase(Ease.OutBack);
                drones.Add(drone);

                drone = Instantiate(col.drone, transform.position, Quaternion.identity);
                drone.alvo = transform;
                drone.ajusteEspaco = new Vector2(-5, 0);
                drone.comportamento = Random.Range(1, 2);
                drone.transform.DOLocalMove((Vector2)drone.transform.position + drone.ajusteEspaco, 1);
                drone.transform.DOLocalRotate(new Vector3(0, 0, -720f), 1, RotateMode.FastBeyond360).SetEase(Ease.OutBack);
                drones.Add(drone);
                break;
            case 3: //Minions
                int vlr = 0;
                // The limit is re-read on every pass: 15 minions on difficulty 2, otherwise 6.
                while(vlr < (GM.instance.dificuldade == 2 ? 15 : 6))
                {
                    Instantiate(col.minion, transform.position, Quaternion.identity);
                    vlr++;
                }
                
                break;
        }
    }

    public override void preMorte()
    {
        if (soltarPowerUpAoMorrer)
        {
            ViperPowerup powerup = Instantiate(viperPowerup, transform.position, Quaternion.identity);
            // Integer range 0–3 covers the four powerUp cases.
            powerup.comportamento = Random.Range(0, 4);
        }
        preMorteAdicionalViper();
    }

    public virtual void preMorteAdicionalViper()
    { 
    }

    public override void OnDestroyAdicional()
    {
        for (int i = 0; i < drones.Count; i++)
        {
            // Skips drones that were already destroyed, which Unity reports as null.
            if (drones[i] != null)
            {
                drones[i].Morrer(true);
            }
        }

        OnDestroyAdicionalViper();
    }

    public virtual void OnDestroyAdicionalViper()
    {
    }
}
