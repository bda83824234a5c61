using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The screen effects and the HUD the scripts reach through instance: the screen colour (fades),
/// the title card, the warning, pop-up texts, caution marks, the money info, and the menus.
/// </summary>
public class VFX : MonoBehaviour
{
    public static VFX instance = null;

    public Image tela;
    public GameObject titulo;
    public Text tituloTexto;
    public Text subTituloTexto;
    public GameObject warning;
    public Text warningTexto;
    public Text warningLegenda;
    public AudioClip SFXWarning;
    public Text popUpPrefab;
    public GameObject cautionMarkPrefab;
    public AudioClip SFXCaution;

    public GameObject dinheiroInfo;
    public Text dinheiroInfoTexto;
    public Text dinheiroProximoLevelInfo;
    public GameObject lifeEnergia;
    public EndLevelScore endLevelScore;
    public MenuOpcoes menuOpcoes;
    public UIPrompt prompt;
    public UIUpgradeMenu upgradeMenu;
    public UISelecionarNave UISelecionarNave;

    [HideInInspector]
    public bool pausado = true;
    [HideInInspector]
    public bool mostrarPopUp = true;
    [HideInInspector]
    public bool mostrarPopUpExato;

    IEnumerator R_titulo, R_warning;

    void Awake()
    {
        if (instance == null) instance = this;
        else if (instance != this) Destroy(gameObject);
    }

    /// <summary>
    /// Gets the HUD and the menus ready once the other managers are up.
    /// </summary>
    public void init()
    {
        titulo.SetActive(false);
        warning.SetActive(false);
        upgradeMenu.init();
        upgradeMenu.AplicarLingua();
        upgradeMenu.gameObject.SetActive(false);
        atualizarDinheiroInfo();
    }

    /// <summary>
    /// Paints the screen with cor, fading over tempo when fade is set; independente ignores
    /// Time.timeScale.
    /// </summary>
    public void mudarCorTela(Color cor, bool fade, float tempo, bool independente = false)
    {
        tela.DOKill();
        if (fade) tela.DOColor(cor, tempo).SetUpdate(independente);
        else tela.color = cor;
    }

    public void mostrarTitulo(float tempo, string textoTitulo, string textoSubTitulo)
    {
        if (R_titulo != null) StopCoroutine(R_titulo);
        R_titulo = R_mostrarTitulo(tempo, textoTitulo, textoSubTitulo);
        StartCoroutine(R_titulo);
    }

    IEnumerator R_mostrarTitulo(float tempo, string textoTitulo, string textoSubTitulo)
    {
        titulo.SetActive(true);
        tituloTexto.text = string.Empty;
        subTituloTexto.text = string.Empty;
        tituloTexto.DOText(textoTitulo, 1);
        subTituloTexto.DOText(textoSubTitulo, 1).SetDelay(0.5f);
        yield return new WaitForSeconds(tempo);
        titulo.SetActive(false);
    }

    public void MostrarWarning(float tempo, string legenda = "")
    {
        if (R_warning != null) StopCoroutine(R_warning);
        R_warning = R_mostrarWarning(tempo, legenda);
        StartCoroutine(R_warning);
    }

    IEnumerator R_mostrarWarning(float tempo, string legenda)
    {
        warning.SetActive(true);
        warningTexto.text = Lingua.instance.lingua.comumLingua.perigo;
        warningLegenda.text = legenda;
        SFX.instance.tocarSFXAltaPrioridade(SFXWarning);
        yield return new WaitForSeconds(tempo);
        warning.SetActive(false);
    }

    /// <summary>
    /// A value popping up where something happened; tipo picks its colour (3 is money).
    /// </summary>
    public void DMGPopUp(float qtd, Vector3 posicao, int tipo = 0)
    {
        if (!mostrarPopUp) return;
        Color cor = tipo == 3 ? Color.yellow : tipo == 2 ? Color.cyan : tipo == 1 ? Color.green : Color.red;
        criarPopUp((qtd > 0 ? "+" : "") + (mostrarPopUpExato ? qtd.ToString("0.##") : Mathf.RoundToInt(qtd).ToString()), posicao, cor);
    }

    public void TextPopUp(string texto, Vector3 posicao)
    {
        criarPopUp(texto, posicao, Color.white);
    }

    void criarPopUp(string texto, Vector3 posicao, Color cor)
    {
        Text popUp = Instantiate(popUpPrefab, posicao, Quaternion.identity);
        popUp.text = texto;
        popUp.color = cor;
        popUp.transform.DOMoveY(posicao.y + 2, 1);
        popUp.DOFade(0, 1).SetDelay(0.5f);
        Destroy(popUp.gameObject, 1.5f);
    }

    /// <summary>
    /// A blinking mark where something is about to come in; mudo skips its sound, for marks shown
    /// together.
    /// </summary>
    public void CautionMark(Vector2 posicao, bool mudo = false)
    {
        GameObject marca = Instantiate(cautionMarkPrefab, posicao, Quaternion.identity);
        marca.transform.DOScale(0, 0.25f).SetLoops(8, LoopType.Yoyo);
        Destroy(marca, 2);
        if (!mudo) SFX.instance.tocarSFXAltaPrioridade(SFXCaution);
    }

    public void atualizarDinheiroInfo()
    {
        dinheiroInfoTexto.text = "$" + GM.instance.dinheiro;
        if (menuOpcoes.dinheiroInfoFade)
        {
            CanvasGroup grupo = dinheiroInfo.GetComponent<CanvasGroup>();
            grupo.DOKill();
            grupo.alpha = 1;
            grupo.DOFade(0, 1).SetDelay(3);
        }
    }

    /// <summary>
    /// Classic mode: money earned so far against what the next level costs.
    /// </summary>
    public void atualizarDinheiroProximoLevelInfo()
    {
        dinheiroProximoLevelInfo.text = GM.instance.dinheiroTotal + " / " + GM.instance.arcadeClassicoCustoProximoLevel;
    }
}
