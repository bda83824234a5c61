using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class Fase4Testes
{
    [Fact]
    public void FaseQuatroPassaPelosCheckpointsEPelosChefesEAcabaComAProximaFaseSalva()
    {
        GM gm = Cena.Jogo(fase: 3, dano: 5);
        Assert.True(Cena.RodarAte(() => GM.instance.checkpointLoad == 1, 300));
        Assert.True(Cena.RodarAte(() => GM.instance.checkpointLoad == 2, 300));
        Assert.True(Cena.RodarAte(() => GM.instance.ListaInimigos.Any(i => i is BossViperSpawner), 60));
        Assert.True(Cena.RodarAte(() => GM.instance.ListaInimigos.Any(i => i is BossViperJuggernaut), 300));
        Assert.True(Cena.RodarAte(() => GM.instance != gm && GM.instance != null, 400));

        string save = File.ReadAllText(Path.Combine(Cena.Pasta, "save.json"));
        Assert.Contains("\"levelAtual\":4", save);
        Assert.Contains("\"checkpoint\":0", save);
    }
}
