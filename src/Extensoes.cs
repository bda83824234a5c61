using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Shortcuts the scripts call on engine types.
/// </summary>
public static class Extensoes
{
    /// <summary>
    /// Keeps the object turning by graus degrees each physics step, through ComportamentoGirar.
    /// </summary>
    public static void girar(this Transform t, float graus)
    {
        ComportamentoGirar giro = t.GetComponent<ComportamentoGirar>();
        if (giro == null) giro = t.gameObject.AddComponent<ComportamentoGirar>();
        giro.qtd = graus;
    }

    public static void girarParar(this Transform t)
    {
        ComportamentoGirar giro = t.GetComponent<ComportamentoGirar>();
        if (giro != null) giro.selfDestructScript();
    }

    /// <summary>
    /// The object grows from nothing to its size over tempo seconds.
    /// </summary>
    public static void surgirComScale(this Transform t, float tempo)
    {
        Vector3 escala = t.localScale;
        t.localScale = Vector3.zero;
        t.DOScale(escala, tempo);
    }

    public static void Shuffle<T>(this List<T> lista)
    {
        for (int i = lista.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            T temp = lista[i];
            lista[i] = lista[j];
            lista[j] = temp;
        }
    }

    /// <summary>
    /// Falls: the vertical speed changes by aceleracao per second for tempo seconds.
    /// </summary>
    public static IEnumerator cair(this Rigidbody2D rb, float aceleracao, float tempo)
    {
        rb.isKinematic = false;
        for (float t = 0; t < tempo; t += Time.fixedDeltaTime)
        {
            if (rb == null) yield break;
            rb.velocity += new Vector2(0, aceleracao * Time.fixedDeltaTime);
            yield return new WaitForFixedUpdate();
        }
    }
}
