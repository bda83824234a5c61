/*
 * Exercises ship choice and levelling with a fresh game from Cena.Jogo in each test. The first two
 * tests use levelUpMode 1 and pick a ship on the selection screen, while the third uses the
 * defaults and switches ship from the upgrade menu. Waits go through RodarAte, and each wait's
 * result is asserted so that a timeout fails the test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ClassicoTestes
{
    [Fact]
    public void SelecaoDeNaveDaAVoltaNosDoisSentidosEEscolherComecaComAquelaNave()
    {
        GM gm = Cena.Jogo(levelUpMode: 1);
        UISelecionarNave selecao = VFX.instance.UISelecionarNave;
        // Ship names are awaited over frames rather than read at once, since the text may change
        // some frames after each call.
        Assert.True(Cena.RodarAte(() => selecao.nomeNave.text == "Void Walker", 5));

        selecao.carregarProximaNave(-1);
        Assert.True(Cena.RodarAte(() => selecao.nomeNave.text == "Bullet Storm", 3));
        selecao.carregarProximaNave(1);
        selecao.carregarProximaNave(1);
        Assert.True(Cena.RodarAte(() => selecao.nomeNave.text == "AGO MK-III", 3));

        selecao.escolherNave();
        Assert.True(Cena.RodarAte(() => gm.levelAtual != null, 10));
        Assert.Equal(1, gm.Nave.naveModelo);
        Assert.False(selecao.gameObject.activeSelf);
        // AGO MK-III's weapons: ricochet shot and laser.
        Assert.Equal(4, LevelUp.instance.armasEquipadas[0]);
        Assert.Equal(2, LevelUp.instance.armasEquipadas[1]);
    }

    [Fact]
    public void UmGanhoGrandeSobeVariosNiveisSegueAListaEDepoisSoOQueNaoEstaNoMaximo()
    {
        GM gm = Cena.Jogo(levelUpMode: 1);
        UISelecionarNave selecao = VFX.instance.UISelecionarNave;
        Assert.True(Cena.RodarAte(() => selecao.nomeNave.text == "Void Walker", 5));
        selecao.escolherNave();
        Assert.True(Cena.RodarAte(() => gm.levelAtual != null, 10));

        // listaLevelUp of ship type 0 holds index triples into armasLevel, and the first triple's
        // entry must already read 1 after the ship is chosen.
        int[][] lista = gm.Nave.listaNaves.tiposNave[0].listaLevelUp;
        // Before the gain, the ship's level lies inside the list, so the gain still has list steps
        // to climb.
        Assert.InRange(gm.Nave.naveLevel, 2, lista.Length - 1);
        Assert.Equal(1, LevelUp.instance.armasLevel[lista[0][0]][lista[0][1]][lista[0][2]]);

        // Ten million money exhausts the list: afterwards nothing is upgradable, the listed
        // weapons stand at 3 and 5, and naveLevel has gone past the list's length.
        gm.ganharDinheiro(10000000, false);
        Assert.True(gm.Nave.arcadeClassicoLevelListaMaxed);
        Assert.Null(gm.Nave.getNextUpgratable());
        Assert.Equal(3, LevelUp.instance.armasLevel[2][4][0]);
        Assert.Equal(5, LevelUp.instance.armasLevel[0][0][1]);
        Assert.True(gm.Nave.naveLevel > lista.Length);
    }

    [Fact]
    public void TrocarNaveDaAVoltaEFicaGuardadaNasPreferencias()
    {
        GM gm = Cena.Jogo();
        // false moves to ship model 4 and true moves back to 0, and the tipoNaveSelecionado
        // preference follows each change.
        VFX.instance.upgradeMenu.trocarNave(false);
        Assert.Equal(4, gm.Nave.naveModelo);
        Assert.Equal(4, PlayerPrefs.GetInt("tipoNaveSelecionado"));
        VFX.instance.upgradeMenu.trocarNave(true);
        Assert.Equal(0, gm.Nave.naveModelo);
        Assert.Equal(0, PlayerPrefs.GetInt("tipoNaveSelecionado"));
    }
}
