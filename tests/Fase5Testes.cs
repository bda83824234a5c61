/*
 * Runs stage index 4 through checkpoint 3, BossDOSContainer and BossDarkOldSun to a save of
 * levelAtual 5. It then tests two Level5 pieces on their own: the container's two guardians, whose
 * deaths lower its vida to 1500 and then 500 and open it to shots, and a hive that follows the
 * block it is bound to.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class Fase5Testes
{
    [Fact]
    public void FaseCincoPassaPelosCheckpointsEChefesEAcabaNoBuracoNegro()
    {
        GM gm = Cena.Jogo(fase: 4, dano: 5);
        Assert.True(Cena.RodarAte(() => GM.instance.checkpointLoad == 3, 450));
        Assert.True(Cena.RodarAte(() => GM.instance.ListaInimigos.Any(i => i is BossDOSContainer), 30));
        Assert.True(Cena.RodarAte(() => GM.instance.ListaInimigos.Any(i => i is BossDarkOldSun), 200));
        Assert.True(Cena.RodarAte(() => GM.instance != gm && GM.instance != null, 250));
        Assert.Contains("\"levelAtual\":5", File.ReadAllText(Path.Combine(Cena.Pasta, "save.json")));
    }

    [Fact]
    public void CadaGuardiaoMortoTiraMilDoContainerEOUltimoOAbreAosTiros()
    {
        Cena.Jogo();
        BossDOSContainer container = Object.Instantiate(((Level5)GM.instance.level[4]).DOSContainer, new Vector2(0, 8.6f), Quaternion.identity);
        // The container creates its two guardians itself within 8 units; FindObjectsOfType then
        // gives the pair that the test kills in turn.
        Assert.True(Cena.RodarAte(() => Object.FindObjectsOfType<InimigoDOSGuardiao>().Length == 2, 8));
        InimigoDOSGuardiao[] guardioes = Object.FindObjectsOfType<InimigoDOSGuardiao>();

        guardioes[0].receberDano(100);
        Assert.Equal(1500, container.vida);
        Assert.Equal(100, container.resistenciaPorcentagem);
        Assert.True(container.rebaterTiros);
        // The survivor fires two shots at a time.
        TiroInimigo[] antes = GM.instance.ListaTirosInimigos.ToArray();
        Cena.Rodar(1.5f);
        Assert.Equal(2, GM.instance.ListaTirosInimigos.Except(antes).Count(t => t.origem == guardioes[1].gameObject));

        guardioes[1].receberDano(100);
        // 1500 minus 1000 gives 500. The second death also drops the resistance to 0, stops
        // rebaterTiros and switches the container to comportamento 1.
        Assert.Equal(500, container.vida);
        Assert.Equal(0, container.resistenciaPorcentagem);
        Assert.False(container.rebaterTiros);
        Assert.Equal(1, container.comportamento);
    }

    [Fact]
    public void ColmeiaSegueOVinculoSomeComEleEOLevaJuntoSoSePedido()
    {
        Cena.Jogo();
        Level5 fase = (Level5)GM.instance.level[4];
        ObstaculoTerranBloco bloco = Object.Instantiate(fase.bloco, new Vector2(5, 10), Quaternion.identity);
        ObstaculoTerranHive hive = Object.Instantiate(fase.hive, Vector2.zero, Quaternion.identity);
        hive.criarVinculo(bloco);
        Cena.Rodar(1);
        // After one unit the hive sits within 0.1 of the block at (5, 10), though it was spawned
        // at the origin, so it has moved onto its bond.
        Assert.True(Vector3.Distance(bloco.transform.position, hive.transform.position) < 0.1f);
        bloco.Morrer();
        Cena.Rodar(0.1f);
        Assert.True(hive == null);

        // Runs false, then true: the hive's own death destroys the bound block only when
        // destruirVinculoAoMorrer is true.
        foreach (bool destruir in new[] { false, true })
        {
            bloco = Object.Instantiate(fase.bloco, new Vector2(5, 10), Quaternion.identity);
            hive = Object.Instantiate(fase.hive, Vector2.zero, Quaternion.identity);
            hive.criarVinculo(bloco);
            hive.destruirVinculoAoMorrer = destruir;
            Cena.Rodar(0.1f);
            hive.Morrer();
            Cena.Rodar(0.1f);
            Assert.Equal(destruir, bloco == null);
        }
    }
}
