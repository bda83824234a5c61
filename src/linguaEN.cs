/*
 * Supplies the English text for the game's menus, stages, tutorial, weapons, upgrades and
 * challenges by filling the shared structure that LinguaEstrutura declares. LinguaEstrutura holds
 * jagged arrays indexed by category and item, an array of level titles, and six nested holder
 * objects that are created as soon as any instance is built. linguaEN does all of its filling
 * inside its override of iniciarVariaveis, and its constructor does nothing. A caller must
 * construct the object and then call iniciarVariaveis before reading anything. Until that call the
 * arrays are null, and the holder objects exist but their strings are still null.
 */
using UnityEngine;

/// <summary>
/// English text set. It adds no fields of its own and writes only into the inherited ones, so code
/// that holds it as a LinguaEstrutura reads English text once iniciarVariaveis has run.
/// </summary>
public class linguaEN : LinguaEstrutura{

    /// <summary>
    /// Empty body that does not call iniciarVariaveis, so right after construction nomeArmas,
    /// descricaoArmas, descricaoUpgrades and levelLingua are still null.
    /// </summary>
    public linguaEN()
    {

    }

    /// <summary>
    /// Fills every slot in one pass. Calling it again builds new arrays and new LevelLingua objects
    /// that replace the earlier ones. The holder objects such as titleScreenLingua are not
    /// recreated here; only their fields are reassigned, which relies on the base class field
    /// initializers having built them already.
    /// </summary>
    public override void iniciarVariaveis()
    {
        // Names as a jagged array indexed [category][item], with six rows of 5, 5, 5, 2, 3 and 3
        // entries. Positions match descricaoArmas exactly, so nomeArmas[c][i] and
        // descricaoArmas[c][i] belong together; for example [1][2] is "Laser" here and the
        // vertical laser text there. The last row keeps an empty middle entry so "Build drone"
        // stays at index 2, where its description also sits.
        nomeArmas = new string[][]
        {
            new string[]{"Plasma shot", "Reverse shot", "Circle shot", "Spread shot", "Ricochet shot"},
            new string[]{"Guided missile", "Phantom", "Laser", "Energy sphere", "Gatling plasma gun"},
            new string[]{"Automatic atack drone", "ARKANO:ID", "Shooting drone", "Ultima drone", "General drone upgrades"},
            new string[]{"Armor", "Battery/Generator"},
            new string[]{"Dash", "Ghost focus","Deflector"},
            new string[]{"Repair", string.Empty, "Build drone"},
        };

        // One description per name in nomeArmas, in the same [category][item] layout of 5, 5, 5,
        // 2, 3 and 3 strings. If the count or order changes in one array but not the other, names
        // are paired with the wrong text, or an index that works in the longer array goes out of
        // range in the shorter one. The empty string in the last row mirrors the empty name at the
        // same position.
        descricaoArmas = new string[][]
        {
            new string[]{"Straight shot, all-purpose weapon.",
                        "Projectile that are shot in reverse direction, coming from the screen limits and going in direction of the ship.",
                        "Projectiles that cicle the ship with defensive purposes, can block enemy shots, absorving energy in the process.",
                        "Shot lots of projectiles in random directions, high damage if used in short distances. It have a short distance of effect.",
                        "Diagonal shot, these shots can ricochet on the screen limits and pierce enemies."},

            new string[]{"Guided missiles. They follow the closes enemies, but dont follow obstacles, but can collide with them.",
                        "Creates a phantom on your current position, taht keeps shooting projectiles during a limited time.",
                        "Vertical laser, hitting the enemy in a line, consuming energy and causing damage constantly while active.",
                        "Energized sphere, when shot, consumes as much energy as it can, the more energy consumed, bigger the damage. It explosion can hit multiple targets.",
                        "Gatling gun that need to be charged, them fast shooting lots of projectiles consuming energy while active."},

            new string[]{"Automatic atack drone, wander around targeting the closest enemy and shooting with the same weapon as the ship. Cant be hit by enemies.",
                        "Energy drone that can ricochet in screen limits and on ship as well, it cant ricochet in the bottom line of screen, use your ship as a platform to keep the drone inside the screen.",
                        "Support atack drone, it follow the ship using the same weapon, its fragile and collision with obstacles or enemy atacks can destroy it easily.",
                        "Special drone that uses a powerful atack based on your secondary equiped weapon.",
                        "General upgrades for drones that change how they are spawned and amount of uses."},

            new string[]{"Upgrades for armor and defensive abilities.",
                         "Upgrades for battery and energy generator of the ship."},

            new string[]{"Using ability button, make the ship fast dash to a straight direction.",
                        "Using ability button, make the ship move slowly and decreasing its zone of collision, making it easier to avoid enemy shots.",
                        "Using ability button, create a burst, that deflects small enemy projectiles. It will incapacitate your energy for 2 seconds."},

            new string[]{"Use this consumable to repair all ship resistence and integrity.",
                        string.Empty,
                        "Build a new reserve drone to use in drone abilities."}
        };

        // Upgrade lines indexed [category][item][upgrade]. There are five groups, matching the
        // first five rows of nomeArmas with item counts of 5, 5, 5, 2 and 3; the consumables row
        // has no group. Every item has exactly five strings, padded with "|*vlr*|*vlr*", so
        // splitting any entry on '|' gives three parts: a description, then two value texts
        // carrying *vlr* or *ativo*. For example, [0][0][1] splits into "Increase projectile
        // speed.", "*vlr*" and "*vlr* projectile speed.".
        descricaoUpgrades = new string[][][]
        {
            new string[][]{
                new string[]{ "Increase the number of projectiles in a single shot.|*vlr*|*vlr* projectile.",
                              "Increase projectile speed.|*vlr*|*vlr* projectile speed.",
                              "Decrease cooldown time of each shot.|*vlr*s|*vlr*s cooldown time.",
                              "Increase the damage of each projectile.|*vlr*|*vlr* damage.",
                              "Increase the chance of a projectile split in two when hitting an enemy.|*vlr*%|*vlr*% chance."},
                    new string[]{ "Increase the number of projectiles in a single shot.|*vlr*|*vlr* projectile.",
                              "Increase projectile speed.|*vlr*|*vlr* projectile speed.",
                              "Decrease cooldown time of each shot.|*vlr*s|*vlr*s cooldown time.",
                              "Increase the damage of each projectile.|*vlr*|*vlr* damage.",
                              "|*vlr*|*vlr*"},
                 new string[]{ "Increase the damage of each projectiles.|*vlr*|*vlr* damage.",
                              "Increase the amount of energy absorption done by the projectiles.|*vlr*|*vlr* absorption.",
                              "Increase life-time of each projectile.|*vlr*s|*vlr*s of life-time.",
                              "Increase the raidus size of shots around the ship.|*vlr*|*vlr* radius.",
                              "Increase projectiles size.|*vlr*|*vlr* projectiles size."},
                new string[]{ "Increase the number of projectiles.|*vlr*|*vlr* projectiles per shot.",
                              "Decrease arc of angle where the projectiles can spread, making the shot more accurate.|*vlr*°|*vlr*° less spread.",
                              "Decrease cooldown time of each shot.|*vlr*s|*vlr*s cooldown time.",
                              "Increase damage of each individual projectile.|*vlr*|*vlr* damage per projectile.",
                              "Decrease projectile desaceleration.|*vlr*|*vlr* desaceleration."},
                new string[]{ "Increase number of projectiles in one single shot.|*vlr*|*vlr* projectile.",
                              "Increase projectile speed.|*vlr*|*vlr* projectile speed.",
                              "Decrease cooldown time of each shot.|*vlr*s|*vlr*s cooldown time.",
                              "Increase the number of times a projectile can pierce through an enemie and continue its trajectory.|*vlr*|*vlr* piercing.",
                              "Increase the number of times a projectile can ricochet on a screen limit.|*vlr*|*vlr* ricochets"}
                },
            new string[][]{
                new string[]{   "Increase the number of missiles in one single use.|*vlr*|*vlr* missile per shot.",
                                "Increase missile speed.|*vlr*|*vlr* missile speed.",
                                "Improve the ability to steer of the missiles|*vlr*%|*vlr*% steer ability.",
                                "Increase damage of each missile.|*vlr*|*vlr* damage.",
                                "Increase missiles life time|*vlr*s|*vlr*s life time."},
                new string[]{   "Increase the number of projectiles shot bye the phantom.|*vlr*|*vlr* projectiles per shot.",
                                "Increase the duration time of the phantom.|*vlr*|*vlr*s duration.",
                                "Increase the damage dealt by each projectile of the phantom.|*vlr*|*vlr* damage.",
                                "Shot one extra guided energy missile.|*ativo*|*ativo*",
                                "Increase te maximum capacity of phantoms in-game.|*vlr*|*vlr* phantom."},
                new string[]{ "Increase number of lasers.|*vlr*|*vlr* laser per level.",
                              "Increase laser total damage per second.|*vlr*|*vlr* damage per second.",
                              "Increase the number of targets the laser can pierce.|*vlr*|*vlr* piercing.",
                              "|*vlr*|*vlr*",
                              "|*vlr*|*vlr*"},
                new string[]{ "Increase damage by energy spent.|*vlr*|*vlr* damage by energy.",
                              "Decrease frozen energy time.|*vlr*s|*vlr*s frozen time.",
                              "Increase the number of enemies the splash damage can hit.|*vlr*|*vlr* splash targets.",
                              "Increase the maximum amount of energy that is used when shot.|*vlr*|*vlr* maximum energy.",
                              "Increase size of projectile and the explosion|*vlr*|*vlr* size"},
                new string[]{ "Increase rate of fire by decreasing time of interval between shots.|*vlr*s|*vlr*s interval time.",
                              "Increase damage of each projectile|*vlr*|*vlr* damage.",
                              "Increse projectile speed|*vlr*|*vlr* projectile speed.",
                              "Decrease the charge time to begin shooting|*vlr*|*vlr* charge time.",
                              "Increse chance for the projectil to split on collision.|*vlr*%|*vlr*% split chance."}
                 },
            new string[][]{
                new string[]{ "Increase drone life time.|*vlr*s|*vlr*s of life time.",
                              "Decrease pause time between drone atacks|*vlr*s|*vlr*s of pause time.",
                              "Create extra copies when launch.|*vlr*|*vlr* extra copy.",
                              "Increase number of shots per atack.|*vlr*|*vlr* shot.",
                             "Increase the number of projectiles shot when the drone self destruct.|*vlr*|*vlr* projectiles."},
                new string[]{   "Increase initial damage.|*vlr*|*vlr* damage.",
                                "Decrease how much speed the sphere gets when hitting the ship.|*vlr*|*vlr* speed.",
                                "Increase bonus damage when the sphere bounce on the ship.|*vlr*x|*vlr*x bonus damage.",
                                "Decrease angle gained when it bounces on the ship.|*vlr*|*vlr* angle gained.",
                                "Increase the number of projectiles shoted when the sphere hit your ship.|*vlr*|*vlr* projectiles."},
                new string[]{   "Increase drone speed.|*vlr*|*vlr* drone speed.",
                                "Increase number of Shooting drones at the same time in the arena.|*vlr*|*vlr* Drone capacity.",
                                "|*vlr*|*vlr*",
                                "|*vlr*|*vlr*",
                                "|*vlr*|*vlr*"},
                new string[]{ "|*vlr*|*vlr*",
                              "|*vlr*|*vlr*",
                              "|*vlr*|*vlr*",
                              "|*vlr*|*vlr*",
                              "|*vlr*|*vlr*"},
                new string[]{ "Increase drone stock limit.|*vlr*|*vlr* stock limit.",
                              "Decrease time needed to generate a new drone in stock.|*vlr*|*vlr* seconds.",
                              "Decrease time that the drone takes to spawn.|*vlr*s|*vlr*s time",
                              "|*vlr*|*vlr*",
                              "|*vlr*|*vlr*"},
                },
            new string[][]{
                new string[]{ "Increase the maximum resistence of your ship|*vlr*|*vlr* maximum resistence.",
                              "Increase the time the ship stay in invencible state when take any damage.|*vlr*s|*vlr*s invincibility time.",
                              "Increase the pickup item area.|*vlr*|*vlr* area",
                              "Make the ship turn to aim target instantaneous.|*ativo*|*ativo*",
                              "|*vlr*|*vlr*"},
                 new string[]{"Increase the maximum energy you can hold.|*vlr*e|*vlr*e of maximum capacity.",
                              "Increase the amount of energy recharged each turn.|*vlr*e|*vlr*e recharged each second.",
                              "by receiving damage, you have a chance to recover 50% of your maximum energy.|*vlr*%|*vlr*% chance.",
                              "|*vlr*|*vlr*",
                              "|*vlr*|*vlr*"}
                },
            new string[][]{
                new string[]{ "Decrease cooldown time.|*vlr*s|*vlr*s cooldown",
                              "|*vlr*|*vlr*",
                              "|*vlr*|*vlr*",
                              "|*vlr*|*vlr*",
                              "|*vlr*|*vlr*"},
                new string[]{ "|*vlr*|*vlr*",
                              "|*vlr*|*vlr*",
                              "|*vlr*|*vlr*",
                              "|*vlr*|*vlr*",
                              "|*vlr*|*vlr*"},
                new string[]{ "Activate the ability to deflect enemy shots to hit themselves.|*ativo*|*ativo*",
                              "Decrease cooldown time|*vlr*s|*vlr*s cooldown time",
                              "|*vlr*|*vlr*",
                              "|*vlr*|*vlr*",
                              "|*vlr*|*vlr*"}
                }
        };

        // Six level slots. Because LevelLingua is a class, each slot starts as a null reference,
        // and the length set here decides how many titles exist.
        levelLingua = new LevelLingua[6];
        // Creates every entry before any field is assigned. Without this loop, the first write to
        // levelLingua[0].titulo would throw NullReferenceException. The bound uses Length, so
        // resizing the array above needs no change here.
        for (int i = 0; i < levelLingua.Length; i++)
        {
            levelLingua[i] = new LevelLingua();
        }

        // Index 0 is the first stage. The subtitles at indexes 0, 1, 3 and 4 read "Stage" followed
        // by index + 1; for example, index 3 gives "Stage 4".
        levelLingua[0].titulo = "Escaping...";
        levelLingua[0].subTitulo = "Stage 1";

        levelLingua[1].titulo = "Asteroid belt";
        levelLingua[1].subTitulo = "Stage 2";

        // Index 2 holds an end-of-demo message and a thank-you instead of a stage label. Index 3
        // still says "Stage 4", so subtitle numbers follow the array position and pass over this
        // slot.
        levelLingua[2].titulo = "End of this DEMO!";
        levelLingua[2].subTitulo = "Thanks for playing! :)";

        levelLingua[3].titulo = "Graveyard";
        levelLingua[3].subTitulo = "Stage 4";

        levelLingua[4].titulo = "Mother base";
        levelLingua[4].subTitulo = "Stage 5";

        // The last index, 5, uses "Final stage" as its subtitle instead of a number.
        levelLingua[5].titulo = "The void";
        levelLingua[5].subTitulo = "Final stage";

        // The base class field initializer already built titleScreenLingua during construction, so
        // these lines only set strings. Each button label has a matching explanation whose field
        // name adds Info to the same stem, such as arcade and arcadeInfo.
        titleScreenLingua.historia = "Story mode";
        titleScreenLingua.arcade = "ARCADE";
        titleScreenLingua.roguelike = "Roguelike";
        titleScreenLingua.challenge = "Challenges";
        titleScreenLingua.sair = "Exit";

        // Three difficulty labels. Their explanations in facilInfo, medioInfo and dificilInfo
        // begin with the plain difficulty name in parentheses, since the labels themselves are
        // nicknames.
        titleScreenLingua.facil = "Peasant";
        titleScreenLingua.medio = "Normal";
        titleScreenLingua.dificil = "Weeaboo";

        // Labels for the load and navigation buttons, paired with continuarInfo, novojogoInfo,
        // selecionarFaseInfo and voltarInfo below.
        titleScreenLingua.continuar = "Continue";
        titleScreenLingua.novojogo = "New game";
        titleScreenLingua.selecionarFase = "Select stage";
        titleScreenLingua.voltar = "Back";

        // Mode explanations, in the same order as the five mode labels above.
        titleScreenLingua.historiaInfo = "Story mode, where is told the Dark Old Sun story. (Not avaiable in DEMO)";
        titleScreenLingua.arcadeInfo = "Game mode with no story or any tutorial, for gamers who's looking for play immediately.";
        titleScreenLingua.roguelikeInfo = "Game mode where if you die, the game ends without any continues, but prizes and upgrades stay through games.";
        titleScreenLingua.challengeInfo = "Short stages with a short challenge, it can be anything!";
        titleScreenLingua.sairInfo = "Exit the game.";

        // Difficulty explanations. The easy text gives more starting money, and the hard text adds
        // new enemy patterns and abilities.
        titleScreenLingua.facilInfo = "(Easy) Play as the peasant you are! Start the game with more money.";
        titleScreenLingua.medioInfo = "(Normal) Start game in the original difficulty.";
        titleScreenLingua.dificilInfo = "(Hard) For those horrible weeaboos who search hard experiences with bullet hell, enemies have new patterns and abilities in this difficulty.";

        // Explanations for the four load and navigation buttons.
        titleScreenLingua.continuarInfo = "Continue last started game.";
        titleScreenLingua.novojogoInfo = "Start a new game, from the beginning.";
        titleScreenLingua.selecionarFaseInfo = "Start a stage that was previously completed.";
        titleScreenLingua.voltarInfo = "Return to previous menu";

        // Headings for whole menus, as opposed to the labels of single buttons.
        titleScreenLingua.menuModosJogo = "Game modes";
        titleScreenLingua.menuTipoLoad = "Load Game";
        titleScreenLingua.menuDificuldade = "Choose the difficulty";
        titleScreenLingua.menuTipoLevelUp = "Level up method";

        // The two arcade variants. modoArcadeAvancadoInfo describes free weapon swapping and
        // upgrade buying, and modoArcadeClassicoInfo describes a preset ship with automatic
        // upgrades.
        titleScreenLingua.modoArcadeAvancado = "Advanced";
        titleScreenLingua.modoArcadeClassico = "Classic";

        titleScreenLingua.modoArcadeAvancadoInfo = "All weapons are avaible all the time, and can be changed any time, you can buy upgrades as you choose.";
        titleScreenLingua.modoArcadeClassicoInfo = "You choose a ship with preset weapons and abilities, upgrades will be get automatically";

        // Upper-case tab captions. The first six match, in order, the six rows of nomeArmas:
        // primaries, secondaries, drones, ship, abilities and consumables. visual and
        // droneUpgradesGerais are extra captions beyond those rows.
        menuUpgradeLingua.primaria = "PRIMARIES";
        menuUpgradeLingua.secundaria = "SECUNDARIES";
        menuUpgradeLingua.auxiliar = "DRONES";
        menuUpgradeLingua.upgradeNave = "SHIP UPGRADES";
        menuUpgradeLingua.habildiade = "ABILITIES";
        menuUpgradeLingua.consumivel = "CONSUMABLES";
        menuUpgradeLingua.visual = "VISUAL";
        menuUpgradeLingua.droneUpgradesGerais = "GENERAL UPGRADES";

        // Labels around an upgrade's details: the deploy button, the level caption, and the
        // headings for the current value and the per-level bonus.
        menuUpgradeLingua.lancar = "DEPLOY";
        menuUpgradeLingua.nivel = "Level";
        menuUpgradeLingua.infoAdvVlrAtual = "Current value";
        menuUpgradeLingua.infoAdvBonus = "Bonus per level";
        menuUpgradeLingua.indisponivel = "Unavailable";

        // State words for on/off upgrades. In descricaoUpgrades, the entries that carry *ativo*
        // instead of *vlr*, such as instant aiming or the extra phantom missile, describe switches
        // rather than amounts.
        menuUpgradeLingua.ativado = "Activated";
        menuUpgradeLingua.desativado = "Deactivated";
        menuUpgradeLingua.ativacao = "Activation";

        // Reset dialog texts. The prompt asks for confirmation before crystals are returned, and
        // resetFalha covers the case where every upgrade is still at its start level.
        menuUpgradeLingua.reset = "RESET";
        menuUpgradeLingua.resetPrompt = "This will reset all upgrades to start level, recovering all crystals spent, continue?";
        menuUpgradeLingua.resetFalha = "All upgrades already are in start level.";

        // Headings on the ship selection screen.
        menuUpgradeLingua.escolhaANave = "Select the ship";
        menuUpgradeLingua.fabricante = "Manufacturer";
        // Five ship summaries. historiaNave below also has five entries, and the text at each
        // index describes the same ship in both arrays.
        menuUpgradeLingua.habilidadesExtra = new string[]{"Focus in balance, with dodge abilities and guided missiles, ensure better positioning with guaranteed hit.",
                                                            "Focus on multiple hits, with lasers and bullets that bounce around, AGO make a complete arena control",
                                                            "Focus in number power, allow drones to take out enemies while you can avoid enemy fire.",
                                                            "Focus in evasion, it is the safest ship, can avoid enemy bullets with its bullet shield and phantom focus.",
                                                            "Focus in huge firepower, when used wisely can deal a massive amount of damage."};
        // Background text for each ship, in the same five positions as habilidadesExtra. Adding a
        // ship means adding an entry to both arrays at the same index.
        menuUpgradeLingua.historiaNave = new string[]{"Special combat ship from EDOS, unique model, The Void Walker. It was created with the purpose to be self suficient and equiped with militar weapons, it can use the unique ability to penetrate a black hole and remain intact, though never actually used.",
                                                        "AGO is a industrial ship, used in mineration missions on asteroid fields in search for rare metals and other kind of minerals. Bastoni is the company responsible for the creation of MK-III, still never used in field. Reports said that it is so powerful that can surpass even military ships.",
                                                        "Batalhão, is the most used ship right after the discovery of the Dark Old Sun. with time, this ship disapeared, with exception for versions like this one, that thanks for it high modularity capacity, it is still used as a drone carrier and assembler for drones of all kinds, including war drones.",
                                                        "Probably the most used ship from GEIST, focused on missions of invasion and escape,created to extract data in undercover missions, with focus in escaping at all costs with no harm. Older versions of this same ship was vastly used in times GEIST was still a small hacker group, before becoming the biggest cybernetic and autonomous organization of the world.",
                                                        "Bullet Storm became one of the most powerful ship in EDOS, probably the most expensive before the Void Walker. Even being so known, few unities exists, used only by the high rank military from EDOS, both for the reason of manufacture costs and for it high difficulty to pilot."};

        // Tutorial lines for each control, from primary fire through aiming, drones and the pause
        // menu.
        tutorialLingua.comandosTiroPrimario = "Shoot with basic primary weapon";
        tutorialLingua.comandosTiroSecundario = "Shoot with secondary weapon";
        tutorialLingua.comandosHabilidade = "Use defensive ability";
        tutorialLingua.comandosMirar = "Rotate ship to shot in direction of the target";
        tutorialLingua.comandosDrone = "Use special drones to aid you.";
        tutorialLingua.comandosMenu = "You can pause the game and equip/upgrade weapons. (only in advanced mode)";
        // shop explains how to open the upgrade menu. Each following shop* line describes one tab
        // or panel of that menu, matching the captions set in menuUpgradeLingua.
        tutorialLingua.shop = "Pressing the indicated button, you can open the menu for upgrades and weapon selection.";
        tutorialLingua.shopPrimarias = "Here you can find the primary weapons, that dont spend energy. Click on them to equip it.";
        tutorialLingua.shopSecundarias = "Secundary weapons spend energy, but they are stronger than primary weapons.";
        tutorialLingua.shopAuxiliares = "Auxiliary drones that can do special features, choose one by click on it, and pressing F to deploy it.";
        tutorialLingua.shopNave = "You can upgrade ship function and features here.";
        tutorialLingua.shopHabilidades = "You can equip a different defensive ability, choosing one of the 3.";
        tutorialLingua.shopConsumiveis = "You can use the consumables to buy usefull itens, but they get more expensive as you keep buying them.";
        tutorialLingua.shopAdvInfo = "You can check weapon and upgrades descriptions here, and analyse mor advanced information about each upgrade.";
        tutorialLingua.shopUpgrades = "When any weapon is selected, the avaiable upgrades for it, is shown here.";


        // Alert texts used during play, for incoming danger and for a lost checkpoint.
        comumLingua.perigo = "WARNING!!!";
        comumLingua.aproximando = "APPROACHING!";
        // A longer closing message for the demo, which complements the short title and subtitle
        // stored at levelLingua[2].
        comumLingua.demoEndCongrats = "Thankyou and congratulations for finishing this demonstration!! If you have some time, asnwer the quiz from the link right below here! it will help alot Thank you! :D";
        comumLingua.destruiuCheckpoint = "CHECKPOINT destroyed!";

        // Short shared words for dialogs and status messages; onda holds the word "Wave" and
        // carregando the loading text.
        comumLingua.sim = "Yes";
        comumLingua.nao = "No";
        comumLingua.cancel = "Cancel";
        comumLingua.carregando = "Loading...";
        comumLingua.save = "SAVE";
        comumLingua.checkpointSalvo = "Progress SAVED!";
        comumLingua.onda = "Wave";
        comumLingua.continuar = "Continue";

        // Pause menu headings. sairPrompt is the question shown before leaving.
        menuPauseLingua.menuPause = "Pause menu";
        menuPauseLingua.opcoes = "Options";
        menuPauseLingua.controles = "Controls";
        menuPauseLingua.sair = "Exit game";
        // The exit prompt only tells the player that progress is kept at the last valid
        // checkpoint; nothing is saved by this assignment.
        menuPauseLingua.sairPrompt = "Really exit the game? (Game saved in the last valid checkpoint).";


        // Labels for the options screen, each describing one display or sound setting.
        menuPauseLingua.lingua = "Language";
        menuPauseLingua.mostrarPopUp = "Show PopUp text about damage, energy etc.";
        menuPauseLingua.mostrarPopUpExato = "Show exact values for PopUp texts.";
        menuPauseLingua.tamanhoPainelVida = "Change energy and life indicator scale size.";
        menuPauseLingua.dinheiroInfoFade = "Disapear with the money/crystals information in few seconds.";
        menuPauseLingua.volumeMusica = "Music volume";

        // Names of the bindable actions shown on the controls screen. They cover the same actions
        // that the tutorial comandos* lines explain.
        menuPauseLingua.armaPrimaria = "Primary weapon";
        menuPauseLingua.armaSecundaria = "Secondary weapon";
        menuPauseLingua.habilidade = "Ability";
        menuPauseLingua.drone = "Drone";
        menuPauseLingua.pausar = "Pause";
        menuPauseLingua.mirar = "Aim";
        menuPauseLingua.movimentacao = "Movimentation";
        menuPauseLingua.ativarMira = "Activate/Deactivate Aim";

        // Headings on the challenge screen.
        challengesLingua.challenge = "Challenge";
        challengesLingua.objetivo = "Objective";
        challengesLingua.medalha = "Medal";
        challengesLingua.imagem = "Image";
        challengesLingua.descricao = "Description";
        challengesLingua.selecionarLevelUpTipo = "Select which type of LevelUp you want";


        // Six challenge titles. titulos, descricoes, objetivos and medalhasRequirimento each have
        // six entries and are read by the same challenge index. For example, index 1 is the
        // drone-only challenge in the title, the description and the objective alike.
        challengesLingua.titulos = new string[] { "Invaders from space!",
                                                "ARKANO:ID",
                                                "Asteroid field... AGAIN!",
                                                "Twisting the snake",
                                                "The Perfect Dark",
                                                "Ricochete"};
        // Story text for each challenge, in the same order as titulos.
        challengesLingua.descricoes = new string[]{"we found a huge enemy group, that know very well how to work as a group! they attack in a coordinated way and extremely synchronized! Maybe this is the end for human race, to fight such advanced tactics from space enemies!",
                                                "All weapons are destroyed, there is nothing we can do about it... except, the ARKANO:ID! it is the last hope!",
                                                "Wierdly, another huge amount of asteroids are coming! we must destroy them all1 more wierdly, is that the edges of space seems to be bound! try passing through and you will get right on the other side! WEIRD!!!",
                                                "The great serpent Legion, awoke! you need to distract her, until the reinforcements arrive!",
                                                "The sun seems to have disappeared? But how? Anyway... the only way to go now is going with the dangerous way, turning on the lights, we have to go through by any means!!",
                                                "As the ancient master said, use their own power against them! with that in mind, it will be a whole lot impressive to defeat the enemy withouth shooting, not even once!"};
        // One objective per challenge, in the same order as titulos and descricoes.
        challengesLingua.objetivos = new string[]{"Destroy all invaders.",
                                                "Destroy the enemy using only the ARKANO:ID",
                                                "Destroy all asteroids.",
                                                "Surive the most time possible avoiding damage.",
                                                "Finish the stage without dying with limited light.",
                                                "Deflect bullets on enemies to destroy them and survive."};

        // One row per challenge, in the order of titulos, each holding three medal requirements
        // that get stricter from index 0 to 2. Row 0 allows 2, then 1, then 0 damage; row 3 asks
        // for 30, then 60, then 90 seconds.
        challengesLingua.medalhasRequirimento = new string[][]{ new string[]{"Complete receiving up to 2 damage.",
                                                                            "Complete receiving up to 1 damage.",
                                                                            "Complete withouth receiving damage."},
                                             new string[]{"Spend a maximum of 8 drones.",
                                                          "Spend a maximum of 5 drones.",
                                                          "Spend a maximum of 2 drones."},
                                             new string[]{"Survive through 4 waves.",
                                                          "Survive through 6 waves.",
                                                          "Survive through all waves."},
                                             new string[]{"Survive for 30 seconds or more.",
                                                          "Survive for 60 seconds or more.",
                                                          "Survive for 90 seconds or more."},
                                             new string[]{"Finish the challenge level.",
                                                          "Finish the challenge level with half or more resistence.",
                                                          "Finish the challenge level with full amount of resistence."},
                                             new string[]{"Finish the challenge level.",
                                                          "Finish the challenge level with half or more resistence.",
                                                          "Finish the challenge level with full amount of resistence."},
                                            };

        // Eight captions whose tone escalates from the first entry to the last. The array's length
        // does not follow the six-entry challenge arrays, so it is not read by challenge index.
        challengesLingua.challenge2ondaNomes = new string[]{"Everything alright for now...",
                                                            "More little ones i guess",
                                                            "Ha! Here come the bigger ones!",
                                                            "TAKE THAT!",
                                                            "What do you want to proove?",
                                                            "ITS A TRAP!!!",
                                                            "Thats enough right? Just quit it...",
                                                            "You're pretty good!"};
    }
}
/// <summary>
/// Shared shape of one language. A language class derives from this and fills the same fields, so
/// code that holds a LinguaEstrutura reference reads text without knowing which language it has.
/// </summary>
public class LinguaEstrutura
{
    /// <summary>
    /// Names indexed [category][item]. Neither constructor creates this array, so it is null until
    /// a subclass's iniciarVariaveis runs.
    /// </summary>
    public string[][] nomeArmas;
    /// <summary>
    /// Same [category][item] layout as nomeArmas, with one description per name.
    /// </summary>
    public string[][] descricaoArmas;
    /// <summary>
    /// Indexed [category][item][upgrade]; each string has three parts separated by '|'.
    /// </summary>
    public string[][][] descricaoUpgrades;

