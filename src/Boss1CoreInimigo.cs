using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// The core left by stage 1's boss: it grows in, turns, and fires spirals until it is destroyed.
/// </summary>
public class Boss1CoreInimigo : Inimigo
{
    public SuperEmitter superEmitter;

    void Start()
    {
        initInimigo();
        transform.surgirComScale(1);
        transform.girar(3);
        StartCoroutine(R_atirar());
    }

    IEnumerator R_atirar()
    {
        yield return new WaitForSeconds(1.5f);
        while (true)
        {
            for (int i = 0; i < 4; i++)
                superEmitter.dispararTiroInimigo(2, transform.eulerAngles.z + i * 90, 8, transform.position);
            yield return new WaitForSeconds(dificuldade == 2 ? 0.15f : 0.25f);
        }
    }
}
