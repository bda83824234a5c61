/*
 * Plays each challenge from Cena.Jogo with gameMode 1, a challengeIndex and Jogador damage 5, and
 * checks which level type each index brings up. Indexes 2 to 5 run until saveChallenge.json
 * appears. Index 1 runs until the dragon boss is gone, and index 0 runs 30 s and must leave no
 * enemies.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each challenge through exemplo's scene, started as the challenge menu starts it.
/// </summary>
public class DesafioTestes
{
    [Theory]
    [InlineData(2, typeof(Challenge2))]
    [InlineData(3, typeof(Challenge3))]
    [InlineData(4, typeof(Challenge4))]
    [InlineData(5, typeof(Challenge5))]
    public void DesafioComOndasVaiAteOFimGanhaAMedalhaEVoltaAoMenu(int indice, System.Type tipo)
    {
        GM gm = Cena.Jogo(gameMode: 1, challengeIndex: indice, dano: 5);
        Assert.True(Cena.RodarAte(() => gm.levelAtual != null, 30));
        Assert.IsType(tipo, gm.levelAtual);
        string arquivo = Path.Combine(Cena.Pasta, "saveChallenge.json");
        // Allows up to 700 s of game time, which is 35,000 frames, and takes the challenge save
        // file's appearance as the end of the run.
        Assert.True(Cena.RodarAte(() => File.Exists(arquivo), 700));
        Assert.Equal(2, gm.challengeData.medalhasTipo[indice]);
        Assert.True(gm.challengeData.menuChallenge.activeSelf);
        // A finished challenge run must not have created save.json.
        Assert.False(File.Exists(Path.Combine(Cena.Pasta, "save.json")));
    }

    [Fact]
    public void DesafioArkanoidEALutaContraODragaoAteEleMorrer()
    {
        GM gm = Cena.Jogo(gameMode: 1, challengeIndex: 1, dano: 5);
        Assert.True(Cena.RodarAte(() => Object.FindObjectOfType<BossVoidDragon>() != null, 60));
        Assert.Equal(100000, gm.dinheiro);
        Assert.True(Cena.RodarAte(() => Object.FindObjectOfType<BossVoidDragon>() == null, 600));
        Assert.False(gm.levelAtual.onHold);
    }

    [Fact]
    public void DesafioInvasoresNaoTemOndasProprias()
    {
        GM gm = Cena.Jogo(gameMode: 1, challengeIndex: 0, dano: 5);
        Assert.True(Cena.RodarAte(() => gm.levelAtual != null, 30));
        Assert.IsType<Challenge6>(gm.levelAtual);
        Cena.Rodar(30);
        Assert.Empty(gm.ListaInimigos);
        Assert.False(gm.challengeData.menuChallenge.activeSelf);
    }
}
