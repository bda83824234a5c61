/*
 * Builds the ChallengeData prefab from the given challenges and fills its fields with freshly made
 * sounds, sprites and windows, plus two further prefabs: the challenge list item and the prompt.
 * Each text a player would read is registered with a Leitor on the object it belongs to, so the
 * text is printed once it settles while that object is active. The menu and both prefabs are left
 * inactive, so their Leitors print nothing until they are shown.
 */
using UnityEngine;
using UnityEngine.UI;
using static Construtor;

/// <summary>
/// The challenge data prefab: the six challenges and the challenge menu with the windows, titles
/// and list item that ChallengeData looks up.
/// </summary>
public static class MenuDesafios
{
    public static ChallengeData Construir(Challenge[] desafios)
    {
        GameObject raiz = Prefab("ChallengeData", CamadaUI);
        raiz.AddComponent<RectTransform>();
        ChallengeData dados = raiz.AddComponent<ChallengeData>();
        dados.challenges = desafios;
        // There is one thumbnail per challenge, so six challenges give six thumbs and the counts
        // stay matched if the array changes size.
        dados.thumbs = Artes("thumb", desafios.Length);
        dados.medalhas = Artes("medalha", 3);
        dados.SFXmove = Som("move");
        dados.SFXprize = Som("prize");
        dados.SFXbeep = Som("beep");
        dados.UIMenuManager = raiz.AddComponent<UIMenuManager>();

        // Texts are added to this Leitor below, so its Start does not fall back to a Text
        // component on the root itself.
        Leitor leitor = raiz.AddComponent<Leitor>();
        GameObject menu = Painel("MenuChallenge", raiz.transform);
        dados.menuChallenge = menu;
        GameObject titulos = Painel("titulos", menu.transform);
        foreach (string nome in new string[] { "lista", "imagem", "medalhas", "descricao", "objetivo" })
        {
            GameObject titulo = Painel(nome, titulos.transform);
            titulo.AddComponent<CanvasGroup>();
            Texto("text", titulo.transform);
        }
        dados.janelaLista = Painel("janelaLista", menu.transform);
        dados.challengeLista = Painel("lista", dados.janelaLista.transform);
        dados.janelaImagem = Painel("imagemContainer", menu.transform);
        Imagem("imagem", dados.janelaImagem.transform);
        dados.janelaInfo = Painel("descricao", menu.transform);
        Text descricao = Texto("text", dados.janelaInfo.transform);
        dados.janelaObjetivo = Painel("objetivo", menu.transform);
        Text objetivo = Texto("text", dados.janelaObjetivo.transform);
        dados.janelaMedalhas = Painel("medalRequisitos", menu.transform);
        GameObject requisitos = Painel("requisitos", dados.janelaMedalhas.transform);
        // i runs from 1, so the requirement panels are requisito1 to requisito3 and their labels
        // are medal 1 to medal 3.
        for (int i = 1; i <= 3; i++) leitor.Ler(Texto("text", Painel("requisito" + i, requisitos.transform).transform), "medal " + i);
        leitor.Ler(descricao, "challenge description");
        leitor.Ler(objetivo, "challenge objective");
        menu.SetActive(false);

        GameObject item = Prefab("ItemChallenge", CamadaUI);
        item.AddComponent<RectTransform>();
        item.AddComponent<Image>();
        item.AddComponent<Button>();
        item.AddComponent<UIBotaoListaChallenges>();
        item.AddComponent<Leitor>().Ler(Texto("titulo", item.transform), "challenge entry");
        Imagem("medalha", item.transform);
        item.SetActive(false);
        dados.challengeItemPrefab = item;

        GameObject prompt = Prefab("Prompt", CamadaUI);
        prompt.AddComponent<RectTransform>();
        dados.promptPrefab = prompt.AddComponent<UIPrompt>();
        Leitor leitorPrompt = prompt.AddComponent<Leitor>();
        dados.promptPrefab.texto = Texto("texto", prompt.transform);
        leitorPrompt.Ler(dados.promptPrefab.texto, "prompt");
        // The array holds exactly three buttons, and the loop labels them prompt button 1 to 3
        // through i + 1.
        dados.promptPrefab.botoes = new Button[3];
        for (int i = 0; i < 3; i++)
        {
            dados.promptPrefab.botoes[i] = Botao("botao" + i, prompt.transform);
            leitorPrompt.Ler(Texto("text", dados.promptPrefab.botoes[i].transform), "prompt button " + (i + 1));
        }
        prompt.SetActive(false);
        return dados;
    }
}
