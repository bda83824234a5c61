/*
 * Loads the Title scene with the challenge flag on and then returns the TelaTitulo's
 * ChallengeData. A save file can be written into the test's data folder first. The tests cover how
 * saved medal arrays are read: a short array is padded with -1, and a cut-off file yields no
 * medals. They also cover which entries are locked, what the menu texts show on selection, the
 * level-up prompt's answers, and keeping the higher medal.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The challenge menu's rules, opened as the title screen opens it.
/// </summary>
public class DesafioMenuTestes
{
    ChallengeData Menu(string save = null)
    {
        Cena.Reiniciar();
        Cenas.Registrar();
        if (save != null)
        {
            // Cena.Pasta is the folder that Reiniciar has just set, and it is created here because
            // the stub creates it only when persistentDataPath is read.
            Directory.CreateDirectory(Cena.Pasta);
            File.WriteAllText(Path.Combine(Cena.Pasta, "saveChallenge.json"), save);
        }
        Cenas.Escolhas(0, 0, 1, 0, 0);
        Cenas.abrirDesafios = true;
        Engine.LoadScene("Title");
        // The flag is cleared right after LoadScene, so later scene loads start without it.
        Cenas.abrirDesafios = false;
        // Runs 5 s, which is 250 frames, for the title screen and menu to come up.
        Cena.Rodar(5);
        return Object.FindObjectOfType<TelaTitulo>().challengeData;
    }

    /// <summary>
    /// Follows a slash-separated child path such as descricao/text under menuChallenge; a missing
    /// step gives null and then a NullReferenceException.
    /// </summary>
    static string Texto(ChallengeData dados, string caminho) => dados.menuChallenge.transform.Find(caminho).GetComponent<Text>().text;

    [Fact]
    public void SaveMaisCurtoCresceECadaMedalhaLiberaUmaEntradaAlemDeTres()
    {
        // With two medals saved, entry 4 must be open and entry 5 locked, and a locked entry shows
        // ??? both as its name and as its description.
        ChallengeData dados = Menu("{\"medalhasTipo\":[0,1]}");
        Assert.Equal(new[] { 0, 1, -1, -1, -1, -1 }, dados.medalhasTipo);
        Assert.False(dados.itens[4].bloqueado);
        Assert.True(dados.itens[5].bloqueado);
        Assert.Equal("???", dados.itens[5].transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("The Perfect Dark", dados.itens[4].transform.GetChild(0).GetComponent<Text>().text);

        dados.itens[5].GetComponent<Button>().Select();
        Assert.Equal("???", Texto(dados, "descricao/text"));
        dados.itens[4].GetComponent<Button>().Select();
        Assert.Equal("Finish the stage without dying with limited light.", Texto(dados, "objetivo/text"));

        // Pressing a locked entry must open no prompt and leave gameMode at 0.
        dados.itens[5].pressionar();
        Cena.Rodar(0.5f);
        Assert.False(dados.prompt.gameObject.activeSelf);
        Assert.Equal(0, DATA.instance.gameMode);
    }

    [Fact]
    public void SaveCortadoAbreOMenuSemMedalhas()
    {
        // A file cut off mid-array must read as no medals at all rather than an error, which
        // leaves entry 3 locked.
        ChallengeData dados = Menu("{\"medalhasTipo\":[0,");
        Assert.Equal(new[] { -1, -1, -1, -1, -1, -1 }, dados.medalhasTipo);
        Assert.True(dados.itens[3].bloqueado);
    }

    [Fact]
    public void PromptDoTipoDeLevelUpEscolheAvancadoClassicoOuCancela()
    {
        ChallengeData dados = Menu();
        dados.itens[2].pressionar();
        Cena.Rodar(0.5f);
        // Answer 2 closes the prompt without starting anything, while answer 0 starts challenge 2
        // with gameMode 1 and levelUpMode 1.
        dados.prompt.responder(2);
        Cena.Rodar(0.5f);
        Assert.Equal(0, DATA.instance.gameMode);

        dados.itens[2].pressionar();
        Cena.Rodar(0.5f);
        dados.prompt.responder(0);
        Cena.Rodar(0.1f);
        Assert.Equal(1, DATA.instance.gameMode);
        Assert.Equal(2, DATA.instance.challengeIndex);
        Assert.Equal(1, DATA.instance.levelUpMode);
    }

    [Fact]
    public void MedalhaMenorNaoSubstituiAMaior()
    {
        ChallengeData dados = Menu("{\"medalhasTipo\":[2,-1,-1,-1,-1,-1]}");
        // After one second of frames, the 2 saved in slot 0 must still stand in memory, in
        // saveChallenge.json and as the sprite on entry 0.
        dados.StartCoroutine(dados.atualizarMedalha(0, 2, 1));
        Cena.Rodar(1);
        Assert.Equal(2, dados.medalhasTipo[0]);
        Assert.Contains("[2,", File.ReadAllText(Path.Combine(Cena.Pasta, "saveChallenge.json")));
        Assert.Same(dados.medalhas[2], dados.itens[0].transform.Find("medalha").GetComponent<Image>().sprite);
    }
}
