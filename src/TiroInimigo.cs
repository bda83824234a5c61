/*
 * An enemy shot joins GM's ListaTirosInimigos when it starts and leaves it on death or
 * destruction. Every quarter second a coroutine destroys the shot once it is outside the arena.
 * Hitting the ship deals dano and ends the shot; hitting a drone kills the drone and ends it too.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the enemy shots: damage to the ship, the list in GM, the arena limits and death.
/// </summary>
public class TiroInimigo : MonoBehaviour
{
    public float dano = 1;
    public int tipoDano;
    public int piercing = 1;
    public bool colidirComObstaculos = true;
    public bool colidirComNave = true;
    public bool colidirComDrones = true;
    public bool extenderLimitesDeArena;
    public AudioClip somImpacto;
    [HideInInspector]
    public bool morto;
    [HideInInspector]
    public GameObject origem;

    public void initTiroInimigo()
    {
        if (!GM.instance.ListaTirosInimigos.Contains(this)) GM.instance.ListaTirosInimigos.Add(this);
        StartCoroutine(R_limitesDeArena());
    }

    IEnumerator R_limitesDeArena()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.25f);
            float multiplicador = extenderLimitesDeArena ? 2 : 1;
            // The check uses absolute coordinates, so the bounds are symmetric about the origin;
            // extenderLimitesDeArena doubles both half-sizes.
            if (Mathf.Abs(transform.position.x) > Inimigo.limiteArena.x * multiplicador || Mathf.Abs(transform.position.y) > Inimigo.limiteArena.y * multiplicador)
            {
                Destroy(gameObject);
                yield break;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (morto) return;
        if (col.gameObject.layer == 12 && colidirComNave && col.GetComponent<Nave>() != null)
        {
            col.GetComponent<Nave>().receberDano(dano, tipoDano, gameObject);
            Morrer(col);
        }
        else if (colidirComDrones && col.GetComponent<Drone>() != null)
        {
            col.GetComponent<Drone>().Morrer();
            Morrer(col);
        }
    }

    /// <summary>
    /// force also ends a shot that is already dying.
    /// </summary>
    public virtual void Morrer(Collider2D col = null, bool force = false)
    {
        // morto stops a second death, such as from two triggers in one step. The impact sound
        // plays only when a collider was hit.
        if (morto && !force) return;
        morto = true;
        if (somImpacto != null && col != null) SFX.instance.tocarSFXAltaPrioridade(somImpacto, 1, 0.3f);
        GM.instance.ListaTirosInimigos.Remove(this);
        posMorte();
        Destroy(gameObject);
    }

    public virtual void posMorte()
    {
    }

    void OnDestroy()
    {
        // During quit GM may already be gone, so the removal is skipped.
        if (GM.instance == null || GM.instance.isQuitting) return;
        GM.instance.ListaTirosInimigos.Remove(this);
    }
}
