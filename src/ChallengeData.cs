/*
 * Builds and animates the challenge selection menu and keeps a medal record for each challenge.
 * initChallenges must run first: it stores the language tables and the play callback, then fills
 * medalhasTipo from the save file, padding with -1 for challenges the file lacks. initMenu then
 * builds one list button per challenge, unlocks as many as the medal count plus three, and starts
 * animarMenu. List buttons call challengeMostrarInfo and selecionarChallenge back through their
 * challengeData reference. atualizarMedalha waits for the menu animation to end, raises the stored
 * medal, saves through SAVEChallenge and plays the medal swap.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeData : MonoBehaviour
{
    public Sprite[] thumbs;
    public Sprite[] medalhas;
    public Challenge[] challenges;
    public GameObject menuChallenge;
    public GameObject challengeItemPrefab;
    public GameObject challengeLista;
    public GameObject janelaLista;
    public GameObject janelaImagem;
    public GameObject janelaInfo;
    public GameObject janelaMedalhas;
    public GameObject janelaObjetivo;
    public AudioClip SFXmove;
    public AudioClip SFXprize;
    public AudioClip SFXbeep;
    [HideInInspector]
    public SAVEChallenge save = new SAVEChallenge();
    [HideInInspector]
    public UIBotaoListaChallenges[] itens;
    public LinguaEstrutura lingua;
    [HideInInspector]
    public int[] medalhasTipo;

    public delegate void delegateJogar(int dificuldade);
    /// <summary>
    /// Invoked by selecionarChallengeAnim with 1 once a challenge is chosen.
    /// </summary>
    public delegateJogar Jogar;

    public UIPrompt promptPrefab;
    [HideInInspector]
    public UIPrompt prompt;

    public UIMenuManager UIMenuManager;

    /// <summary>
    /// Set at the end of animarMenu. atualizarMedalha waits on it, so medal changes play only after
    /// the list has slid in.
    /// </summary>
    private bool menuAnimado;
    [HideInInspector]
    public int novoVlrMedalha = -1;

    public void initChallenges(LinguaEstrutura linguaGM, delegateJogar JogarGM)
    {
        lingua = linguaGM;
        Jogar = JogarGM;

        // Sized to challenges before loading. loadGame replaces it with the saved array when the
        // file reads, so the length check below compares against the saved length.
        medalhasTipo = new int[challenges.Length];

        if (save.loadGame(this))
        {            
            // A save made when there were fewer challenges gets padded. For example, 3 saved
            // entries and 5 challenges keep the first 3 and give entries 3 and 4 the value -1.
            if (challenges.Length > medalhasTipo.Length)
            {
                int[] lastMedalhasTipo = medalhasTipo;

                medalhasTipo = new int[challenges.Length];

                for (int i = 0; i < challenges.Length; i++)
                {
                    if (i >= lastMedalhasTipo.Length)
                        medalhasTipo[i] = -1;
                    else
                        medalhasTipo[i] = lastMedalhasTipo[i];
                }
            }
        }
        else
        {
            // With no save or a failed read, every challenge starts without a medal.
            for (int i = 0; i < challenges.Length; i++)
                medalhasTipo[i] = -1;
        }
    }

    public void initMenu()
    {
        prompt = Instantiate(promptPrefab, this.transform);
        prompt.UIMenuManager = UIMenuManager;

        float distanciaEntreItens = -26.8f;
        Vector2 listaPosicaoInicial = new Vector2(-3.3f, 164.4f);
        itens = new UIBotaoListaChallenges[challenges.Length];

        // Counts how many challenges have any medal, not which ones. The first
        // quantidadeDeMedalhas + 3 buttons by index are unlocked, so 2 medals unlock indices 0 to
        // 4.
        int quantidadeDeMedalhas = 0;
        for (int i = 0; i < medalhasTipo.Length; i++)
        {
            if (medalhasTipo[i] >= 0)
                quantidadeDeMedalhas++;
        }
        for (int i = 0; i < challenges.Length; i++)
        {
            itens[i] = Instantiate(challengeItemPrefab, challengeLista.transform).GetComponent<UIBotaoListaChallenges>();
            // Each button starts 280 units left of its resting x of -3.3, and animarMenu slides it
            // in. Its y steps down 26.8 per row, e.g. row 2 sits at 164.4 - 53.6 - 10 = 100.8.
            itens[i].GetComponent<RectTransform>().anchoredPosition = listaPosicaoInicial + new Vector2(-280f, distanciaEntreItens * i + -10f);
            itens[i].GetComponent<UIBotaoListaChallenges>().index = i;
            itens[i].gameObject.SetActive(true);
            itens[i].GetComponent<UIBotaoListaChallenges>().challengeData = this;

            if (i < quantidadeDeMedalhas + 3)
            {
                itens[i].transform.GetChild(0).GetComponent<Text>().text = lingua.challengesLingua.titulos[i];

                itens[i].GetComponent<UIBotaoListaChallenges>().challengeData = this;

                // Unlocked buttons show the earned medal sprite, or a fully transparent medal
                // image when the value is -1.
                if (medalhasTipo[i] >= 0)
                    itens[i].transform.Find("medalha").GetComponent<Image>().sprite = medalhas[medalhasTipo[i]];
                else
                    itens[i].transform.Find("medalha").GetComponent<Image>().color = new Color(1, 1, 1, 0);
            }
            else
            {
                // Locked buttons are flagged so challengeMostrarInfo hides the details and
                // selecionarChallenge refuses them.
                itens[i].bloqueado = true;
                itens[i].transform.GetChild(0).GetComponent<Text>().text = "???";
                itens[i].transform.Find("medalha").GetComponent<Image>().color = new Color(1, 1, 1, 0);
            }
        }

        menuChallenge.transform.Find("titulos").Find("lista").Find("text").GetComponent<Text>().text = lingua.challengesLingua.challenge + "s";
        menuChallenge.transform.Find("titulos").Find("imagem").Find("text").GetComponent<Text>().text = lingua.challengesLingua.imagem;
        menuChallenge.transform.Find("titulos").Find("medalhas").Find("text").GetComponent<Text>().text = lingua.challengesLingua.medalha + "s";
        menuChallenge.transform.Find("titulos").Find("descricao").Find("text").GetComponent<Text>().text = lingua.challengesLingua.descricao;
        menuChallenge.transform.Find("titulos").Find("objetivo").Find("text").GetComponent<Text>().text = lingua.challengesLingua.objetivo;

        // Selects the first button so keyboard or pad navigation starts on the list; this requires
        // at least one challenge.
        itens[0].GetComponent<Button>().Select();

        StartCoroutine(animarMenu());
    }
    public void challengeMostrarInfo(UIBotaoListaChallenges botao)
    {
        menuChallenge.transform.Find("imagemContainer").Find("imagem").GetComponent<Image>().sprite = thumbs[botao.index];
        // A locked challenge still gets its thumbnail, but tinted opaque black so only its shape
        // shows, and every text field reads ???.
        if (botao.bloqueado)
        {
            menuChallenge.transform.Find("imagemContainer").Find("imagem").GetComponent<Image>().color = new Color(0, 0, 0, 1);
            menuChallenge.transform.Find("descricao").Find("text").GetComponent<Text>().text = "???";
            menuChallenge.transform.Find("objetivo").Find("text").GetComponent<Text>().text = "???";
            menuChallenge.transform.Find("medalRequisitos").Find("requisitos").Find("requisito1").Find("text").GetComponent<Text>().text = "???";
            menuChallenge.transform.Find("medalRequisitos").Find("requisitos").Find("requisito2").Find("text").GetComponent<Text>().text = "???";
            menuChallenge.transform.Find("medalRequisitos").Find("requisitos").Find("requisito3").Find("text").GetComponent<Text>().text = "???";
        }
        else
        {
            menuChallenge.transform.Find("imagemContainer").Find("imagem").GetComponent<Image>().color = new Color(1, 1, 1, 1);
            menuChallenge.transform.Find("descricao").Find("text").GetComponent<Text>().text = lingua.challengesLingua.descricoes[botao.index];
            menuChallenge.transform.Find("objetivo").Find("text").GetComponent<Text>().text = lingua.challengesLingua.objetivos[botao.index];
            // Each challenge has three requirement strings, one per medal row.
            menuChallenge.transform.Find("medalRequisitos").Find("requisitos").Find("requisito1").Find("text").GetComponent<Text>().text = lingua.challengesLingua.medalhasRequirimento[botao.index][0];
            menuChallenge.transform.Find("medalRequisitos").Find("requisitos").Find("requisito2").Find("text").GetComponent<Text>().text = lingua.challengesLingua.medalhasRequirimento[botao.index][1];
            menuChallenge.transform.Find("medalRequisitos").Find("requisitos").Find("requisito3").Find("text").GetComponent<Text>().text = lingua.challengesLingua.medalhasRequirimento[botao.index][2];
        }
    }

    public void selecionarChallenge(UIBotaoListaChallenges botaoItem)
    {
        // Locked entries only play the error sound, and nothing starts.
        if (botaoItem.bloqueado)
        {
            SFX.instance.tocarSFXAltaPrioridade(SFX.instance.SFXErro);
            return;
        }

        StartCoroutine(selecionarChallengeAnim(botaoItem));
    }

    IEnumerator selecionarChallengeAnim(UIBotaoListaChallenges botaoItem)
    {
        yield return new WaitForEndOfFrame();

        if (challenges[botaoItem.index].levelUpTipoSelecionavel)
        {
            // The prompt coroutine runs to completion, then its answer is read. Answer 0 picks
            // levelUpMode 1, answer 1 picks levelUpMode 0, and any other answer (the cancel
            // option) exits without starting the game.
            yield return prompt.Prompt(lingua.challengesLingua.selecionarLevelUpTipo, lingua.titleScreenLingua.modoArcadeAvancado, lingua.titleScreenLingua.modoArcadeClassico, lingua.comumLingua.cancel);
            switch (prompt.promptResposta)
            {
                case 0:
                    DATA.instance.levelUpMode = 1;
                    break;
                case 1:
                    DATA.instance.levelUpMode = 0;
                    break;
                default:
                    yield break;
            }
        }

        // gameMode 1 and the chosen index are set on the shared DATA instance before Jogar is
        // called with difficulty 1.
        DATA.instance.gameMode = 1;
        DATA.instance.challengeIndex = botaoItem.index;
        Jogar(1);
    }

    IEnumerator animarMenu()
    {
        menuChallenge.SetActive(true);

        // Windows are pushed 700 units off either side before the tweens start, so each slides in
        // from off-screen. The delays stagger them 0.2 s apart, and the last arrives after 1.3 s.
        janelaImagem.GetComponent<RectTransform>().anchoredPosition = new Vector2(700, 125.7f);
        janelaLista.GetComponent<RectTransform>().anchoredPosition = new Vector2(-700, 0);
        janelaInfo.GetComponent<RectTransform>().anchoredPosition = new Vector2(700, -72);
        janelaMedalhas.GetComponent<RectTransform>().anchoredPosition = new Vector2(700, 125.25f);
        janelaObjetivo.GetComponent<RectTransform>().anchoredPosition = new Vector2(700, 6.2f);

        for (int i = 0; i < menuChallenge.transform.Find("titulos").childCount; i++)
        {
            menuChallenge.transform.Find("titulos").GetChild(i).GetComponent<CanvasGroup>().alpha = 0;
        }

        janelaImagem.GetComponent<RectTransform>().DOAnchorPos(new Vector2(58, 125.5f), 0.5f);
        janelaLista.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-225, 0f), 0.5f).SetDelay(0.2f);
        janelaInfo.GetComponent<RectTransform>().DOAnchorPos(new Vector2(150, -118.3f), 0.5f).SetDelay(0.4f);
        janelaMedalhas.GetComponent<RectTransform>().DOAnchorPos(new Vector2(278.2f, 125.25f), 0.5f).SetDelay(0.6f);
        janelaObjetivo.GetComponent<RectTransform>().DOAnchorPos(new Vector2(150, 6.2f), 0.5f).SetDelay(0.8f);

        // The 1 s wait lets most windows settle before the titles appear.
        yield return new WaitForSeconds(1);

        for (int i = 0; i < menuChallenge.transform.Find("titulos").childCount; i++)
        {
            // From() makes each title tween from 10 units above its position down to it while it
            // fades in; titles start 0.1 s apart.
            menuChallenge.transform.Find("titulos").GetChild(i).GetComponent<RectTransform>().DOMoveY(menuChallenge.transform.Find("titulos").GetChild(i).GetComponent<RectTransform>().position.y + 10, 0.5f).From();
            menuChallenge.transform.Find("titulos").GetChild(i).GetComponent<CanvasGroup>().DOFade(1, 0.5f);

            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < itens.Length; i++)
        {
            // DOComplete finishes any tween still running on the button before the slide starts.
            itens[i].GetComponent<RectTransform>().DOComplete();
            itens[i].GetComponent<RectTransform>().DOAnchorPosX(-3.3f, 1.5f).SetDelay(i * 0.2f).SetEase(Ease.OutBack);
        }

        // Waits for the last button. With n buttons it starts at (n-1)*0.2 s and takes 1.5 s, so
        // n*0.2 + 1.5 s covers it with 0.2 s to spare.
        yield return new WaitForSeconds(itens.Length * 0.2f + 1.5f);

        menuAnimado = true;
    }

    public IEnumerator atualizarMedalha(int challengeIndex, int medalhaAnterior, int medalhaNova)
    {
        yield return new WaitUntil(() => menuAnimado);

        // Only a higher value replaces the stored medal, but the file is written either way.
        if (medalhaNova > medalhasTipo[challengeIndex])
        {
            medalhasTipo[challengeIndex] = medalhaNova;
        }

        save.saveGame(this);

        // The displayed medal never drops: with medalhaAnterior 2 and medalhaNova 1, the icon
        // swaps back to sprite 2.
        if (medalhaNova < medalhaAnterior)
        {
            medalhaNova = medalhaAnterior;
        }

        // The icon first shows the previous medal, or goes transparent for -1, and lifts 10 units.
        // After 0.3 s and a beep it switches to the new sprite at full opacity and drops back.
        if (medalhaAnterior >= 0)
            itens[challengeIndex].transform.Find("medalha").GetComponent<Image>().sprite = medalhas[medalhaAnterior];
        else
            itens[challengeIndex].transform.Find("medalha").GetComponent<Image>().color = new Color(1, 1, 1, 0);
        itens[challengeIndex].transform.Find("medalha").GetComponent<RectTransform>().DOAnchorPosY(10f, 0.3f).SetEase(Ease.OutSine);

        yield return new WaitForSeconds(0.3f);

        SFX.instance.tocarSFXAltaPrioridade(SFXbeep, 1f, 0.5f);

        itens[challengeIndex].transform.Find("medalha").GetComponent<Image>().sprite = medalhas[medalhaNova];
        itens[challengeIndex].transform.Find("medalha").GetComponent<Image>().color = new Color(1, 1, 1, 1);
        itens[challengeIndex].transform.Find("medalha").GetComponent<RectTransform>().DOAnchorPosY(0f, 0.3f).SetEase(Ease.InSine);
    }
}