    /// <summary>
    /// One title and subtitle per level slot. Both the array and its objects are created only by
    /// iniciarVariaveis.
    /// </summary>
    public LevelLingua[] levelLingua;

    /// <summary>
    /// These six holders are built by field initializers whenever any instance is constructed,
    /// before a constructor body runs. A subclass can therefore assign their fields directly, but
    /// their strings stay null until it does.
    /// </summary>
    public TitleScreenLingua titleScreenLingua = new TitleScreenLingua();
    public MenuUpgradeLingua menuUpgradeLingua = new MenuUpgradeLingua();
    public ComumLingua comumLingua = new ComumLingua();
    public TutorialLingua tutorialLingua = new TutorialLingua();
    public MenuPauseLingua menuPauseLingua = new MenuPauseLingua();
    public ChallengesLingua challengesLingua = new ChallengesLingua();

    /// <summary>
    /// Title pair for one level. Because it is a class, array slots of this type start as null and
    /// must be created before use.
    /// </summary>
    public class LevelLingua
    {
        public string titulo;
        public string subTitulo;
    }

    /// <summary>
    /// Title screen text: button labels, a matching explanation for each button, menu headings and
    /// the arcade variant texts.
    /// </summary>
    public class TitleScreenLingua
    {
        //Texto dos botões
        public string historia;
        public string arcade;
        public string roguelike;
        public string challenge;
        public string sair;

