/*
 * Runs a ship-selection screen. One end of frame after Start, it hides the HUD, turns off the
 * ship, starts this screen's music and shows entry 0. Calls to carregarProximaNave step a wrapping
 * index and restart a coroutine that flips the panel and animates that entry's emblem, weapons,
 * model and texts. escolherNave locks the choice and fades to black, then stores the index on the
 * ship, restores the HUD, music and pause state, and starts the load.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UISelecionarNave : MonoBehaviour
{
    public Text descricao;
    public Text Titulo;
    public GameObject menuEscolha;
    public Text nomeNave;
    public Image modelo;
    public Image[] armas;
    public Text resistencia, energia, habilidadeExtra, fabricanteTexto;
    public Image emblema;
    public AudioClip musica;

    public Sprite[] emblemas;
    /// <summary>
    /// Indexes tiposNave, emblemas, habilidadesExtra and historiaNave in parallel, so each of those
    /// needs at least as many entries as tiposNave.
    /// </summary>
    int naveAtual;

    Nave nave;

    void Start ()
    {
    nave = GM.instance.Nave;	
    StartCoroutine(lateStart());
    }

    IEnumerator lateStart()
    {
    yield return new WaitForEndOfFrame();	
    init();
    }

    void init()
    {
        transform.Find("direita").GetComponent<UnityEngine.UI.Button>().Select();
    VFX.instance.upgradeMenu.bloquearFecharAbrir = true;
    VFX.instance.lifeEnergia.SetActive(false);
    VFX.instance.dinheiroInfo.SetActive(false);
    nave.Desativar();
    SFX.instance.tocarMusica(musica,1,0,0,0);
    // A step of 0 shows the current entry without moving.
    carregarProximaNave(0);
    Titulo.text = Lingua.instance.lingua.menuUpgradeLingua.escolhaANave;
    fabricanteTexto.text = Lingua.instance.lingua.menuUpgradeLingua.fabricante;

    }

    IEnumerator R2_carregarProximaNave;
    public void carregarProximaNave(int mudar)
    {
    // Once a ship is confirmed, the choice is kept.
    if(naveJaEscolhida) return;
    naveAtual+=mudar;
    // With 3 types, stepping +1 from 2 gives 3, which wraps to 0, and stepping -1 from 0 gives -1,
    // which wraps to 2.
    if(naveAtual>nave.listaNaves.tiposNave.Length-1) naveAtual = 0;
    else if(naveAtual<0) naveAtual = nave.listaNaves.tiposNave.Length-1;

    // Stopping the previous run, together with the DOKill calls, keeps quick repeated presses from
    // leaving two runs writing to the same widgets.
    if(R2_carregarProximaNave!=null)
    {
        StopCoroutine(R2_carregarProximaNave);
    }
    R2_carregarProximaNave = R_carregarProximaNave();
    StartCoroutine(R2_carregarProximaNave); 
    }

    bool naveJaEscolhida;
    IEnumerator R_carregarProximaNave()
    {
    if(naveJaEscolhida==false)
    {
    menuEscolha.GetComponent<RectTransform>().DOKill();
    menuEscolha.GetComponent<RectTransform>().DORotate(new Vector3(0,90,0),0.2f).SetEase(Ease.Linear);
    emblema.transform.DOScaleX(0.01f,0.1f).SetEase(Ease.Linear);
    emblema.transform.DOScaleY(0.01f,0.2f).SetEase(Ease.Linear);
    // The swap happens while the panel is turned 90 degrees edge-on, before it rotates back.
    yield return new WaitForSeconds(0.2f);
    emblema.transform.DOScaleX(1,0.4f).SetEase(Ease.Linear).SetDelay(0.5f);
    emblema.transform.DOScaleY(1,0.2f).SetEase(Ease.Linear).SetDelay(0.5f);
    emblema.sprite = emblemas[naveAtual];
    menuEscolha.GetComponent<RectTransform>().DORotate(new Vector3(0,0,0),0.2f).SetEase(Ease.Linear);

    // Slot i reads child armasTipoIndice[i] of "Armas", skipping child 3. tipoNaveArmas[i] then
    // picks the sprite inside that group.
    int[] armasTipoIndice = new int[]{0,1,2,4};
    for (int i = 0; i < 4; i++)
    {
    armas[i].sprite = VFX.instance.upgradeMenu.transform.Find("Armas").GetChild(armasTipoIndice[i]).GetChild(nave.listaNaves.tiposNave[naveAtual].tipoNaveArmas[i]).GetComponent<Image>().sprite;
    armas[i].GetComponent<RectTransform>().localScale = new Vector2(0,1);
    // Staggered by 0.3 s, so slot 3 starts growing at 0.9 s.
    armas[i].GetComponent<RectTransform>().DOScaleX(1, 0.5f).SetDelay(i*0.3f);
    }

    modelo.sprite = nave.tipoNaveModelos[nave.listaNaves.tiposNave[naveAtual].tipoNaveModelo].GetComponent<SpriteRenderer>().sprite;

    nomeNave.text = string.Empty;
    nomeNave.DOKill();
    nomeNave.DOText(nave.listaNaves.tiposNave[naveAtual].nomeNave, 1);

    habilidadeExtra.text = string.Empty;
    habilidadeExtra.DOKill();
    habilidadeExtra.DOText(Lingua.instance.lingua.menuUpgradeLingua.habilidadesExtra[naveAtual], 2).SetDelay(1);

    // The fixed arguments don't involve naveAtual, so these values are the same for every entry.
    resistencia.text =LevelUp.instance.upgradeVlrAtual(3,0,0).ToString();
    energia.text =LevelUp.instance.upgradeVlrAtual(3,1,0).ToString();

    descricao.text = string.Empty;
    descricao.DOKill();
    descricao.DOText(Lingua.instance.lingua.menuUpgradeLingua.historiaNave[naveAtual], 5, false);

    modelo.GetComponent<RectTransform>().anchoredPosition = new Vector2(-58.2f,-70);
    modelo.GetComponent<RectTransform>().DOKill();
    modelo.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-58.2f,21.8f), 1).SetDelay(0.5f);
    modelo.DOKill();
    modelo.color = new Color(1,1,1,0);
    modelo.DOFade(1, 1).SetDelay(0.5f);
    }
    }

    public void escolherNave()
    {
    // This flag also makes carregarProximaNave return early, freezing the display.
    if(naveJaEscolhida==true) return;
    naveJaEscolhida=true;
    StartCoroutine(R_escolherNave());
    }
    IEnumerator R_escolherNave()
    {
        VFX.instance.mudarCorTela(Color.black,true,2,true);
        yield return new WaitForSeconds(2);
        GM.instance.Nave.naveModelo = naveAtual;
        // No yield follows, so the remaining lines still run in this step after the object is
        // deactivated.
        gameObject.SetActive(false);
        VFX.instance.mudarCorTela(new Color(0,0,0,0),true,2,true);
        VFX.instance.lifeEnergia.SetActive(true);
    VFX.instance.dinheiroInfo.SetActive(true);
    SFX.instance.tocarMusica(null,1,3,0,0);
    VFX.instance.pausado = false;
    GM.instance.initTipoLoad1();
    }



}
