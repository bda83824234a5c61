using System.Collections;
using UnityEngine;

/// <summary>
/// A flame bomb left on the field: first only its dark flame shows where it will burn, harmless,
/// then it bursts into flame and burns the ship that touches it for tempo seconds.
/// </summary>
public class TiroInimigoFlameBomb : TiroInimigo
{
    public ParticleSystem flame;
    public ParticleSystem darkFlame;
    public float tempo = 4;
    public float tempoAviso = 1;

    void Start()
    {
        initTiroInimigo();
        StartCoroutine(R_queimar());
    }

    IEnumerator R_queimar()
    {
        Collider2D colisor = GetComponent<Collider2D>();
        colisor.enabled = false;
        darkFlame.Play();
        yield return new WaitForSeconds(tempoAviso);
        flame.Play();
        colisor.enabled = true;
        yield return new WaitForSeconds(tempo);
        Morrer();
    }
}