        public string facil;
        public string medio;
        public string dificil;

        public string continuar;
        public string novojogo;
        public string selecionarFase;
        public string voltar;

        //texto info dos botões
        public string historiaInfo;
        /// <summary>
        /// Explanations, one per button label above, with the same name stem plus Info.
        /// </summary>
        public string arcadeInfo;
        public string roguelikeInfo;
        public string challengeInfo;
        public string sairInfo;

        public string facilInfo;
        public string medioInfo;
        public string dificilInfo;

        public string continuarInfo;
        public string novojogoInfo;
        public string selecionarFaseInfo;
        public string voltarInfo;

        //Textos derivados
        public string menuModosJogo;
        /// <summary>
        /// Headings for the menus themselves rather than for single buttons.
        /// </summary>
        public string menuTipoLoad;
        public string menuDificuldade;
        public string menuTipoLevelUp;

        /// <summary>
        /// Arcade variant names, explained by the two fields that follow.
        /// </summary>
        public string modoArcadeAvancado;
        public string modoArcadeClassico;

        public string modoArcadeAvancadoInfo;
        public string modoArcadeClassicoInfo;
    }

    /// <summary>
    /// Upgrade menu text: tab captions, detail labels, the reset dialog and the ship selection
    /// screen.
    /// </summary>
    public class MenuUpgradeLingua
    {
        //Textos Botões
        public string primaria;
        public string secundaria;
        public string auxiliar;
        public string upgradeNave;
        public string habildiade;
        public string consumivel;
        public string droneUpgradesGerais;
        public string visual;

