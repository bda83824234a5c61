using UnityEngine;

/// <summary>
/// Serves the text table of GM.linguaEscolhida. The English table is the only one there is, so it
/// is the one served.
/// </summary>
public class Lingua : MonoBehaviour
{
    public static Lingua instance = null;

    [HideInInspector]
    public LinguaEstrutura lingua;

    void Awake()
    {
        if (instance == null) instance = this;
        else if (instance != this) Destroy(gameObject);

        lingua = new linguaEN();
        lingua.iniciarVariaveis();
    }
}
