using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The score shown at the end of a stage: enemies destroyed, money and the stage's clear bonus,
/// which is paid here. yieldFinalizado tells GM when it is done. After a challenge it opens the
/// challenge menu with the medal won instead.
/// </summary>
public class EndLevelScore : MonoBehaviour
{
    public Text titulo;
    public Text inimigosTexto;
    public Text dinheiroTexto;
    public Text bonusTexto;
    public float tempoNaTela = 4;
    [HideInInspector]
    public bool yieldFinalizado;

    public void init()
    {
        yieldFinalizado = false;
        StartCoroutine(R_mostrar());
    }

    IEnumerator R_mostrar()
    {
        GM gm = GM.instance;
        titulo.text = gm.gameMode == 1 ? Lingua.instance.lingua.challengesLingua.titulos[gm.challengeIndex] : Lingua.instance.lingua.levelLingua[gm.levelAtualNum].titulo;
        inimigosTexto.text = gm.inimigosDestruidos.ToString();
        dinheiroTexto.text = "$" + gm.dinheiroTotal;
        int bonus = gm.levelAtual != null ? gm.levelAtual.bonusClearFase : 0;
        bonusTexto.text = "$" + bonus;
        yield return new WaitForSeconds(1);
        if (bonus > 0) gm.ganharDinheiro(bonus);

        if (gm.gameMode == 1)
        {
            int medalhaAnterior = gm.challengeData.medalhasTipo[gm.challengeIndex];
            gm.challengeData.initMenu();
            yield return gm.challengeData.atualizarMedalha(gm.challengeIndex, medalhaAnterior, gm.challengeData.novoVlrMedalha);
            yield break;
        }

        yield return new WaitForSeconds(tempoNaTela);
        yieldFinalizado = true;
    }
}