        //Textos Derivados
        public string lancar;
        public string nivel;
        public string infoAdvVlrAtual;
        public string infoAdvBonus;
        public string indisponivel;

        public string ativado;
        public string desativado;
        public string ativacao;

        /// <summary>
        /// Reset dialog: the button caption, the confirmation question and the message shown when
        /// nothing can be reset.
        /// </summary>
        public string reset;
        public string resetPrompt;
        public string resetFalha;

        public string escolhaANave;
        public string fabricante;
        /// <summary>
        /// Per-ship summaries. Their length and order must match historiaNave.
        /// </summary>
        public string[] habilidadesExtra;
        /// <summary>
        /// Per-ship background text, indexed the same way as habilidadesExtra.
        /// </summary>
        public string[] historiaNave;
    }

    /// <summary>
    /// Pause menu text: headings, the exit prompt, option labels and control names.
    /// </summary>
    public class MenuPauseLingua
    {
        //Menu Pause
        public string menuPause;
        public string opcoes;
        public string controles;
        public string sair;

        public string sairPrompt;

        /// <summary>
        /// Labels for the adjustable settings on the options screen.
        /// </summary>
        public string lingua;
        public string mostrarPopUp;
        public string mostrarPopUpExato;
        public string tamanhoPainelVida;
        public string dinheiroInfoFade;
        public string volumeMusica;

