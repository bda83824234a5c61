/*
 * Opens the upgrade menu on a running game and checks prices, levels, money and sound feedback
 * after purchase, repair, drone and reset calls. The reset is confirmed through
 * VFX.instance.prompt with responder.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The upgrade menu as the player's clicks use it: each call is what a button's click calls.
/// </summary>
public class MenuTestes
{
    GM gm;
    UIUpgradeMenu menu;

    public MenuTestes()
    {
        gm = Cena.Jogo();
        Cena.RodarAte(() => GM.instance.levelAtual != null, 10);
        menu = VFX.instance.upgradeMenu;
    }

    /// <summary>
    /// Buttons are found by their position in the hierarchy: Armas, then type, then weapon. The
    /// second child of Upgrades holds the buy buttons.
    /// </summary>
    BotaoIndex Arma(int tipo, int arma) => menu.transform.Find("Armas").GetChild(tipo).GetChild(arma).GetComponent<BotaoIndex>();
    BotaoIndex Compra(int upgrade) => menu.transform.Find("Upgrades").GetChild(1).GetChild(upgrade).GetComponent<BotaoIndex>();
    /// <summary>
    /// Sound channels sit after the five loop sources, the layout that SFXTestes describes.
    /// </summary>
    AudioSource Canal(int tipo) => SFX.instance.GetComponents<AudioSource>()[5 + tipo];

    [Fact]
    public void AbrirPausaEscolherArmaMostraSeusUpgradesEComprarCustaOPreco()
    {
        Object.FindObjectOfType<UIMenuManager>().alternarMenu();
        // alternarMenu pauses at timeScale 0, and the second call below resumes at 1.
        Assert.Equal(0, Time.timeScale);

        menu.escolheuArma(Arma(1, 0));
        menu.aparecerUpgrades(Arma(1, 0));
        menu.infoAdvCarregarHabilidade(Arma(1, 0));
        Cena.Rodar(2.5f);
        Assert.Equal("Guided missile", menu.transform.Find("infoAdv/nome/text").GetComponent<Text>().text);
        Assert.True(menu.transform.Find("Upgrades").GetChild(1).GetChild(0).gameObject.activeSelf);
        Assert.Equal("$400", menu.transform.Find("Upgrades").GetChild(1).GetChild(0).Find("Text").GetComponent<Text>().text);

        int dinheiro = gm.dinheiro;
        menu.comprarArma(Compra(0));
        Assert.Equal(dinheiro - 400, gm.dinheiro);
        Assert.Equal(1, LevelUp.instance.armasLevel[1][0][0]);
        // One purchase takes the 400 and raises the next price of that upgrade to 650.
        Assert.Equal(650, LevelUp.instance.precoAtual(1, 0, 0));

        Object.FindObjectOfType<UIMenuManager>().alternarMenu();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CompraSemDinheiroOuNoMaximoNaoMudaNada()
    {
        menu.escolheuArma(Arma(3, 0));
        gm.dinheiro = 100;
        menu.comprarArma(Compra(0));
        Assert.Equal(0, LevelUp.instance.armasLevel[3][0][0]);
        Assert.Equal(100, gm.dinheiro);

        gm.dinheiro = 100000;
        // Seven attempts apply only five levels; the cap raises lifeMaximo to 9 and hides the buy
        // button.
        for (int i = 0; i < 7; i++) menu.comprarArma(Compra(0));
        Assert.Equal(5, LevelUp.instance.armasLevel[3][0][0]);
        Assert.Equal(9, gm.Nave.lifeMaximo);
        Assert.False(menu.transform.Find("Upgrades").GetChild(1).GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void ReparoDroneEResetFazemOQueSeusTextosDizem()
    {
        BotaoIndex reparo = Arma(5, 0), drone = Arma(5, 2);
        int dinheiro = gm.dinheiro;
        // A repair at full life only plays erroSFX on channel 0 and charges nothing.
        menu.curarNave(reparo);
        Assert.Same(menu.erroSFX, Canal(0).clip);
        Assert.Equal(dinheiro, gm.dinheiro);

        // A repair at life 1 costs 500 and raises its next price to 750; the drone then costs 400,
        // which makes 900 in total.
        gm.Nave.life = 1;
        menu.curarNave(reparo);
        Assert.Equal(gm.Nave.lifeMaximo, gm.Nave.life);
        Assert.Equal(dinheiro - 500, gm.dinheiro);
        Assert.Equal(750, LevelUp.instance.precoAtual(5, 0, 0));

        int drones = Energia.instance.drones;
        menu.comprarDrone(drone);
        Assert.Equal(drones + 1, Energia.instance.drones);
        Assert.Equal(dinheiro - 900, gm.dinheiro);

        LevelUp.instance.levelUp(0, 0, 0);
        LevelUp.instance.levelUp(0, 0, 0);
        Object.FindObjectOfType<UIMenuManager>().alternarMenu();
        menu.resetLevels();
        Cena.Rodar(0.5f);
        Assert.Equal("This will reset all upgrades to start level, recovering all crystals spent, continue?", VFX.instance.prompt.texto.text);
        VFX.instance.prompt.responder(1);
        Cena.Rodar(0.5f);
        Assert.Equal(0, LevelUp.instance.armasLevel[0][0][0]);
        // The reset returns 800 of the 900 spent, added back as 300 and 500.
        Assert.Equal(dinheiro - 900 + 300 + 500, gm.dinheiro);
        Assert.Equal(2, Energia.instance.resetsQtd);

        // A second reset with nothing to undo shows the other message and leaves resetsQtd at 2.
        menu.resetLevels();
        Cena.Rodar(0.5f);
        VFX.instance.prompt.responder(1);
        Cena.Rodar(0.5f);
        Assert.Equal("All upgrades already are in start level.", VFX.instance.prompt.texto.text);
        Assert.Equal(2, Energia.instance.resetsQtd);
    }
}
