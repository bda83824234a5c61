/*
 * Drives an in-game upgrade and loadout menu: the player picks weapons per category, buys upgrade
 * levels, heals the ship, buys drones and resets levels, and the menu also holds the pause,
 * options and controls screens. Choices go into the LevelUp singleton's jagged arrays, indexed
 * [weapon type][weapon][upgrade], and equipar then creates or replaces the weapon prefabs under
 * GM.instance.Nave.ArmasEquipadas. Opening the menu saves Time.timeScale and sets it to 0, so
 * every tween here uses SetUpdate(true) to keep running. In classic arcade mode (levelUpMode == 1)
 * the regular weapon grid is hidden and a fixed layout for the ship's own weapons is used. init
 * must run before any upgrade row is drawn, because it builds the sprite table those rows read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Nearly all UI lookups go through transform.Find by child name plus GetChild by index, so the
/// prefab hierarchy's names and child order are part of this class's contract: a renamed child
/// makes Find return null and the next GetComponent throws NullReferenceException.
/// </summary>
public class UIUpgradeMenu : UIMenu
{


    public GameObject TextoInfo;
    public GameObject quadroWave;
    public GameObject levelUpAnim;
    public GameObject botaoReset;
    public ParticleSystem repairAnim;
    public ParticleSystem comprarDroneAnim;
    public GameObject pacoteDrone;
    /// <summary>
    /// Prefab placed in the auxiliary slot (ArmasEquipadas[2]) by equipar whenever that slot has no
    /// child.
    /// </summary>
    public HabilidadeAux habildiadeAux;
    public GameObject menuArcadeClassico, menuArcadeClassicoArmas, menuArcadeClassicoStats, menuPauseControles, menuOpcoes, menuOpcoesLinhas, menuPause;


    public AudioClip levelUpSFX;
    public AudioClip selecionarArmaSFX;
    public AudioClip droneDeploySFX;
    public AudioClip proximoBotaoSFX;
    public AudioClip erroSFX;

    /// <summary>
    /// Four icons, filled by energiaBarraAtualizarArmas from the buttons of weapon types 0, 1, 2
    /// and 4.
    /// </summary>
    public Image[] iconesLifeBarra;


    /// <summary>
    /// Each array holds the five upgrade icons of one weapon; the two digits are the type and
    /// weapon indices it gets in the imagens table built by init, so imagens23 becomes
    /// imagens[2][3].
    /// </summary>
    public Sprite[] imagens00 = new Sprite[5];
    public Sprite[] imagens01 = new Sprite[5];
    public Sprite[] imagens02 = new Sprite[5];
    public Sprite[] imagens03 = new Sprite[5];
    public Sprite[] imagens04 = new Sprite[5];

    public Sprite[] imagens10 = new Sprite[5];
    public Sprite[] imagens11 = new Sprite[5];
    public Sprite[] imagens12 = new Sprite[5];
    public Sprite[] imagens13 = new Sprite[5];
    public Sprite[] imagens14 = new Sprite[5];

    public Sprite[] imagens20 = new Sprite[5];
    public Sprite[] imagens21 = new Sprite[5];
    public Sprite[] imagens22 = new Sprite[5];
    public Sprite[] imagens23 = new Sprite[5];
    public Sprite[] imagens24 = new Sprite[5];

    public Sprite[] imagens30 = new Sprite[5];
    public Sprite[] imagens31 = new Sprite[5];
    public Sprite[] imagens32 = new Sprite[5];
    public Sprite[] imagens33 = new Sprite[5];
    public Sprite[] imagens34 = new Sprite[5];

    public Sprite[] imagens40 = new Sprite[5];
    public Sprite[] imagens41 = new Sprite[5];
    public Sprite[] imagens42 = new Sprite[5];
    public Sprite[] imagens43 = new Sprite[5];
    public Sprite[] imagens44 = new Sprite[5];

    /// <summary>
    /// Null until init runs, so atualizarUpgrades and initArcadeClassico must not be called before
    /// init.
    /// </summary>
    private Sprite[][][] imagens;

    /// <summary>
    /// Border color of an unselected weapon button, restored on a whole row before the chosen
    /// button is tinted.
    /// </summary>
    [HideInInspector]
    public Color corPadraoBordaBotao;
    public Sprite trancado;

    /// <summary>
    /// Pair {type, weapon} of the last chosen weapon; an empty array means nothing has been chosen
    /// yet, which posAbrirMenu and atualizarMenu check through Length.
    /// </summary>
    public int[] ultimaArmaSelecionada;
    public bool bloquearFecharAbrir;
    /// <summary>
    /// Start at -1 so the first info panel load never matches and always runs.
    /// </summary>
    int ultimaArmaInfoAdvSelecionada = -1, ultimoTipoInfoAdvSelecionado = -1;

    public GameObject mudarVisualNave, mudarVisualNaveBotaoEsquerda, mudarVisualNaveBotaoDireita, mudarVisualNaveSelecionada, mudarVisualNaveTroca;

    //(tipoarma | arma selecionada)
    private int[] equipados = new int[] { 0, 0, -1, -1, 0, -1 };

    /// <summary>
    /// equipados holds what is actually instantiated on the ship, and novoEquipados holds the
    /// pending choice; equipar compares the two per type and only rebuilds a slot that differs.
    /// Slots whose equipados value is -1 (types 2, 3 and 5) are skipped by that loop.
    /// </summary>
    [HideInInspector]
    public int[] novoEquipados = new int[] { 0, 0, -1, -1, 0, -1 };
    /// <summary>
    /// Time.timeScale from before the menu opened, put back on close, so a scale other than 1
    /// survives a pause.
    /// </summary>
    float timeScaleAnterior = 1f, volumeAnterior;

    /// <summary>
    /// A field rather than a local, so a weapon type outside 0–5 keeps the previous category name
    /// instead of an unassigned value.
    /// </summary>
    string categoriaNome;

    /// <summary>
    /// infoAdvCarregarUpgrade sets this to false around its call into infoAdvCarregarHabilidade so
    /// the upgrade fields it is about to fill are not blanked first.
    /// </summary>
    bool apagarUpgradeAdv = true;

    /// <summary>
    /// Copy of the consumables panel made in initArcadeClassico; stays null outside arcade mode,
    /// and atualizarConsumiveis checks for that.
    /// </summary>
    GameObject arcadeClassicoConsumiveis;

    /// <summary>
    /// Builds the sprite table, hides all upgrade slots and sets default selection borders, then
    /// syncs the life bar icons, which needs LevelUp.instance.armasEquipadas and auxSelecionado to
    /// hold valid indices already.
    /// </summary>
    public void init()
    {

        // Row index is weapon type and column index is weapon, giving
        // imagens[type][weapon][upgrade], the order used everywhere else in this class.
        imagens = new Sprite[][][] { new Sprite[][] { imagens00, imagens01, imagens02, imagens03, imagens04 },
                                   new Sprite[][] { imagens10, imagens11, imagens12, imagens13, imagens14 },
                                   new Sprite[][] { imagens20, imagens21, imagens22, imagens23, imagens24 },
                                   new Sprite[][] { imagens30, imagens31, imagens32, imagens33, imagens34 },
                                   new Sprite[][] { imagens40, imagens41, imagens42, imagens43, imagens44 }};

        // Upgrades has three rows of five slots each: row 0 the icon buttons, row 1 the buy
        // buttons and row 2 the level labels. All start hidden until a weapon is hovered or
        // chosen.
        for (int j = 0; j < 5; j++)
        {
            transform.Find("Upgrades").GetChild(0).transform.GetChild(j).gameObject.SetActive(false);
            transform.Find("Upgrades").GetChild(1).transform.GetChild(j).gameObject.SetActive(false);
            transform.Find("Upgrades").GetChild(2).transform.GetChild(j).gameObject.SetActive(false);
        }

        // Tints the border of the first button in types 0, 1, 2 and 4 with the same colors
        // escolheuArma uses, so the default weapons look selected before any click.
        transform.Find("Armas").GetChild(0).GetChild(0).GetChild(0).gameObject.GetComponent<Image>().color = Color.blue;
        transform.Find("Armas").GetChild(1).GetChild(0).GetChild(0).gameObject.GetComponent<Image>().color = Color.red;
        transform.Find("Armas").GetChild(2).GetChild(0).GetChild(0).gameObject.GetComponent<Image>().color = Color.yellow;
        transform.Find("Armas").GetChild(4).GetChild(0).GetChild(0).gameObject.GetComponent<Image>().color = new Color(0.65f, 0.23f, 1);


        // Needs the weapon buttons' sprites to be in place already, since the icons are copied
        // from them.
        energiaBarraAtualizarArmas();
    }

    /// <summary>
    /// Writes localized strings from Lingua.instance onto labels in the upgrade menu, pause menu,
    /// options and controls screens; each target is addressed by child name or index, so it must be
    /// kept in step with the hierarchy.
    /// </summary>
    public void AplicarLingua()
    {
        transform.Find("Armas").GetChild(0).Find("titulo").GetComponent<Text>().text = Lingua.instance.lingua.menuUpgradeLingua.primaria;
        transform.Find("Armas").GetChild(1).Find("titulo").GetComponent<Text>().text = Lingua.instance.lingua.menuUpgradeLingua.secundaria;
        transform.Find("Armas").GetChild(2).Find("titulo").GetComponent<Text>().text = Lingua.instance.lingua.menuUpgradeLingua.auxiliar;
        transform.Find("Armas").GetChild(3).Find("titulo").GetComponent<Text>().text = Lingua.instance.lingua.menuUpgradeLingua.upgradeNave;
        transform.Find("Armas").GetChild(4).Find("titulo").GetComponent<Text>().text = Lingua.instance.lingua.menuUpgradeLingua.habildiade;
        transform.Find("Armas").GetChild(5).Find("titulo").GetComponent<Text>().text = Lingua.instance.lingua.menuUpgradeLingua.consumivel;
        mudarVisualNave.transform.Find("titulo").GetComponent<Text>().text = Lingua.instance.lingua.menuUpgradeLingua.visual;
        // The auxiliary row's fifth child holds the drone general-upgrades title, and the same row
        // has a "deploy" button whose label is set next.
        transform.Find("Armas").GetChild(2).GetChild(4).Find("upgrades").Find("titulo").GetComponent<Text>().text = Lingua.instance.lingua.menuUpgradeLingua.droneUpgradesGerais;
        transform.Find("Armas").GetChild(2).Find("deploy").Find("deploy").GetComponent<Text>().text = Lingua.instance.lingua.menuUpgradeLingua.lancar;
        botaoReset.transform.Find("text").GetComponent<Text>().text = Lingua.instance.lingua.menuUpgradeLingua.reset;
        transform.Find("infoAdv").Find("bonusPorLevel").GetComponent<Text>().text = Lingua.instance.lingua.menuUpgradeLingua.infoAdvBonus;
        transform.Find("infoAdv").Find("valorInicial").GetComponent<Text>().text = Lingua.instance.lingua.menuUpgradeLingua.infoAdvVlrAtual;


        //MenuPause
        transform.Find("MenuPause").Find("Titulo").GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.menuPause;
        transform.Find("MenuPause").Find("Opcoes").GetChild(0).GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.opcoes;
        transform.Find("MenuPause").Find("Controles").GetChild(0).GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.controles;
        transform.Find("MenuPause").Find("Sair").GetChild(0).GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.sair;

        //MenuOpcoes
        menuOpcoes.transform.GetChild(0).Find("Titulo").GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.opcoes;

        // Option rows are matched to strings purely by sibling order, so reordering rows in the
        // hierarchy swaps their labels.
        menuOpcoesLinhas.transform.GetChild(0).Find("text").GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.lingua;
        menuOpcoesLinhas.transform.GetChild(1).Find("text").GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.mostrarPopUp;
        menuOpcoesLinhas.transform.GetChild(2).Find("text").GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.mostrarPopUpExato;
        menuOpcoesLinhas.transform.GetChild(3).Find("text").GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.tamanhoPainelVida;
        menuOpcoesLinhas.transform.GetChild(4).Find("text").GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.dinheiroInfoFade;
        menuOpcoesLinhas.transform.GetChild(5).Find("text").GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.volumeMusica;

        //menuPauseControles
        menuPauseControles.transform.GetChild(0).Find("xbox").Find("Botoes").Find("A").GetChild(0).GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.armaPrimaria;
        // The gamepad layout reuses the same action strings as the keyboard layout, so several
        // buttons show the same text.
        menuPauseControles.transform.GetChild(0).Find("xbox").Find("Botoes").Find("X").GetChild(0).GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.armaSecundaria;
        menuPauseControles.transform.GetChild(0).Find("xbox").Find("Botoes").Find("B").GetChild(0).GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.habilidade;
        menuPauseControles.transform.GetChild(0).Find("xbox").Find("Botoes").Find("Y").GetChild(0).GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.drone;

        menuPauseControles.transform.GetChild(0).Find("xbox").Find("Bumpers").Find("RB").GetChild(0).GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.habilidade;
        menuPauseControles.transform.GetChild(0).Find("xbox").Find("Bumpers").Find("RT").GetChild(0).GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.armaPrimaria;
        menuPauseControles.transform.GetChild(0).Find("xbox").Find("Bumpers").Find("LB").GetChild(0).GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.drone;
        menuPauseControles.transform.GetChild(0).Find("xbox").Find("Bumpers").Find("LT").GetChild(0).GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.armaSecundaria;
        menuPauseControles.transform.GetChild(0).Find("xbox").Find("Bumpers").Find("Start").GetChild(0).GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.pausar;

        menuPauseControles.transform.GetChild(0).Find("xbox").Find("Analogicos").Find("DirectionalPad").GetChild(0).GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.movimentacao;
        menuPauseControles.transform.GetChild(0).Find("xbox").Find("Analogicos").Find("AnalogicoR").GetChild(0).GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.mirar;
        menuPauseControles.transform.GetChild(0).Find("xbox").Find("Analogicos").Find("AnalogicoL").GetChild(0).GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.movimentacao;


        // The keyboard labels sit under a separate "Keyboard" child of the same controls screen.
        menuPauseControles.transform.GetChild(0).Find("Keyboard").Find("ESC").GetChild(0).GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.pausar;
        menuPauseControles.transform.GetChild(0).Find("Keyboard").Find("Setas").Find("text").GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.movimentacao;
        menuPauseControles.transform.GetChild(0).Find("Keyboard").Find("CTRL").GetChild(0).GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.armaPrimaria;
        menuPauseControles.transform.GetChild(0).Find("Keyboard").Find("ALT").GetChild(0).GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.armaSecundaria;
        menuPauseControles.transform.GetChild(0).Find("Keyboard").Find("Espaco").GetChild(0).GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.habilidade;
        menuPauseControles.transform.GetChild(0).Find("Keyboard").Find("F").GetChild(0).GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.drone;
        menuPauseControles.transform.GetChild(0).Find("Keyboard").Find("Shift").GetChild(0).GetComponent<Text>().text = Lingua.instance.lingua.menuPauseLingua.ativarMira;
    }

    /// <summary>
    /// Refreshes everything that depends on money, levels or mode: locked icons, the arcade or
    /// ship-preview panel, the reset counter, consumable prices, life bar icons, and the upgrade
    /// row of the last chosen weapon.
    /// </summary>
    public void atualizarMenu()
    {
        // Any weapon LevelUp marks inactive gets the locked sprite; active ones keep their own
        // sprite, which is only set by the prefab, so a weapon unlocked later keeps the locked
        // image here.
        for (int i = 0; i < LevelUp.instance.armasAtivas.Length; i++)
            for (int j = 0; j < LevelUp.instance.armasAtivas[i].Length; j++)
                if (!LevelUp.instance.armasAtivas[i][j])
                    transform.Find("Armas").GetChild(i).GetChild(j).GetComponent<Image>().sprite = trancado;

        // The else below belongs to this if: arcade mode updates its level labels, and any other
        // mode shows the current ship model's sprite in the preview.
        if (GM.instance.levelUpMode == 1)
            updateArcadeClassico();

        //troca de nave
        else mudarVisualNaveSelecionada.GetComponent<Image>().sprite = GM.instance.Nave.tipoNaveModelos[GM.instance.Nave.naveModelo].GetComponent<SpriteRenderer>().sprite;

        //Resets
        botaoReset.transform.Find("qtd").GetComponent<Text>().text = "x" + Energia.instance.resetsQtd;
        // Only disables the button; nothing in this method turns it back on when resets become
        // available again.
        if (Energia.instance.resetsQtd <= 0) botaoReset.GetComponent<Button>().interactable = false;

        Energia.instance.atualizarLeveis();
        atualizarConsumiveis();

        if (GM.instance.levelUpMode == 1)
            menuArcadeClassico.transform.Find("Level").GetComponent<Text>().text = "Level " + GM.instance.Nave.naveLevel;
        energiaBarraAtualizarArmas();

        VFX.instance.atualizarDinheiroInfo();

        // Redraws the last chosen weapon's upgrade row so prices and buy-button states follow the
        // money that may have changed.
        if (ultimaArmaSelecionada.Length != 0) atualizarUpgrades(ultimaArmaSelecionada);
    }

    /// <summary>
    /// Handles a click on a weapon button: locked weapons only play the error sound, otherwise the
    /// choice is recorded in LevelUp, highlighted, and equipped on the ship at once.
    /// </summary>
    public void escolheuArma(BotaoIndex botao)
    {
        int tipoArma = botao.armaTipo, arma = botao.arma;

        // Checked before anything is recorded, so a locked weapon never becomes
        // ultimaArmaSelecionada or armaSelecionadaParaUpgrade.
        if (!LevelUp.instance.armasAtivas[tipoArma][arma])
        {
            SFX.instance.tocarSFX(erroSFX, 1f, 1f, 6);
            return;
        }

        // Must come before equipar: it sets armaSelecionadaParaUpgrade, which comprarArma reads to
        // know which weapon a buy button applies to.
        validarEquipar(tipoArma, arma);

        // The wave effect is parented to the clicked button, so scale and position are reset to
        // sit exactly on it.
        GameObject quadro = Instantiate(quadroWave, botao.transform);
        quadro.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        quadro.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);

        Color quadroColor;
        switch (tipoArma)
        {
            case 0: quadroColor = Color.blue; break;
            case 1: quadroColor = Color.red; break;
            case 2: quadroColor = Color.yellow; break;
            case 3: quadroColor = Color.green; break;
            case 4: quadroColor = new Color(0.65f, 0.23f, 1f); break;
            case 5: quadroColor = new Color(1, 0.6f, 0.22f); break;

            default: quadroColor = Color.white; break;
        }

        // Clears the border of every button in this type's row before tinting the chosen one, so
        // only one stays highlighted; the row length comes from armasAtivas[tipoArma].
        for (int w = 0; w < LevelUp.instance.armasAtivas[tipoArma].Length; w++)
            transform.Find("Armas").GetChild(tipoArma).GetChild(w).GetChild(0).gameObject.GetComponent<Image>().color = corPadraoBordaBotao;

        transform.Find("Armas").GetChild(tipoArma).GetChild(arma).GetChild(0).gameObject.GetComponent<Image>().color = quadroColor;

        // Only updates the pending choice; equipar below compares it with equipados to decide
        // whether the ship's slot must be rebuilt.
        novoEquipados[tipoArma] = arma;

        ParticleSystem.MainModule main = quadro.GetComponent<ParticleSystem>().main;
        main.startColor = quadroColor;

        // Auxiliary weapons are tracked through auxSelecionado instead of the equipados diff, and
        // colorirAux also enables the deploy button.
        if (tipoArma == 2) { LevelUp.instance.auxSelecionado = arma; colorirAux(arma); }

        // For type 2 this changes nothing in the loop, because equipados[2] stays -1; it only
        // creates the habildiadeAux prefab if slot 2 is empty.
        equipar();

    }

    /// <summary>
    /// Stores one choice in three places that must agree: this menu's last choice, the type's
    /// equipped weapon, and the pair comprarArma buys upgrades for.
    /// </summary>
    void validarEquipar(int armaTipo, int arma)
    {
        // A fresh array each time, which also makes Length nonzero from the first choice on.
        ultimaArmaSelecionada = new int[2] { armaTipo, arma };

        LevelUp.instance.armasEquipadas[armaTipo] = arma;
        LevelUp.instance.armaSelecionadaParaUpgrade[0] = armaTipo;
        LevelUp.instance.armaSelecionadaParaUpgrade[1] = arma;
    }

    public void aparecerUpgrades(BotaoIndex botao)
    {
        carregarUpgrades(botao, true);
    }

    public void desaparecerUpgrades(BotaoIndex botao)
    {
        carregarUpgrades(botao, false);
    }

    /// <summary>
    /// Shared by hover in (aparecer true) and hover out: first redraws the upgrade rows for the
    /// hovered weapon, then slides the three rows on or off screen with staggered DOTween moves.
    /// </summary>
    public void carregarUpgrades(BotaoIndex botao, bool aparecer)
    {
        // Redraws for the hovered weapon, not for ultimaArmaSelecionada, so hovering previews
        // another weapon's upgrades without changing what comprarArma buys.
        atualizarUpgrades(new int[2] { botao.armaTipo, botao.arma });

        if (aparecer)
        {
            // Copies the hovered weapon's indices onto the icon and buy buttons so later click and
            // info handlers know which weapon each slot refers to.
            for (int i = 0; i < 5; i++)
            {
                transform.Find("Upgrades").GetChild(0).GetChild(i).GetComponent<BotaoIndex>().armaTipo = botao.armaTipo;
                transform.Find("Upgrades").GetChild(0).GetChild(i).GetComponent<BotaoIndex>().arma = botao.arma;
                transform.Find("Upgrades").GetChild(1).GetChild(i).GetComponent<BotaoIndex>().armaTipo = botao.armaTipo;
                transform.Find("Upgrades").GetChild(1).GetChild(i).GetComponent<BotaoIndex>().arma = botao.arma;

                // Checks upgrade slot 0 for every i, so all five slots animate in only when the
                // weapon's first upgrade exists (level >= 0); hidden slots move too but are
                // inactive.
                if (LevelUp.instance.armasLevel[botao.armaTipo][botao.arma][0] >= 0)
                {
                    GameObject obj = transform.Find("Upgrades").GetChild(0).GetChild(i).gameObject;
                    // DOKill stops any running slide first; otherwise a hide tween still in flight
                    // would keep moving the slot after its start position is reset.
                    obj.GetComponent<RectTransform>().DOKill();
                    obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(obj.GetComponent<RectTransform>().anchoredPosition.x, 100);
                    // Delays grow per slot, so slot 4 starts after 0.4 s here, 1.2 s for the buy
                    // row and 0.8 s for the level labels, giving a cascade from left to right.
                    obj.GetComponent<RectTransform>().DOAnchorPosY(50f, 0.3f).SetDelay(i * 0.1f).SetUpdate(true);

                    obj = transform.Find("Upgrades").GetChild(1).GetChild(i).gameObject;
                    obj.GetComponent<RectTransform>().DOKill();
                    obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(obj.GetComponent<RectTransform>().anchoredPosition.x, -25);
                    // The buy row starts 25 units below and rises to 0, while the icon and label
                    // rows drop from 100 to 50 and 3.
                    obj.GetComponent<RectTransform>().DOAnchorPosY(0, 0.3f).SetDelay(0f + (i * 0.3f)).SetUpdate(true);

                    obj = transform.Find("Upgrades").GetChild(2).GetChild(i).gameObject;
                    obj.GetComponent<RectTransform>().DOKill();
                    obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(obj.GetComponent<RectTransform>().anchoredPosition.x, 100);
                    obj.GetComponent<RectTransform>().DOAnchorPosY(3f, 0.3f).SetDelay(i * 0.2f).SetUpdate(true);
                }

            }
        }
        else
        {
            // Sends all three rows back to their off-screen start positions with much shorter
            // staggers (up to 0.3 s on the buy row), so hiding is quicker than showing.
            for (int i = 0; i < 5; i++)
            {
                GameObject obj = transform.Find("Upgrades").GetChild(0).GetChild(i).gameObject;
                obj.GetComponent<RectTransform>().DOKill();
                obj.GetComponent<RectTransform>().DOAnchorPosY(100f, 0.3f).SetDelay(0f + (i * 0.025f)).SetUpdate(true);

                obj = transform.Find("Upgrades").GetChild(1).GetChild(i).gameObject;
                obj.GetComponent<RectTransform>().DOKill();
                obj.GetComponent<RectTransform>().DOAnchorPosY(-25f, 0.3f).SetDelay(0f + (i * 0.075f)).SetUpdate(true);

                obj = transform.Find("Upgrades").GetChild(2).GetChild(i).gameObject;
                obj.GetComponent<RectTransform>().DOKill();
                obj.GetComponent<RectTransform>().DOAnchorPosY(100f, 0.3f).SetDelay(i * 0.05f).SetUpdate(true);
            }
        }


    }

    /// <summary>
    /// Gives the auxiliary button at indice a yellow border and the other three the default border;
    /// the default -1 clears them all and also disables the deploy button.
    /// </summary>
    void colorirAux(int indice = -1)
    {
        // Only four auxiliary buttons are colored here; further children of that row, such as the
        // drone upgrades panel, are left alone.
        for (int i = 0; i < 4; i++)
        {
            if (i == indice) VFX.instance.upgradeMenu.GetComponent<UIUpgradeMenu>().transform.Find("Armas").GetChild(2).GetChild(i).GetChild(0).GetComponent<Image>().color = Color.yellow;
            else VFX.instance.upgradeMenu.GetComponent<UIUpgradeMenu>().transform.Find("Armas").GetChild(2).GetChild(i).GetChild(0).GetComponent<Image>().color = corPadraoBordaBotao;
        }

        // The deploy button can be pressed only while an auxiliary weapon is selected.
        if (indice >= 0)
            VFX.instance.upgradeMenu.GetComponent<UIUpgradeMenu>().transform.Find("Armas").GetChild(2).Find("deploy").GetComponent<Button>().interactable = true;
        else VFX.instance.upgradeMenu.GetComponent<UIUpgradeMenu>().transform.Find("Armas").GetChild(2).Find("deploy").GetComponent<Button>().interactable = false;
    }

    /// <summary>
    /// Fills the five upgrade slots of weapon arma = {type, weapon}: a slot is shown when its level
    /// is &gt;= 0, its label shows the level or "---" at 0, and its buy button shows the current
    /// price until the level reaches the cap in upgradesValores[...][2].
    /// </summary>
    public void atualizarUpgrades(int[] arma)
    {
        // Type 5 is handled as consumables, and no upgrade rows are drawn for it or any higher
        // type.
        if (arma[0] >= 5) return;

        for (int i = 0; i < 5; i++)
        {
            // A level below 0 marks an upgrade that does not exist for this weapon, so all three
            // parts of the slot are hidden.
            if (LevelUp.instance.armasLevel[arma[0]][arma[1]][i] >= 0)
            {
                transform.Find("Upgrades").transform.GetChild(0).GetChild(i).gameObject.SetActive(true);
                transform.Find("Upgrades").transform.GetChild(2).GetChild(i).gameObject.SetActive(true);

                // Level 0 shows "---" instead of a number; for example level 3 shows the localized
                // level word followed by 3.
                if (LevelUp.instance.armasLevel[arma[0]][arma[1]][i] > 0)
                    transform.Find("Upgrades").transform.GetChild(2).GetChild(i).GetComponent<Text>().text = Lingua.instance.lingua.menuUpgradeLingua.nivel + " " + LevelUp.instance.armasLevel[arma[0]][arma[1]][i];
                else
                    transform.Find("Upgrades").transform.GetChild(2).GetChild(i).GetComponent<Text>().text = "---";

                // Index 2 of the upgrade's value row is the maximum level: with level 3 and cap 5
                // the buy button appears with precoAtual's price, and at 5 it is hidden.
                if (LevelUp.instance.armasLevel[arma[0]][arma[1]][i] < LevelUp.instance.upgradesValores[arma[0]][arma[1]][i][2])
                {
                    transform.Find("Upgrades").transform.GetChild(1).GetChild(i).gameObject.SetActive(true);

                    transform.Find("Upgrades").transform.GetChild(1).GetChild(i).transform.Find("Text").GetComponent<Text>().text = "$" + LevelUp.instance.precoAtual(arma[0], arma[1], i).ToString();
                }
                else transform.Find("Upgrades").transform.GetChild(1).GetChild(i).gameObject.SetActive(false);

                // Reads the sprite table built by init, so this throws if init has not run yet.
                transform.Find("Upgrades").transform.GetChild(0).GetChild(i).GetComponent<Image>().sprite = imagens[arma[0]][arma[1]][i];
            }
            else
            {
                transform.Find("Upgrades").transform.GetChild(0).GetChild(i).gameObject.SetActive(false);
                transform.Find("Upgrades").transform.GetChild(1).GetChild(i).gameObject.SetActive(false);
                transform.Find("Upgrades").transform.GetChild(2).GetChild(i).gameObject.SetActive(false);
            }

            //tratar se pode comprar ou não, baseado no dinheiro
            if (LevelUp.instance.armasLevel[arma[0]][arma[1]][i] < LevelUp.instance.upgradesValores[arma[0]][arma[1]][i][2])
            {
                // Runs for every slot below its cap, including hidden ones, and disables the buy
                // button while the price is above GM.instance.dinheiro; a price equal to the money
                // still allows buying, matching comprarArma's >= test.
                if (LevelUp.instance.precoAtual(arma[0], arma[1], i) > GM.instance.dinheiro)
                    transform.Find("Upgrades").transform.GetChild(1).GetChild(i).GetComponent<Button>().interactable = false;
                else transform.Find("Upgrades").transform.GetChild(1).GetChild(i).GetComponent<Button>().interactable = true;
            }
        }
    }

    public void MoveGuiElementCallBack(float novoVlr)
    {

    }

    /// <summary>
    /// Rebuilds the ship's weapon slots from novoEquipados: for types 0–4 that are in use, it
    /// destroys the current child weapon and instantiates the chosen prefab; force rebuilds even
    /// when nothing changed.
    /// </summary>
    public void equipar(bool force = false)
    {
        // Type 5 is never visited, and types with equipados -1 are skipped by the test below.
        for (int tipoArma = 0; tipoArma < 5; tipoArma++)
        {

            //se não tiver equipado, pular
            if (equipados[tipoArma] < 0) continue;

            // Unchanged slots are left alone unless force is set, so reopening the menu does not
            // reset running weapons.
            if (novoEquipados[tipoArma] != equipados[tipoArma] || force)
            {
                // Recorded before the old weapon is destroyed, so the next call sees this slot as
                // up to date.
                equipados[tipoArma] = novoEquipados[tipoArma];

                //deletar a arma equipada primeiro
                if (GM.instance.Nave.ArmasEquipadas[tipoArma].transform.childCount > 0)
                    GM.instance.Nave.ArmasEquipadas[tipoArma].transform.GetChild(0).GetComponent<Habilidade>().Destruir();

                // Prefabs come from LevelUp.instance.habilidades[type][weapon] and are parented to
                // the ship's slot, with position and rotation zeroed so they sit on it.
                GameObject habb = Instantiate(LevelUp.instance.habilidades[tipoArma][novoEquipados[tipoArma]].gameObject, GM.instance.Nave.ArmasEquipadas[tipoArma].transform);
                habb.transform.localPosition = Vector3.zero;
                habb.transform.localRotation = Quaternion.Euler(0, 0, 0);

                // Only the primary and secondary weapons get the ship as host.
                if (tipoArma < 2) habb.GetComponent<Habilidade>().host = GM.instance.Nave.gameObject;

            }
        }

        // Fills the auxiliary slot with habildiadeAux when it has no child, whatever the loop
        // above did.
        if (GM.instance.Nave.ArmasEquipadas[2].transform.childCount <= 0) { GameObject habb = Instantiate(habildiadeAux.gameObject, GM.instance.Nave.ArmasEquipadas[2].transform); habb.transform.localPosition = Vector3.zero; habb.transform.localRotation = Quaternion.Euler(0, 0, 0); }
        energiaBarraAtualizarArmas();
    }

    /// <summary>
    /// Runs after the menu opens: selects a first button for controller navigation, pauses the
    /// game, lowers the music, calls Energia's escotilhaCooldown with false, and refreshes the
    /// whole menu.
    /// </summary>
    override public void posAbrirMenu()
    {

        // With no weapon chosen yet, focus goes to the first weapon button of the active layout;
        // otherwise the last weapon's upgrade row is redrawn.
        if (ultimaArmaSelecionada.Length == 0)
        {
            if (GM.instance.levelUpMode == 1)
                transform.Find("arcadeClassico").Find("arcadeClassicoArmas").GetChild(0).GetChild(0).GetComponent<Button>().Select();
            else
                transform.Find("Armas").GetChild(0).GetChild(0).GetComponent<Button>().Select();
        }
        else
            atualizarUpgrades(ultimaArmaSelecionada);

        // Saved before the pause so posFecharMenu can restore the exact prior scale.
        timeScaleAnterior = Time.timeScale;

        Time.timeScale = 0f;

        // Music drops to a tenth of its normal level: with volumeMusicaOriginal 0.8 and
        // volumeMusica 1 it plays at 0.08 until close sets it back to 0.8.
        SFX.instance.audioSourceMusica.volume = (SFX.instance.volumeMusicaOriginal / 10) * SFX.instance.volumeMusica;

        Energia.instance.escotilhaCooldown(false);

        // Called last, after the pause, so prices and levels drawn reflect the state at the moment
        // of opening.
        atualizarMenu();

    }

    /// <summary>
    /// Undoes posAbrirMenu: restores time scale and music volume, equips the pending weapons, calls
    /// escotilhaCooldown with true, then refreshes levels and life bar icons.
    /// </summary>
    override public void posFecharMenu()
    {
        Time.timeScale = timeScaleAnterior;
        SFX.instance.audioSourceMusica.volume = (SFX.instance.volumeMusicaOriginal) * SFX.instance.volumeMusica;

        // Weapon prefabs are swapped only here or on a weapon click, after the time scale has been
        // restored.
        equipar();
        Energia.instance.escotilhaCooldown(true);

        Energia.instance.atualizarLeveis();
        energiaBarraAtualizarArmas();
    }

    /// <summary>
    /// Copies the sprites of the equipped weapon buttons to the four life bar icons, indexing the
    /// weapon grid by armasEquipadas, so those values must be valid child indices.
    /// </summary>
    public void energiaBarraAtualizarArmas()
    {
        iconesLifeBarra[0].sprite = transform.Find("Armas").GetChild(0).GetChild(LevelUp.instance.armasEquipadas[0]).GetComponent<Image>().sprite;
        iconesLifeBarra[1].sprite = transform.Find("Armas").GetChild(1).GetChild(LevelUp.instance.armasEquipadas[1]).GetComponent<Image>().sprite;
        // The auxiliary icon follows auxSelecionado rather than armasEquipadas[2].
        iconesLifeBarra[2].sprite = transform.Find("Armas").GetChild(2).GetChild(LevelUp.instance.auxSelecionado).GetComponent<Image>().sprite;
        iconesLifeBarra[3].sprite = transform.Find("Armas").GetChild(4).GetChild(LevelUp.instance.armasEquipadas[4]).GetComponent<Image>().sprite;
    }

    /// <summary>
    /// Plays the level-up sound and spawns the level-up animation over the upgrade slot with the
    /// same index.
    /// </summary>
    public void levelUpEfeito(int index)
    {
        SFX.instance.tocarSFX(levelUpSFX, 1f, 0.2f, 6);
        // The position comes from the matching child of Upgrades/levelup, so that container needs
        // at least as many children as there are upgrade slots.
        Instantiate(levelUpAnim, transform.Find("Upgrades").Find("levelup").GetChild(index).transform.position, Quaternion.identity);

    }

    /// <summary>
    /// Fills the info panel for a weapon: icon, name, description and category text, each typed in
    /// with DOText; when apagarUpgradeAdv is true it also clears the upgrade fields.
    /// </summary>
    public void infoAdvCarregarHabilidade(BotaoIndex botao)
    {
        int tipoArma = botao.armaTipo, arma = botao.arma;
        // Hovering the same weapon again does nothing, which keeps the typing animations from
        // restarting; this also skips the clearing below.
        if (ultimoTipoInfoAdvSelecionado == tipoArma && ultimaArmaInfoAdvSelecionada == arma) return;

        ultimaArmaInfoAdvSelecionada = arma;
        ultimoTipoInfoAdvSelecionado = tipoArma;

        transform.Find("infoAdv").Find("icone").GetComponent<Image>().sprite = transform.Find("Armas").GetChild(tipoArma).GetChild(arma).GetComponent<Image>().sprite;
        // The icon is shrunk to 0.1 and scaled back to 1 over one second as a pop-in.
        transform.Find("infoAdv").Find("icone").transform.localScale = new Vector2(0.1f, 0.1f);
        transform.Find("infoAdv").Find("icone").DOScale(new Vector2(1, 1), 1f).SetUpdate(true);

        string nome = Lingua.instance.lingua.nomeArmas[tipoArma][arma], descricao = Lingua.instance.lingua.descricaoArmas[tipoArma][arma];
        // An empty localized name or description is replaced by the "unavailable" string.
        if (nome == string.Empty) nome = Lingua.instance.lingua.menuUpgradeLingua.indisponivel;
        if (descricao == string.Empty) descricao = Lingua.instance.lingua.menuUpgradeLingua.indisponivel;

        transform.Find("infoAdv").Find("nome").Find("text").GetComponent<Text>().DOText(nome, 2f).SetUpdate(true);

        transform.Find("infoAdv").Find("descricao").Find("text").GetComponent<Text>().DOText(descricao, 2f).SetUpdate(true);

        // Category text follows the weapon type, using the same labels AplicarLingua puts on the
        // row titles.
        switch (tipoArma)
        {
            case 0: categoriaNome = Lingua.instance.lingua.menuUpgradeLingua.primaria; break;
            case 1: categoriaNome = Lingua.instance.lingua.menuUpgradeLingua.secundaria; break;
            case 2: categoriaNome = Lingua.instance.lingua.menuUpgradeLingua.auxiliar; break;
            case 3: categoriaNome = Lingua.instance.lingua.menuUpgradeLingua.upgradeNave; break;
            case 4: categoriaNome = Lingua.instance.lingua.menuUpgradeLingua.habildiade; break;
            case 5: categoriaNome = Lingua.instance.lingua.menuUpgradeLingua.consumivel; break;
        }

        transform.Find("infoAdv").Find("tipo").Find("text").GetComponent<Text>().DOText(categoriaNome, 2f).SetUpdate(true);


        // The upgrade fields are cleared over 0.1 s so an old upgrade's text does not stay beside
        // a newly hovered weapon.
        if (apagarUpgradeAdv)
        {
            transform.Find("infoAdv").Find("descricaoUpgrade").Find("text").GetComponent<Text>().DOText(string.Empty, 0.1f).SetUpdate(true);
            transform.Find("infoAdv").Find("bonusPorLevel").Find("text").GetComponent<Text>().DOText(string.Empty, 0.1f).SetUpdate(true);
            transform.Find("infoAdv").Find("valorInicial").Find("text").GetComponent<Text>().DOText(string.Empty, 0.1f).SetUpdate(true);
        }
    }

    /// <summary>
    /// Fills the info panel for one upgrade: loads the weapon part without clearing, then splits
    /// the localized upgrade text on '|' into description, current value and per-level bonus,
    /// replacing *vlr* and *ativo* markers with values from LevelUp.
    /// </summary>
    public void infoAdvCarregarUpgrade(BotaoIndex botao)
    {
        // The flag is restored at once, so only this call skips the clearing.
        apagarUpgradeAdv = false;
        infoAdvCarregarHabilidade(botao);
        apagarUpgradeAdv = true;

        // The three parts read as [description, current value, bonus per level]; for
        // "Damage|*vlr*|*vlr*" with current value 12 and bonus 2 the panel shows "Damage", "12"
        // and "+2".
        string[] partes = Lingua.instance.lingua.descricaoUpgrades[botao.armaTipo][botao.arma][botao.upgrade].Split('|');

        transform.Find("infoAdv").Find("valorInicial").Find("text").GetComponent<Text>().color = new Color(0.55f, 0.62f, 1f);
        transform.Find("infoAdv").Find("bonusPorLevel").Find("text").GetComponent<Text>().color = new Color(0.15f, 1f, 0f);

        // An empty description means no text for this upgrade, so dash placeholders fill all three
        // parts.
        if (partes[0] == string.Empty)
        {
            partes = new string[3];
            partes[0] = "---";
            partes[1] = "-";
            partes[2] = "-";
        }


        transform.Find("infoAdv").Find("descricaoUpgrade").Find("text").GetComponent<Text>().DOText(partes[0], 1f).SetUpdate(true);

        string vlr = partes[1];
        // Any *vlr* marker in the current value part becomes upgradeVlrAtual for this type, weapon
        // and upgrade.
        vlr = vlr.Replace("*vlr*", LevelUp.instance.upgradeVlrAtual(botao.armaTipo, botao.arma, botao.upgrade).ToString());

        // *ativo* marks an on/off upgrade: a current value of 1 or more shows the localized
        // "enabled" in blue, anything lower shows "disabled" in red.
        if (vlr.IndexOf("*ativo*") >= 0)
        {
            if (LevelUp.instance.upgradeVlrAtual(botao.armaTipo, botao.arma, botao.upgrade) >= 1)
            {
                vlr = vlr.Replace("*ativo*", Lingua.instance.lingua.menuUpgradeLingua.ativado);
                transform.Find("infoAdv").Find("valorInicial").Find("text").GetComponent<Text>().color = new Color(0.55f, 0.62f, 1f);
            }
            else
            {
                vlr = vlr.Replace("*ativo*", Lingua.instance.lingua.menuUpgradeLingua.desativado);
                transform.Find("infoAdv").Find("valorInicial").Find("text").GetComponent<Text>().color = new Color(1f, 0.3f, 0.3f);
            }
        }

        transform.Find("infoAdv").Find("valorInicial").Find("text").GetComponent<Text>().DOText(vlr, 1f).SetUpdate(true);

        string valorPorLevel = partes[2];
        // Index 1 of the upgrade's value row is the per-level bonus; only values >= 0 get a "+"
        // prefix, so -0.5 shows as "-0.5" and 0 as "+0".
        if (LevelUp.instance.upgradesValores[botao.armaTipo][botao.arma][botao.upgrade][1] >= 0)
            valorPorLevel = "+" + valorPorLevel.Replace("*vlr*", LevelUp.instance.upgradesValores[botao.armaTipo][botao.arma][botao.upgrade][1].ToString());
        else valorPorLevel = valorPorLevel.Replace("*vlr*", LevelUp.instance.upgradesValores[botao.armaTipo][botao.arma][botao.upgrade][1].ToString());

        // In the bonus part *ativo* is replaced by the localized "activation" text instead of a
        // status.
        valorPorLevel = valorPorLevel.Replace("*ativo*", Lingua.instance.lingua.menuUpgradeLingua.ativacao);

        transform.Find("infoAdv").Find("bonusPorLevel").Find("text").GetComponent<Text>().DOText(valorPorLevel, 1f).SetUpdate(true);
    }

    /// <summary>
    /// Buys one level of upgrade botao.upgrade for the weapon stored in
    /// LevelUp.armaSelecionadaParaUpgrade, charging precoAtual, then redraws the row, the info
    /// panel and the level-up effect.
    /// </summary>
    public void comprarArma(BotaoIndex botao)
    {
        // The weapon comes from the last chosen weapon, not from the button, so a weapon must be
        // chosen through escolheuArma before buying.
        int tipoArma = LevelUp.instance.armaSelecionadaParaUpgrade[0], arma = LevelUp.instance.armaSelecionadaParaUpgrade[1];
        // An upgrade already at its cap (value row index 2) returns before any money is spent.
        if (LevelUp.instance.armasLevel[tipoArma][arma][botao.upgrade] >= LevelUp.instance.upgradesValores[tipoArma][arma][botao.upgrade][2])
            return;

        // Equal money and price is enough: 100 money buys a 100 upgrade and leaves 0.
        if (GM.instance.dinheiro >= LevelUp.instance.precoAtual(tipoArma, arma, botao.upgrade))
        {
            GM.instance.ganharDinheiro(-LevelUp.instance.precoAtual(tipoArma, arma, botao.upgrade));
            LevelUp.instance.levelUp(tipoArma, arma, botao.upgrade);
            atualizarUpgrades(new int[2] { tipoArma, arma });
            infoAdvCarregarUpgrade(botao);
            levelUpEfeito(botao.upgrade);

            // At the cap atualizarUpgrades has just hidden the buy button, so focus moves to the
            // upgrade's icon button to keep controller navigation on an active control.
            if (LevelUp.instance.armasLevel[tipoArma][arma][botao.upgrade] >= LevelUp.instance.upgradesValores[tipoArma][arma][botao.upgrade][2])
            {
                transform.Find("Upgrades").GetChild(0).GetChild(botao.upgrade).GetComponent<Button>().Select();
            }

            // Below the cap but with the next price now above the money, the buy button was just
            // disabled, so focus also moves to the icon button.
            if (LevelUp.instance.upgradesValores[tipoArma][arma][botao.upgrade][2] > LevelUp.instance.armasLevel[tipoArma][arma][botao.upgrade])
            {
                if (LevelUp.instance.precoAtual(tipoArma, arma, botao.upgrade) > GM.instance.dinheiro)
                {
                    transform.Find("Upgrades").GetChild(0).GetChild(botao.upgrade).GetComponent<Button>().Select();
                }
            }

        }
        else
        {
            Debug.Log("Não tem dinheiro!");
        }
    }

    /// <summary>
    /// Fully restores the ship's life for the consumable price, rejecting the purchase with an
    /// error sound when money is short or life is already at maximum.
    /// </summary>
    public void curarNave(BotaoIndex botao)
    {
        // Price is read for type 5 and weapon botao.arma, with upgrade index 0.
        if (LevelUp.instance.precoAtual(5, botao.arma, 0) > GM.instance.dinheiro || GM.instance.Nave.GetComponent<Nave>().life >= GM.instance.Nave.GetComponent<Nave>().lifeMaximo)
        {
            SFX.instance.tocarSFX(erroSFX, 1f, 1f, 0);
            return;
        }

        GM.instance.ganharDinheiro(-LevelUp.instance.precoAtual(5, botao.arma, 0));
        Instantiate(repairAnim.gameObject, botao.transform.position, repairAnim.transform.rotation);

        // Sets life straight to maximum whatever the current amount, so healing at 1 life costs
        // the same as at 90 percent.
        GM.instance.Nave.GetComponent<Nave>().life = GM.instance.Nave.GetComponent<Nave>().lifeMaximo;

        LevelUp.instance.armasLevel[botao.armaTipo][botao.arma][0]++; //esse kra trackeia as vezes q usou o reparo
        Energia.instance.atualizarBarraLife();
        // Redraws consumable prices right after the counter above is raised, so any price
        // precoAtual derives from it shows at once.
        atualizarConsumiveis();
    }

    /// <summary>
    /// Buys a drone: rejects with an error sound if the price is above the money, otherwise charges
    /// it, plays the drone animation, calls Energia.usarDrone with -1 and raises the purchase
    /// counter.
    /// </summary>
    public void comprarDrone(BotaoIndex botao)
    {
        // Same >= money rule as the other purchases: a price equal to the money is accepted.
        if (LevelUp.instance.precoAtual(botao.armaTipo, botao.arma, 0) > GM.instance.dinheiro)
        {
            SFX.instance.tocarSFX(erroSFX, 1f, 1f, 6);
            return;
        }

        GM.instance.ganharDinheiro(-LevelUp.instance.precoAtual(botao.armaTipo, botao.arma, 0));
        Instantiate(comprarDroneAnim.gameObject, botao.transform.position, comprarDroneAnim.transform.rotation);

        Energia.instance.usarDrone(-1);

        // Upgrade index 0 of this consumable counts purchases, as with healing, and prices are
        // redrawn next.
        LevelUp.instance.armasLevel[botao.armaTipo][botao.arma][0]++;
        atualizarConsumiveis();
    }

    /// <summary>
    /// Writes the three consumable prices (type 5, items 0–2) into the arcade copy of the panel in
    /// arcade mode or into the regular grid otherwise.
    /// </summary>
    public void atualizarConsumiveis()
    {
        if (GM.instance.levelUpMode == 1)
        {
            // Before initArcadeClassico has created the copy there is nothing to update, so this
            // returns quietly.
            if (arcadeClassicoConsumiveis == null) return;

            for (int j = 0; j < 3; j++)
            {
                arcadeClassicoConsumiveis.transform.Find("precos").GetChild(j).GetComponent<Text>().text = "$" + LevelUp.instance.precoAtual(5, j, 0).ToString();
            }
        }
        else
        {
            for (int j = 0; j < 3; j++)
            {
                transform.Find("Armas").GetChild(5).Find("precos").GetChild(j).GetComponent<Text>().text = "$" + LevelUp.instance.precoAtual(5, j, 0).ToString();
            }
        }
    }

    /// <summary>
    /// Switches the menu to the classic arcade layout: hides the regular grid, copies the
    /// consumables panel, fills weapon and stats panels from the ship model's default weapons, then
    /// shows the arcade menu and writes its level labels.
    /// </summary>
    public void initArcadeClassico()
    {
        transform.Find("Armas").gameObject.SetActive(false);
        transform.Find("Upgrades").gameObject.SetActive(false);

        // Copies the regular consumables panel (Armas child 5), so the arcade menu keeps the same
        // buttons and "precos" labels that atualizarConsumiveis updates.
        arcadeClassicoConsumiveis = Instantiate(transform.Find("Armas").GetChild(5).gameObject, menuArcadeClassico.transform.Find("Consumiveis"));
        // The position is set on the "Consumiveis" container, not on the copy.
        menuArcadeClassico.transform.Find("Consumiveis").GetComponent<RectTransform>().anchoredPosition = new Vector2(-613.3f, 76.8f);

        //configurar menu de armas
        int[] tiposArmas = new int[] { 0, 1, 2, 4 };
        // The arcade weapon panel covers types 0, 1, 2 and 4, taking each weapon index from the
        // current ship model's tipoNaveArmas in the same order.
        for (int i = 0; i < 4; i++)
        {
            menuArcadeClassicoArmas.transform.Find("ArmasEquipadas").GetChild(i).GetComponent<BotaoIndex>().armaTipo = tiposArmas[i];
            menuArcadeClassicoArmas.transform.Find("ArmasEquipadas").GetChild(i).GetComponent<BotaoIndex>().arma = GM.instance.Nave.listaNaves.tiposNave[GM.instance.Nave.naveModelo].tipoNaveArmas[i];
            menuArcadeClassicoArmas.transform.Find("ArmasEquipadas").GetChild(i).GetComponent<Image>().sprite = transform.Find("Armas").GetChild(tiposArmas[i]).GetChild(GM.instance.Nave.listaNaves.tiposNave[GM.instance.Nave.naveModelo].tipoNaveArmas[i]).GetComponent<Image>().sprite;

            for (int j = 0; j < 5; j++)
            {
                // Same rule as atualizarUpgrades: a negative level hides that upgrade slot;
                // existing ones get their sprite and weapon index.
                if (LevelUp.instance.armasLevel[tiposArmas[i]][GM.instance.Nave.listaNaves.tiposNave[GM.instance.Nave.naveModelo].tipoNaveArmas[i]][j] >= 0)
                {
                    menuArcadeClassicoArmas.transform.Find("Upgrades").GetChild(i).GetChild(j).GetComponent<Image>().sprite = imagens[tiposArmas[i]][GM.instance.Nave.listaNaves.tiposNave[GM.instance.Nave.naveModelo].tipoNaveArmas[i]][j];
                    menuArcadeClassicoArmas.transform.Find("Upgrades").GetChild(i).GetChild(j).GetComponent<BotaoIndex>().arma = GM.instance.Nave.listaNaves.tiposNave[GM.instance.Nave.naveModelo].tipoNaveArmas[i];
                }
                else menuArcadeClassicoArmas.transform.Find("Upgrades").GetChild(i).GetChild(j).gameObject.SetActive(false);
            }
        }

        // Ship model switching is not offered in arcade mode.
        mudarVisualNave.SetActive(false);

        //configurar menu de stats

        int[] tiposArmasStats = new int[] { 3, 3, 2 };
        // Stats rows pair with tiposArmasStats by position: (3,0), (3,1) and (2,4), so the third
        // row shows auxiliary weapon 4's upgrades.
        int[] armaStats = new int[] { 0, 1, 4 };

        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                if (LevelUp.instance.armasLevel[tiposArmasStats[i]][armaStats[i]][j] >= 0)
                {
                    menuArcadeClassicoStats.transform.Find("Upgrades").GetChild(i).GetChild(j).GetComponent<Image>().sprite = imagens[tiposArmasStats[i]][armaStats[i]][j];
                }
                else menuArcadeClassicoStats.transform.Find("Upgrades").GetChild(i).GetChild(j).gameObject.SetActive(false);
            }
        }

        menuArcadeClassico.SetActive(true);

        // Level labels are written by the same method atualizarMenu calls later, so both paths
        // show the same text.
        updateArcadeClassico();
    }

    /// <summary>
    /// Rewrites the "Level N" label (child 1 of each slot) for every existing upgrade in the arcade
    /// weapon and stats panels; the row mapping must match initArcadeClassico's.
    /// </summary>
    public void updateArcadeClassico()
    {
        //configurar menu de armas
        int[] tiposArmas = new int[] { 0, 1, 2, 4 };
        // Weapon indices are read again from the ship model each time, so a changed naveModelo
        // shows different levels here while the sprites set in initArcadeClassico stay.
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                if (LevelUp.instance.armasLevel[tiposArmas[i]][GM.instance.Nave.listaNaves.tiposNave[GM.instance.Nave.naveModelo].tipoNaveArmas[i]][j] >= 0)
                {
                    menuArcadeClassicoArmas.transform.Find("Upgrades").GetChild(i).GetChild(j).GetChild(1).GetComponent<Text>().text = "Level " + LevelUp.instance.armasLevel[tiposArmas[i]][GM.instance.Nave.listaNaves.tiposNave[GM.instance.Nave.naveModelo].tipoNaveArmas[i]][j];
                }
            }
        }

        //configurar menu de stats
        int[] tiposArmasStats = new int[] { 3, 3, 2 };
        // Same (3,0), (3,1), (2,4) pairs as in initArcadeClassico.
        int[] armaStats = new int[] { 0, 1, 4 };

        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                if (LevelUp.instance.armasLevel[tiposArmasStats[i]][armaStats[i]][j] >= 0)
                {
                    menuArcadeClassicoStats.transform.Find("Upgrades").GetChild(i).GetChild(j).GetChild(1).GetComponent<Text>().text = "Level " + LevelUp.instance.armasLevel[tiposArmasStats[i]][armaStats[i]][j];
                }
            }
        }
    }

    /// <summary>
    /// Shows the arcade weapons panel for 0 or the stats panel for 1; any other value leaves both
    /// as they are.
    /// </summary>
    public void abrirMenuArcadeClassico(int menu)
    {
        if (menu == 0)
        {
            menuArcadeClassicoStats.SetActive(false);
            menuArcadeClassicoArmas.SetActive(true);
        }
        else if (menu == 1)
        {
            menuArcadeClassicoStats.SetActive(true);
            menuArcadeClassicoArmas.SetActive(false);
        }
    }

    /// <summary>
    /// Switches the ship model to the next (true) or previous (false) one with wraparound, plays a
    /// 45-unit slide between the old and new sprites, applies the model and saves its index to
    /// PlayerPrefs.
    /// </summary>
    public void trocarNave(bool direcao)
    {
        //bool direcao = true: des, esq false
        if (direcao)
        {
            // Wraps past the end: with three models, model 2 plus 1 reaches 3, which is not less
            // than 3, so the next model is 0.
            int trocaId = GM.instance.Nave.naveModelo + 1 >= GM.instance.Nave.tipoNaveModelos.Length ? 0 : GM.instance.Nave.naveModelo + 1;

            mudarVisualNaveSelecionada.GetComponent<Image>().sprite = GM.instance.Nave.tipoNaveModelos[GM.instance.Nave.naveModelo].GetComponent<SpriteRenderer>().sprite;
            mudarVisualNaveTroca.GetComponent<Image>().sprite = GM.instance.Nave.tipoNaveModelos[trocaId].GetComponent<SpriteRenderer>().sprite;

            mudarVisualNaveSelecionada.GetComponent<RectTransform>().DOKill();
            mudarVisualNaveTroca.GetComponent<RectTransform>().DOKill();

            mudarVisualNaveSelecionada.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            // The incoming ship starts 45 units left and the current one at 0; both move right by
            // 45 in one second, so the old one exits right.
            mudarVisualNaveTroca.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f - 45f, 0f);

            mudarVisualNaveSelecionada.GetComponent<RectTransform>().DOAnchorPosX(0f + 45f, 1f).SetUpdate(true);
            mudarVisualNaveTroca.GetComponent<RectTransform>().DOAnchorPosX(0f, 1f).SetUpdate(true);
            
            // Applied at once, while the slide animation is still running.
            GM.instance.Nave.aplicarModeloNaveAdvanced(trocaId);

            // Stored under "tipoNaveSelecionado" so the chosen model can be read back after a
            // restart.
            PlayerPrefs.SetInt("tipoNaveSelecionado", trocaId);

            return;
        }
        else
        {
            // Wraps before the start: from model 0 the previous one is the last index, for example
            // 2 with three models.
            int trocaId = GM.instance.Nave.naveModelo - 1 < 0 ? GM.instance.Nave.tipoNaveModelos.Length - 1 : GM.instance.Nave.naveModelo - 1;

            mudarVisualNaveSelecionada.GetComponent<Image>().sprite = GM.instance.Nave.tipoNaveModelos[GM.instance.Nave.naveModelo].GetComponent<SpriteRenderer>().sprite;
            mudarVisualNaveTroca.GetComponent<Image>().sprite = GM.instance.Nave.tipoNaveModelos[trocaId].GetComponent<SpriteRenderer>().sprite;

            mudarVisualNaveSelecionada.GetComponent<RectTransform>().DOKill();
            mudarVisualNaveTroca.GetComponent<RectTransform>().DOKill();

            mudarVisualNaveSelecionada.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            mudarVisualNaveTroca.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f + 45f, 0f);

            mudarVisualNaveSelecionada.GetComponent<RectTransform>().DOAnchorPosX(0f - 45f, 1f).SetUpdate(true);
            mudarVisualNaveTroca.GetComponent<RectTransform>().DOAnchorPosX(0f, 1f).SetUpdate(true);
            GM.instance.Nave.aplicarModeloNaveAdvanced(trocaId);

            PlayerPrefs.SetInt("tipoNaveSelecionado", trocaId);

            return;
        }
    }

    public void trocarNaveCor()
    {
    }

    /// <summary>
    /// Guards the reset with the remaining reset count, then runs a coroutine that asks for
    /// confirmation.
    /// </summary>
    public void resetLevels()
    {
        if (Energia.instance.resetsQtd <= 0)
        {
            SFX.instance.tocarSFX(SFX.instance.SFXErro, 1f, 1f, 6);
            return;
        }

        // Runs as a coroutine so it can wait for the prompt's answer; this works because
        // StartCoroutine's yields do not depend on Time.timeScale, which is 0 while the menu is
        // open.
        StartCoroutine(R_resetLevels());
    }

    /// <summary>
    /// Waits for the confirmation prompt, and on answer 1 calls LevelUp.resetLevels; a false return
    /// shows the failure prompt, a true one uses up a reset and refreshes the menu.
    /// </summary>
    IEnumerator R_resetLevels()
    {
        // The first option is the localized "yes" and the second "cancel".
        yield return VFX.instance.prompt.Prompt(Lingua.instance.lingua.menuUpgradeLingua.resetPrompt, Lingua.instance.lingua.comumLingua.sim, Lingua.instance.lingua.comumLingua.cancel);

        // Any answer other than 1 leaves levels and the reset count unchanged.
        if (VFX.instance.prompt.promptResposta == 1)
        {
            if (!LevelUp.instance.resetLevels())
            {
                yield return VFX.instance.prompt.Prompt(Lingua.instance.lingua.menuUpgradeLingua.resetFalha, Lingua.instance.lingua.comumLingua.continuar);
            }
            else
            {
                // Only a successful reset costs a reset; atualizarMenu then shows the new count
                // and disables the button once it reaches zero.
                Energia.instance.resetsQtd--;
                atualizarMenu();
            }
        }
    }

}
