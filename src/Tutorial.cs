using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The first-run tutorial: the controls' hints one after the other; init ends after the last.
/// </summary>
public class Tutorial : MonoBehaviour
{
    public Text texto;
    public float tempoPorTexto = 2.5f;

    public IEnumerator init()
    {
        LinguaEstrutura.TutorialLingua t = Lingua.instance.lingua.tutorialLingua;
        string[] textos = new string[] { t.comandosTiroPrimario, t.comandosTiroSecundario, t.comandosHabilidade, t.comandosMirar, t.comandosDrone, t.comandosMenu, t.shop };
        for (int i = 0; i < textos.Length; i++)
        {
            texto.text = textos[i];
            yield return new WaitForSeconds(tempoPorTexto);
        }
        texto.text = string.Empty;
    }
}
