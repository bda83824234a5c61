using UnityEngine;

/// <summary>
/// An explosion: its particles play on their own, its sound plays on start unless tocarNoStart is
/// off, and it is gone after duracao.
/// </summary>
public class ExplosaoVFX : MonoBehaviour
{
    public AudioClip som;
    public float duracao = 2;
    public bool tocarNoStart = true;

    void Start()
    {
        if (tocarNoStart && som != null) SFX.instance.tocarSFXAltaPrioridade(som, Random.Range(0.8f, 1.2f), 0.5f);
        Destroy(gameObject, duracao);
    }
}
