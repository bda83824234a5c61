using System.Collections;
using UnityEngine;

/// <summary>
/// A clock: its hand sweeps once around, a tick at a time, firing a shot along the hand at each
/// tick; comportamento 0 turns it clockwise, 1 anticlockwise. It is gone after the last tick.
/// </summary>
public class TiroInimigoClock : TiroInimigo
{
    [HideInInspector]
    public int comportamento;
    public int tiques = 60;
    public float intervaloTique = 0.1f;
    public float velocidadeTiro = 8;

    void Start()
    {
        initTiroInimigo();
        StartCoroutine(R_tiquetaquear());
    }

    IEnumerator R_tiquetaquear()
    {
        float passo = (comportamento == 0 ? -360f : 360f) / tiques;
        for (int i = 0; i < tiques; i++)
        {
            yield return new WaitForSeconds(intervaloTique);
            transform.Rotate(0, 0, passo);
            HyperEmitter.instance.dispararTiroInimigo(0, transform.eulerAngles.z, velocidadeTiro, transform.position, gameObject);
        }
        Morrer();
    }
}
