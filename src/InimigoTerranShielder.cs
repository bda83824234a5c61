/*
 * Support enemy with two modes chosen by comportamento. In mode 0 it shields itself and every
 * other enemy on layer 14 while an energy bar counts down tempoShielded seconds, then drops only
 * its own shield. In mode 1 it applies a buff to the ship and attaches a green wave effect to it.
 * Both modes wander near the top of the screen, and OnDestroyAdicional removes the shields, buff
 * and wave this enemy created.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class InimigoTerranShielder : Inimigo
{
    public ObstaculoEnergyShieldInimigo shield;
    public List<ObstaculoEnergyShieldInimigo> shields = new List<ObstaculoEnergyShieldInimigo>();
    public _2dxFX_EnergyBar timer;
    public float tempoShielded = 20f;
    public ParticleSystem wave;
    public int comportamento; // 0 - shieldar os inimigos | 1 - diminuir o player
    private Buff slow;

    private GameObject waveNave;
	// Use this for initialization
	void Start () {
        initInimigo();
        StartCoroutine(lateStart());
	}
	
    IEnumerator lateStart()
    {
        yield return new WaitForEndOfFrame();
        if (comportamento == 0)
        {
            ObstaculoEnergyShieldInimigo tempShield = Instantiate(shield, transform.position, Quaternion.identity);
            tempShield.tipoShield = 1;
            tempShield.criarVinculo(this, 0f);
            shields.Add(tempShield);

            shieldTodosInimigos(1);
            StartCoroutine(movimentoLeftRight());
            // Waiting on animTimer makes its own shield last the timer's full run; shields given
            // to other enemies stay listed until this enemy is destroyed.
            yield return StartCoroutine(animTimer());
            shields.Remove(tempShield);

            tempShield.Morrer(true);
        }
        else if (comportamento == 1)
        {
            var mainTemp = wave.main;
            mainTemp.startColor = Color.green;

            slow = GM.instance.Nave.addBuff(0, gameObject, -6f);
            waveNave = Instantiate(wave.gameObject, GM.instance.Nave.transform);
            waveNave.transform.localPosition = new Vector3(0f, 0f, 0f);

            StartCoroutine(movimentoLeftRight());
        }
    }

    IEnumerator movimentoLeftRight()
    {
        yield return new WaitForEndOfFrame();
        while (true)
        {
            // x is a random float in -16..16 and y a whole number 6..10, since the int maximum is
            // excluded; the 5s wait equals the tween, so each move finishes before the next.
            transform.DOMove(new Vector2(Random.Range(-16f, 16f), Random.Range(6, 11)), 5);
            yield return new WaitForSeconds(5);
        }
    }

    void shieldTodosInimigos(int tipoShield)
    {
        for (int vlr = 0; vlr < GM.instance.ListaInimigos.Count; vlr++)
        {
            // Only layer-14 entries are shielded, and this enemy is skipped because it already has
            // its own shield.
            if (GM.instance.ListaInimigos[vlr].gameObject.layer == 14)
            {
                if (GM.instance.ListaInimigos[vlr] == this)
                    continue;

                shieldInimigo(GM.instance.ListaInimigos[vlr], tipoShield);
            }
        }
    }

    void shieldInimigo(Inimigo alvo, int tipoShield)
    {
        ObstaculoEnergyShieldInimigo tempShield = Instantiate(shield, alvo.transform.position, Quaternion.identity);
        tempShield.tipoShield = tipoShield;
        tempShield.criarVinculo(alvo, 0.5f);
        shields.Add(tempShield);
    }

    public override void OnDestroyAdicional()
    {
        // Drains the list from the front; an entry may be null if its shield was already
        // destroyed, so it is removed without calling Morrer.
        while (true)
        {
            if (shields.Count == 0)
                break;

            if (shields[0] != null)
            {
                shields[0].Morrer(true);
            }
            shields.Remove(shields[0]);
        }

        if (slow != null)
            GM.instance.Nave.removerBuff(slow);
        if(waveNave != null)
            Destroy(waveNave);
    }

    IEnumerator animTimer()
    {
        // Splits the duration into 100 steps: the default 20s gives 0.2s per 0.01 drop, taking the
        // bar from 1 to about 0.
        float tempo = tempoShielded / 100f;
        timer.BarProgress = 1f;
        yield return new WaitForEndOfFrame();
        int vlr = 0;
        while (vlr < 100)
        {
            timer.BarProgress -= 0.01f;
            yield return new WaitForSeconds(tempo);
            vlr++;
        }
    }
}
