/*
 * Tests Level's hold list on a bare component. HoldInimigos adds or removes an enemy, and onHold
 * follows whether any enemy remains; holdOuSec ends after its time or once the list empties.
 */
using UnityEngine;
using Xunit;

public class LevelTestes
{
    Level level;

    public LevelTestes()
    {
        Cena.Reiniciar();
        level = new GameObject("Level").AddComponent<Level>();
    }

    Inimigo NovoInimigo() => new GameObject("Inimigo").AddComponent<Inimigo>();

    [Fact]
    public void HoldContaCadaInimigoUmaVezESoliberaQuandoOUltimoSai()
    {
        Inimigo a = NovoInimigo(), b = NovoInimigo();
        // The second add of a is ignored, so one removal of a leaves only b holding.
        level.HoldInimigos(a, true);
        level.HoldInimigos(a, true);
        level.HoldInimigos(b, true);
        level.HoldInimigos(a, false);
        Assert.True(level.onHold);
        level.HoldInimigos(b, false);
        Assert.False(level.onHold);
        // Removing an enemy that is not held still checks the list.
        level.onHold = true;
        level.HoldInimigos(a, false);
        Assert.False(level.onHold);
    }

    [Fact]
    public void HoldOuSecSoltaNoTempoEOTemporizadorParaSeOsInimigosSaiemAntes()
    {
        Inimigo a = NovoInimigo();
        level.HoldInimigos(a, true);
        bool acabou = false;
        level.StartCoroutine(Esperar(level.holdOuSec(2), () => acabou = true));
        // 1.9 units is before the 2-unit limit, and 2.1 is past it.
        Cena.Rodar(1.9f);
        Assert.False(acabou);
        Cena.Rodar(0.2f);
        Assert.True(acabou);
        Assert.False(level.onHold);

        // Released early: the timer is stopped and does not clear a later hold.
        level.HoldInimigos(a, true);
        acabou = false;
        level.StartCoroutine(Esperar(level.holdOuSec(2), () => acabou = true));
        Cena.Rodar(0.5f);
        level.HoldInimigos(a, false);
        Cena.Rodar(0.1f);
        Assert.True(acabou);
        Inimigo b = NovoInimigo();
        level.HoldInimigos(b, true);
        Cena.Rodar(2);
        Assert.True(level.onHold);
    }

    /// <summary>
    /// Yields the nested routine so that fim runs only after it ends, which lets the test see when
    /// holdOuSec finishes.
    /// </summary>
    static System.Collections.IEnumerator Esperar(System.Collections.IEnumerator rotina, System.Action fim)
    {
        yield return rotina;
        fim();
    }
}
