/*
 * Plays stage index 2 through checkpoints 1 and 2 to its saved end. It then places Level3 boss
 * prefabs directly into a running game and checks how their parts depend on each other: the alien
 * mother's arms shield its head, and serpent segments follow, relink and die with their head. Each
 * boss test advances time with Cena.Rodar between damage calls, because several effects show only
 * a frame or more later.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class Fase3Testes
{
    [Fact]
    public void FaseTresPassaPelosCheckpointsEAcabaComAProximaFaseSalva()
    {
        GM gm = Cena.Jogo(fase: 2, dano: 5);
        Assert.True(Cena.RodarAte(() => GM.instance.checkpointLoad == 1, 300));
        Assert.True(Cena.RodarAte(() => GM.instance.checkpointLoad == 2, 400));
        Assert.True(Cena.RodarAte(() => GM.instance != gm && GM.instance != null, 400));

        string save = File.ReadAllText(Path.Combine(Cena.Pasta, "save.json"));
        Assert.Contains("\"levelAtual\":3", save);
        Assert.Contains("\"checkpoint\":0", save);
    }

    /// <summary>
    /// Casts the third entry of gm.level to Level3 to reach its boss prefab fields; the cast throws
    /// if that entry is of another type.
    /// </summary>
    static Level3 Prefab(GM gm) => (Level3)gm.level[2];

    [Fact]
    public void OsBracosProtegemACabecaEAMorteDelaLevaAMaeEOsBracos()
    {
        GM gm = Cena.Jogo();
        InimigoAlienMother mae = Object.Instantiate(Prefab(gm).alienMother, new Vector2(0, 20), Quaternion.identity);
        InimigoAlienMotherBraco esquerdo = mae.bracoEsquerdo, direito = mae.bracoDireito;
        // Both colidirComTiro flags are read only after a short run, so the mother and head have
        // had time to start.
        Cena.Rodar(0.1f);
        Assert.False(mae.colidirComTiro);
        Assert.False(mae.cabeca.colidirComTiro);

        esquerdo.receberDano(100);
        Assert.False(mae.cabeca.colidirComTiro);
        direito.receberDano(100);
        Assert.True(mae.cabeca.colidirComTiro);

        // The destroyed arms are expected to compare equal to null one unit later. The destroyed
        // count is taken after that, so only the head's kill is measured.
        Cena.Rodar(1);
        Assert.True(esquerdo == null && direito == null);
        int destruidos = gm.inimigosDestruidos;
        // The head's kill sets morto at once, while the object itself is removed within the next
        // ten units. The whole mother adds exactly one to inimigosDestruidos.
        mae.cabeca.receberDano(100);
        Assert.True(mae.morto);
        Assert.True(mae != null);
        Assert.True(Cena.RodarAte(() => mae == null, 10));
        Assert.Equal(destruidos + 1, gm.inimigosDestruidos);
    }

    [Fact]
    public void AMorteDaCabecaComBracosVivosLevaOsBracosJunto()
    {
        GM gm = Cena.Jogo();
        InimigoAlienMother mae = Object.Instantiate(Prefab(gm).alienMother, new Vector2(0, 20), Quaternion.identity);
        InimigoAlienMotherBraco esquerdo = mae.bracoEsquerdo;
        Cena.Rodar(0.1f);
        mae.cabeca.receberDano(100);
        // With the arms still alive, the head's death marks the left arm dead in the same call.
        Assert.True(esquerdo.morto);
        Assert.True(Cena.RodarAte(() => mae == null, 10));
    }

    [Fact]
    public void SegmentosDaSerpenteSeguemOPaiDepoisDoAtrasoEReligamQuandoUmMorre()
    {
        GM gm = Cena.Jogo();
        InimigoBossSerpente serpente = Object.Instantiate(Prefab(gm).serpente, new Vector2(0, 10), Quaternion.identity);
        Cena.Rodar(3);
        InimigoSerpente primeiro = serpente.partes[0], segundo = serpente.partes[1], terceiro = serpente.partes[2];
        Assert.Same(serpente, primeiro.pai);
        // The head moves in the physics step after the segment has followed it.
        Assert.InRange(Vector2.Distance(primeiro.transform.position, serpente.transform.position), primeiro.distancia, primeiro.distancia + 0.2f);
        // After 3 units the segment at partes[199] still sits within 0.01 of the spawn point, as
        // the delayed start of the segments requires.
        Assert.True(Vector2.Distance(serpente.partes[199].transform.position, new Vector2(0, 10)) < 0.01f);

        segundo.receberDano(100);
        Assert.Same(primeiro, terceiro.pai);
        Assert.DoesNotContain(segundo, serpente.partes);
    }

    [Fact]
    public void SegmentosMorremSemDropQuandoASerpenteSeVai()
    {
        GM gm = Cena.Jogo();
        InimigoBossSerpente serpente = Object.Instantiate(Prefab(gm).serpente, new Vector2(0, 10), Quaternion.identity);
        Cena.Rodar(1);
        InimigoSerpente ultimo = serpente.partes[199];
        Object.Destroy(serpente.gameObject);
        Cena.Rodar(0.1f);
        // Destroying the head object, rather than damaging it, removes the last segment within 0.1
        // and leaves no Item behind.
        Assert.True(ultimo == null);
        Assert.Empty(Object.FindObjectsOfType<Item>());
    }

    [Fact]
    public void AMorteDaSerpenteParaOsCuspesDaFaseDois()
    {
        GM gm = Cena.Jogo();
        InimigoBossSerpente serpente = Object.Instantiate(Prefab(gm).serpente, new Vector2(0, 10), Quaternion.identity);
        Cena.Rodar(1);
        // Two 1000-damage hits one unit apart move the serpent on; the eight-unit run lets the new
        // segments spawn and chain.
        serpente.receberDano(1000);
        Cena.Rodar(1);
        serpente.receberDano(1000);
        Cena.Rodar(8);
        // The hundred segments of phase 1 chain one after another behind the head.
        Assert.Same(serpente, serpente.partes[200].pai);
        Assert.Same(serpente.partes[200], serpente.partes[201].pai);
        serpente.receberDano(1000);
        Cena.Rodar(0.1f);
        // The spits alive shortly after the third hit are snapshotted. Three units later every
        // InimigoAlienPequeno must be one of them, so none spawn after the death, while earlier
        // ones may remain.
        var vivos = new HashSet<InimigoAlienPequeno>(Object.FindObjectsOfType<InimigoAlienPequeno>());
        Cena.Rodar(3);
        Assert.All(Object.FindObjectsOfType<InimigoAlienPequeno>(), a => Assert.Contains(a, vivos));
    }
}
