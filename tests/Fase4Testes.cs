/*
 * Plays stage index 3 through two checkpoints, then waits for BossViperSpawner and after it
 * BossViperJuggernaut in GM.instance.ListaInimigos, until the save holds levelAtual 4 with
 * checkpoint 0.
 */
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
        // After its entrance the juggernaut hurts on contact again.
        Inimigo juggernaut = GM.instance.ListaInimigos.First(i => i is BossViperJuggernaut);
        // resistencia reaching 0 marks the end of the entrance. danoColisao is then compared with
        // the Level4 prefab's own value, not with a fixed number.
        Assert.True(Cena.RodarAte(() => juggernaut.resistencia == 0, 60));
        Assert.Equal(((Level4)gm.level[3]).juggernaut.danoColisao, juggernaut.danoColisao);
        Assert.True(Cena.RodarAte(() => GM.instance != gm && GM.instance != null, 400));

        string save = File.ReadAllText(Path.Combine(Cena.Pasta, "save.json"));
        Assert.Contains("\"levelAtual\":4", save);
        Assert.Contains("\"checkpoint\":0", save);
    }
}
