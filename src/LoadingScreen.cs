using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The scene "LoadingScreen": shows the loading text and opens the scene DATA was asked for.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
    public Text texto;

    void Start()
    {
        StartCoroutine(R_carregar());
    }

    IEnumerator R_carregar()
    {
        LinguaEstrutura lingua = new linguaEN();
        lingua.iniciarVariaveis();
        texto.text = lingua.comumLingua.carregando;
        yield return new WaitForSecondsRealtime(1);
        SceneManager.LoadScene(DATA.instance.scene);
    }
}
