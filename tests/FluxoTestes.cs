/*
 * Drives whole flows. Some tests start a game with Cena.Jogo and act on the GM it returns; others
 * build the scene through Cenas.Registrar and Engine.LoadScene, or run Programa.Main directly
 * against Cena.Pasta. The save.json file in that folder links the steps, so a test that writes it
 * and one that reloads it must share the folder.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Continuing from the save, the ship's death, quitting to the title, the debug overlay and the
/// stress test.
/// </summary>
public class FluxoTestes
{
    [Fact]
    public void ContinuarComecaNoCheckpointComDinheiroNiveisEVidaSalvos()
    {
        GM gm = Cena.Jogo(dano: 5);
        gm.Nave.life = 3;
        LevelUp.instance.levelUp(0, 0, 1);
        // Reaching checkpoint 1 is expected to store money, upgrade levels and life. dinheiro is
        // read after that, so the reloaded game must match this value.
        Assert.True(Cena.RodarAte(() => GM.instance.checkpointLoad == 1, 300));
        int dinheiro = gm.dinheiro;

        // novaPasta: false keeps the folder that holds that save, and tipoLoad 1 makes the new
        // game continue from it.
        gm = Cena.Jogo(tipoLoad: 1, novaPasta: false);
        Assert.True(Cena.RodarAte(() => gm.levelAtual != null, 10));
        Assert.Equal(1, gm.levelAtual.checkpointNum);
        Assert.Equal(dinheiro, gm.dinheiro);
        Assert.Equal(1, LevelUp.instance.armasLevel[0][0][1]);
        Assert.Equal(3, gm.Nave.life);
    }

    [Fact]
    public void OInicioContinuandoJogaAFaseSalvaSemParar()
    {
        Cena.Reiniciar();
        Directory.CreateDirectory(Cena.Pasta);
        // A save naming levelAtual 2 is reported as stage 3, as the output asserted below shows.
        File.WriteAllText(Path.Combine(Cena.Pasta, "save.json"), JsonUtility.ToJson(new SAVE { levelAtual = 2, life = 4 }));
        TextWriter console = System.Console.Out;
        StringWriter saida = new StringWriter();
        // Standard output is redirected to capture what Main prints. The finally restores it even
        // if Main throws, so later tests keep the real console.
        System.Console.SetOut(saida);
        try { Programa.Main(new[] { "--continuar", "--segundos", "5", "--pasta", Cena.Pasta }); }
        finally { System.Console.SetOut(console); }
        Assert.Contains("stage 3 checkpoint 0", saida.ToString());
        Assert.DoesNotContain("reached; stopping", saida.ToString());
    }

    [Fact]
    public void SemArquivoDeSaveContinuarComecaDoZero()
    {
        GM gm = Cena.Jogo(tipoLoad: 1);
        Assert.True(Cena.RodarAte(() => gm.levelAtual != null, 30));
        Assert.Equal(0, gm.levelAtual.checkpointNum);
        // Without a save, the game starts at checkpoint 0 with 3000, the same amount that GMTestes
        // sees raised to 4500 on difficulty 0.
        Assert.Equal(3000, gm.dinheiro);
    }

    [Fact]
    public void MorteDaNaveDesaceleraERecarregaNoCheckpoint()
    {
        GM gm = Cena.Jogo(godMode: false);
        Assert.True(Cena.RodarAte(() => gm.levelAtual != null, 10));
        // A checkpoint is saved before the fatal hit so that the reload has a checkpoint to return
        // to.
        gm.checkpointLoad = 1;
        gm.SaveGame();
        gm.Nave.receberDano(100);
        Cena.Rodar(0.5f);
        // Half a unit after the death the game runs at a tenth of normal speed, and the reload
        // restores timeScale to 1.
        Assert.Equal(0.1f, Time.timeScale, 3);
        Assert.True(Cena.RodarAte(() => GM.instance != gm && GM.instance != null && GM.instance.levelAtual != null, 30));
        Assert.Equal(1, GM.instance.levelAtual.checkpointNum);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SairPerguntaAntesNaoVoltaAoMenuDePausaESimChegaAoTitulo()
    {
        GM gm = Cena.Jogo();
        Assert.True(Cena.RodarAte(() => gm.levelAtual != null, 10));
        Object.FindObjectOfType<UIMenuManager>().alternarMenu();
        gm.VoltarTelaTitulo();
        Cena.Rodar(0.5f);
        Assert.True(VFX.instance.prompt.gameObject.activeSelf);
        // Answer 0 keeps the Game scene and returns the selection to the Sair button of the pause
        // menu; answer 1 below loads Title.
        VFX.instance.prompt.responder(0);
        Cena.Rodar(0.5f);
        Assert.Same(VFX.instance.upgradeMenu.menuPause.transform.Find("Sair").GetComponent<UnityEngine.UI.Button>(), UnityEngine.UI.Button.selecionado);
        Assert.Equal("Game", Engine.ActiveScene);

        gm.VoltarTelaTitulo();
        Cena.Rodar(0.5f);
        VFX.instance.prompt.responder(1);
        Assert.True(Cena.RodarAte(() => Engine.ActiveScene == "Title", 10));
    }

    [Fact]
    public void PainelDeDebugContaQuatroVezesPorSegundo()
    {
        Cena.Reiniciar();
        Cenas.Registrar();
        PlayerPrefs.SetInt("tutorialJaVisto", 1);
        // The inspector is set before LoadScene so that the object the scene passes to it gets
        // DEBUGinfoAtivado, and it is cleared right after so later loads are not affected.
        CenaJogo.inspetor = g => g.DEBUGinfoAtivado = true;
        Engine.LoadScene("Game");
        CenaJogo.inspetor = null;
        Cena.Rodar(1);
        DEBUGInfo info = Object.FindObjectOfType<DEBUGInfo>();
        Assert.NotNull(info);

        Object.Instantiate(GM.instance.dinheiroItem, new Vector3(20, 10, 0), Quaternion.identity);
        Object.Instantiate(GM.instance.dinheiroItem, new Vector3(-20, 10, 0), Quaternion.identity);
        // 0.3 units covers at least one refresh at four per second, by which time both money items
        // count as pickups and no enemy is listed.
        Cena.Rodar(0.3f);
        Assert.Equal("2", info.PickUpsText.text);
        Assert.Equal("0", info.InimigosText.text);
    }

    [Fact]
    public void TesteDeEstresseParaAbaixoDeTrintaQuadrosEMostraOMaximoDeTiros()
    {
        Cena.Reiniciar();
        Cenas.Registrar();
        PlayerPrefs.SetInt("tutorialJaVisto", 1);
        // A capture rate of 20 frames per second keeps the run below 30 frames, which the stress
        // test is expected to detect and stop on.
        Time.captureFramerate = 20;
        Engine.LoadScene("StressTest");
        StressTest teste = Object.FindObjectOfType<StressTest>();
        Assert.True(Cena.RodarAte(() => teste.fps.text == "Teste encerrado!", 10));
        Assert.StartsWith("Bullets Maximas:", teste.texto.text);
        Assert.True(GM.instance.godMode);
    }

    [Fact]
    public void DesafioNuncaEscreveOSaveDaHistoriaESalvarPoeOTipoLoadEmUm()
    {
        GM gm = Cena.Jogo();
        Assert.True(Cena.RodarAte(() => gm.levelAtual != null, 10));
        string arquivo = Path.Combine(Cena.Pasta, "save.json");
        File.Delete(arquivo);
        // gameMode 1 writes no save and leaves tipoLoad at 0; gameMode 0 writes the file and sets
        // tipoLoad to 1 on both the GM and DATA.instance.
        gm.tipoLoad = 0;
        gm.gameMode = 1;
        gm.SaveGame();
        Assert.False(File.Exists(arquivo));
        Assert.Equal(0, gm.tipoLoad);

        gm.gameMode = 0;
        gm.SaveGame();
        Assert.True(File.Exists(arquivo));
        Assert.Equal(1, gm.tipoLoad);
        Assert.Equal(1, DATA.instance.tipoLoad);
    }
}
