/*
 * Plays stage index 1 from Cena.Jogo until the GM.instance it returned is replaced. It asserts
 * checkpoint 1, then InimigoVoidShip, then InimigoBlackHole, and that save.json goes from
 * checkpoint 1 to levelAtual 2 with checkpoint 0.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class Fase2Testes
{
    [Fact]
    public void FaseDoisPassaPeloCheckpointPelosDoisChefesEAcabaComAProximaFaseSalva()
    {
        GM gm = Cena.Jogo(fase: 1, dano: 5);
        Assert.True(Cena.RodarAte(() => GM.instance.checkpointLoad == 1, 400));
        Assert.Contains("\"checkpoint\":1", File.ReadAllText(Path.Combine(Cena.Pasta, "save.json")));
        Assert.True(Cena.RodarAte(() => Object.FindObjectOfType<InimigoVoidShip>() != null, 60));
        Assert.True(Cena.RodarAte(() => Object.FindObjectOfType<InimigoBlackHole>() != null, 200));
        // A different non-null GM.instance is how the test sees the reload that follows the end of
        // the stage.
        Assert.True(Cena.RodarAte(() => GM.instance != gm && GM.instance != null, 200));

        string save = File.ReadAllText(Path.Combine(Cena.Pasta, "save.json"));
        Assert.Contains("\"levelAtual\":2", save);
        Assert.Contains("\"checkpoint\":0", save);
    }
}
