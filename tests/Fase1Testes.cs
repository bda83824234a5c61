/*
 * Plays stage one with Jogador damage 5 through both checkpoints into the next scene and reads the
 * save.json this leaves. Another test starts straight at checkpoint 2 and expects a Boss1 as the
 * first enemy.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class Fase1Testes
{
    [Fact]
    public void FaseUmPassaPelosCheckpointsEAcabaComAProximaFaseSalva()
    {
        GM gm = Cena.Jogo(dano: 5);
        Assert.True(Cena.RodarAte(() => GM.instance.checkpointLoad == 1, 300));
        Assert.Contains("\"checkpoint\":1", File.ReadAllText(Path.Combine(Cena.Pasta, "save.json")));
        Assert.True(Cena.RodarAte(() => GM.instance.checkpointLoad == 2, 300));
        // A GM other than the first one means that a new Game scene has loaded.
        Assert.True(Cena.RodarAte(() => GM.instance != gm && GM.instance != null, 300));

        string save = File.ReadAllText(Path.Combine(Cena.Pasta, "save.json"));
        Assert.Contains("\"levelAtual\":1", save);
        Assert.Contains("\"checkpoint\":0", save);
        Assert.Equal(1, DATA.instance.tipoLoad);
    }

    [Fact]
    public void CheckpointDoisPulaAsOndasEVaiDiretoAoChefe()
    {
        Cena.Reiniciar();
        Cenas.Registrar();
        PlayerPrefs.SetInt("tutorialJaVisto", 1);
        // checkpointNum is set to 2 on what Escolhas returns, before LoadScene, so the stage
        // starts from that checkpoint.
        Cenas.Escolhas(0, 0, 1, 0, 0, 0, true).checkpointNum = 2;
        Engine.LoadScene("Game");

        Assert.True(Cena.RodarAte(() => GM.instance.ListaInimigos.Count > 0, 60));
        Assert.IsType<Boss1>(GM.instance.ListaInimigos[0]);
        Assert.Equal(2, GM.instance.levelAtual.checkpointNum);
    }
}
