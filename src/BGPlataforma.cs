using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// The launch platform at the start of stage 1: the ship rises from it, then it sinks out of view.
/// </summary>
public class BGPlataforma : MonoBehaviour
{
    public AudioClip SFXLancamento;

    public IEnumerator R_animar()
    {
        SFX.instance.tocarSFXAltaPrioridade(SFXLancamento, 1, 0.5f);
        yield return new WaitForSeconds(1);
        transform.DOMoveY(-30, 4).SetEase(Ease.InSine);
        yield return new WaitForSeconds(4);
        Destroy(gameObject);
    }
}
