using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A question with up to three answers. The first option answers 1 (yes), the second 0 (no) and the
/// third 2; an empty option has no button. Prompt waits, unscaled, until a button calls responder.
/// </summary>
public class UIPrompt : MonoBehaviour
{
    public Text texto;
    public Button[] botoes;
    [HideInInspector]
    public UIMenuManager UIMenuManager;
    [HideInInspector]
    public int promptResposta = -1;

    bool respondido;

    public IEnumerator Prompt(string pergunta, string opcao1, string opcao2 = "", string opcao3 = "")
    {
        gameObject.SetActive(true);
        if (UIMenuManager != null) UIMenuManager.bloqueado = true;
        texto.text = pergunta;
        string[] opcoes = new string[] { opcao1, opcao2, opcao3 };
        for (int i = 0; i < botoes.Length; i++)
        {
            botoes[i].gameObject.SetActive(!string.IsNullOrEmpty(opcoes[i]));
            botoes[i].transform.GetChild(0).GetComponent<Text>().text = opcoes[i];
        }
        botoes[0].Select();

        respondido = false;
        promptResposta = -1;
        yield return new WaitUntil(() => respondido);

        if (UIMenuManager != null) UIMenuManager.bloqueado = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Called by the prompt's buttons: 1 by the first, 0 by the second, 2 by the third.
    /// </summary>
    public void responder(int resposta)
    {
        promptResposta = resposta;
        respondido = true;
    }
}
