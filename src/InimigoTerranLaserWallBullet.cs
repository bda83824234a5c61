/*
 * Laser beam that damages the player ship every 0.5s while the ship stays inside it, and shrinks
 * away when told to die.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class InimigoTerranLaserWallBullet : TiroInimigo
{
    public GameObject particlesDisparador1;
    public GameObject particlesDisparador2;
    public GameObject particlesBurn;

    private bool naveDentroDoRaio;
    IEnumerator R_dano;
	// Use this for initialization
	void Start () {
        initTiroInimigo();
	}

    public override void Morrer(Collider2D col = null, bool force = false)
    {
        morto = true;
        particlesDisparador1.GetComponent<ParticleSystem>().Stop();
        particlesDisparador2.GetComponent<ParticleSystem>().Stop();
        particlesBurn.GetComponent<ParticleSystem>().Stop();
        GetComponent<AudioSource>().Stop();
        // Disabling the collider stops further trigger events, so no new damage loop can start
        // during the fade.
        GetComponent<Collider2D>().enabled = false;

        transform.DOScaleY(0f, 2f);
        // The destroy delay matches the 2s Y-scale tween, so the object is removed as the beam
        // reaches zero height.
        Destroy(this.gameObject, 2f);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer == 12)
        {
            naveDentroDoRaio = true;
            // Stopping the previous coroutine keeps at most one damage loop running; re-entering
            // restarts the cycle with an immediate hit.
            if (R_dano != null) StopCoroutine(R_dano);
            R_dano = R_dmgOverTime();
            StartCoroutine(R_dano);
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.layer == 12)
        {
            naveDentroDoRaio = false;
        }
    }

    IEnumerator R_dmgOverTime()
    {
        while (true)
        {
            // Damage always goes to the ship held by GM, whichever layer-12 collider entered.
            GM.instance.Nave.GetComponent<Nave>().receberDano(dano, 0, null, 20f);
            yield return new WaitForSeconds(0.5f);
            // The flag is checked after each wait, so leaving the beam ends the loop without
            // another hit.
            if (!naveDentroDoRaio)
                break;
        }
    }
}