        /// <summary>
        /// Names of the actions shown on the controls screen.
        /// </summary>
        public string armaPrimaria;
        public string armaSecundaria;
        public string habilidade;
        public string drone;
        public string pausar;
        public string mirar;
        public string movimentacao;
        public string ativarMira;
    }

    /// <summary>
    /// Tutorial text. The comandos* fields explain controls, and the shop* fields explain areas of
    /// the upgrade menu.
    /// </summary>
    public class TutorialLingua
    {
        //Textos Tutorial
        public string comandosTiroPrimario;
        public string comandosTiroSecundario;
        public string comandosHabilidade;
        public string comandosMirar;
        public string comandosDrone;
        public string comandosMenu;

        /// <summary>
        /// One line per area of the upgrade menu, plus the line on how to open it.
        /// </summary>
        public string shop;
        public string shopPrimarias;
        public string shopSecundarias;
        public string shopAuxiliares;
        public string shopNave;
        public string shopHabilidades;
        public string shopConsumiveis;
        public string shopUpgrades;
        public string shopAdvInfo;

    }

    /// <summary>
    /// Short texts reused across screens: alerts, the demo ending, confirmations and save messages.
    /// </summary>
    public class ComumLingua
    {
        public string perigo;
        public string aproximando;
        public string demoEndCongrats;
        public string destruiuCheckpoint;

