/*
 * Builds bare enemies and a small Boss subclass inside a game to test damage, death and changes of
 * behaviour phase directly. xUnit creates a new instance for each test, so the constructor gives
 * every test its own Cena.Jogo.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class InimigoTestes
{
    GM gm;

    public InimigoTestes()
    {
        gm = Cena.Jogo();
    }

    T Novo<T>(float vida) where T : Inimigo
    {
        T i = new GameObject(typeof(T).Name).AddComponent<T>();
        i.vida = vida;
        i.initInimigo();
        return i;
    }

    [Fact]
    public void ResistenciaTiraDoDanoAntesDaPorcentagem()
    {
        Inimigo i = Novo<Inimigo>(10);
        i.resistencia = 1;
        i.resistenciaPorcentagem = 50;
        // 5 minus resistencia 1 is 4, and 50 percent of that is 2, so 10 becomes 8. At 100 percent
        // the second hit changes nothing.
        i.receberDano(5);
        Assert.Equal(8, i.vida);
        i.resistenciaPorcentagem = 100;
        i.receberDano(5);
        Assert.Equal(8, i.vida);
    }

    [Fact]
    public void MorreUmaVezSoltandoAsMoedasDoDropEContaComoDestruido()
    {
        Inimigo i = Novo<Inimigo>(3);
        i.dropDinheiroQtd = 67;
        int destruidos = gm.inimigosDestruidos;
        // 5 damage on 3 vida already kills, so the explicit Morrer afterwards must not count a
        // second time.
        i.receberDano(5);
        i.Morrer();
        Engine.RunFrame();
        Item[] moedas = Object.FindObjectsOfType<Item>();
        // 67 is paid out as coins of 50, 10, 5, 1 and 1.
        Assert.Equal(new[] { 1, 1, 5, 10, 50 }, moedas.Select(m => m.valor).OrderBy(v => v).ToArray());
        Assert.Equal(destruidos + 1, gm.inimigosDestruidos);
        Assert.DoesNotContain(i, gm.ListaInimigos);
    }

    [Fact]
    public void SemMorrerAoAcabarVidaOInimigoFicaComAVidaAcabada()
    {
        Inimigo i = Novo<Inimigo>(2);
        i.morrerAoAcabarVida = false;
        i.receberDano(5);
        Engine.RunFrame();
        Assert.True(i != null);
        Assert.True(i.vidaAcabou);
        // Once vidaAcabou is set, further damage is ignored, so vida stays at 2 minus 5, that is
        // -3.
        i.receberDano(5);
        Assert.Equal(-3, i.vida);
    }

    class BossDeTeste : Boss
    {
        public int[] passos = new int[3];
        /// <summary>
        /// Each started coroutine keeps the comportamento it saw when it started and counts its
        /// frames in passos[fase], so earlier phases show up as still running.
        /// </summary>
        public override IEnumerator R_comportamento()
        {
            int fase = comportamento;
            while (true)
            {
                passos[fase]++;
                yield return null;
            }
        }
    }

    [Fact]
    public void ChefeMudaDeComportamentoNosLimitesDeVidaEAsFasesAnterioresContinuam()
    {
        BossDeTeste boss = new GameObject("Boss").AddComponent<BossDeTeste>();
        boss.vida = 100;
        boss.vidaComportamentos = new float[] { 75, 25 };
        boss.initBoss();
        // With thresholds 75 and 25: 100 minus 20 is 80 and stays in phase 0, 70 passes 75 into
        // phase 1, and 10 passes 25 into phase 2. Three coroutines then exist and each keeps
        // counting.
        boss.receberDano(20);
        Cena.Rodar(0.1f);
        Assert.Equal(0, boss.comportamento);
        Assert.Equal(0, boss.passos[1]);

        boss.receberDano(10);
        Cena.Rodar(0.1f);
        Assert.Equal(1, boss.comportamento);

        boss.receberDano(60);
        int[] antes = (int[])boss.passos.Clone();
        Cena.Rodar(0.1f);
        Assert.Equal(2, boss.comportamento);
        Assert.Equal(3, boss.R_comportamentos.Count);
        for (int f = 0; f < 3; f++) Assert.True(boss.passos[f] > antes[f]);
    }
}