        //textos de confirmação
        public string sim;
        /// <summary>
        /// Confirmation words and short status texts shared by several dialogs.
        /// </summary>
        public string nao;
        public string cancel;
        public string carregando;
        public string save;
        public string checkpointSalvo;
        public string onda;
        public string continuar;
    }

    /// <summary>
    /// Challenge screen headings plus arrays that are read by challenge index.
    /// </summary>
    public class ChallengesLingua
    {
        public string challenge;
        public string objetivo;
        public string medalha;
        public string descricao;
        public string imagem;
        public string selecionarLevelUpTipo;
        /// <summary>
        /// Read by challenge index, so these three arrays must keep the same length and order.
        /// </summary>
        public string[] titulos;
        public string[] descricoes;
        public string[] objetivos;
        /// <summary>
        /// Indexed [challenge][medal tier], with three tiers per challenge in the English data.
        /// </summary>
        public string[][] medalhasRequirimento;
        /// <summary>
        /// Captions whose count does not follow the number of challenges.
        /// </summary>
        public string[] challenge2ondaNomes;
    }


    /// <summary>
    /// Empty. By the time this body runs, the field initializers have created the six holders, but
    /// the four arrays are still null.
    /// </summary>
    public LinguaEstrutura()
    {

    }

    /// <summary>
    /// Hook that a language overrides to fill every field. The base version sets nothing, so an
    /// instance of this class alone has null arrays and null strings.
    /// </summary>
    public virtual void iniciarVariaveis()
    {

    }
}
