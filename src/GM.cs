using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using Assets.Plugins.Smart2DWaypoints.Scripts;

public class GM : MonoBehaviour { 
        
    public static GM instance = null;

    public bool emTeste;
    public bool DEBUGinfoAtivado;
	public int levelAtualNum;
	public int testeLevelBonus;
    public bool energiaInfinita;
	public bool godMode;
    public int gameMode;
    public int levelUpMode;
    public int tipoLoad;
    public int challengeIndex;
    [HideInInspector]
    public int vidas = 1;
    public int dificuldade = 1;
    public string linguaEscolhida = "PT";

    public GameObject rotasObj;
    public Level[] level;
    [HideInInspector]
    public ChallengeData challengeData;
    public ChallengeData challengeDataPrefab;
    [HideInInspector]
    public Level levelAtual;

    [HideInInspector]
    public Path[] rotas;
    [HideInInspector]
    public Camera cam;

    [HideInInspector]
    public bool isQuitting = false;

    public int checkpointLoad;
    public int dinheiroInicialBonus;
    [HideInInspector]
    public int dinheiro;
    [HideInInspector]
    public int dinheiroTotal;
    [HideInInspector]
    public float dinheiroExtraMultiplicador = 1;
    [HideInInspector]
    public SAVE save = new SAVE();

    public GameObject NovaNave;
    public GameObject NaveFTL;
	public Nave Nave;

    public GameObject tutorial;

    //pickups
    public Item curaItem;
    public Item energyItem;
    public Item dinheiroItem;

    public AudioClip SFXDinheiro;
    public GameObject dinheiroInfo;
    public int[] valoresDinheiro;

    public Transform lifeEnergia;

    public GameObject debugInfo;

    //CONTADORES e controladores
    public int inimigosDestruidos;

    //Controle
    public bool plataformaMobile;
    public bool plataformaPC;
    //marcador de local
    public GameObject Marcadores;

	//TipoTiros
	public TiroInimigoGenerico tiroInimigoGenerico;

    public int layerDesativados;

    public ObstaculoCheckpoint obstaculoCheckpoint;
    [HideInInspector]
    public bool naoReiniciarGameAoMorrer;

    [HideInInspector]
    public List<Inimigo> ListaInimigos = new List<Inimigo>();
    [HideInInspector]
    public List<Tiro> ListaTiros = new List<Tiro>();
    [HideInInspector]
    public List<TiroInimigo> ListaTirosInimigos = new List<TiroInimigo>();
    [HideInInspector]
    public List<Drone> ListaDrones = new List<Drone>();
    [HideInInspector]
    public List<Item> ListaPickUp = new List<Item>();

    public int arcadeClassicoCustoProximoLevel;

    void Awake() {
        if (instance == null) instance = this;
        else if (instance != this) Destroy(gameObject);

        cam = GameObject.Find("MainCamera").GetComponent<Camera>();

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) plataformaMobile = true;
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WebGLPlayer || Application.platform == RuntimePlatform.WindowsEditor) plataformaPC = true;

        rotas = new Path[rotasObj.transform.childCount];
        for (int i = 0; i < rotasObj.transform.childCount; i++) {
            rotas[i] = rotasObj.transform.GetChild(i).GetComponent<Path>();
        }

        if (DATA.instance != null) {
            if (DATA.instance.levelAtual > -1)
                levelAtualNum = DATA.instance.levelAtual;

            dificuldade = DATA.instance.dificuldade;
            tipoLoad = DATA.instance.tipoLoad;
            gameMode = DATA.instance.gameMode;
            levelUpMode = DATA.instance.levelUpMode;
            challengeIndex = DATA.instance.challengeIndex;
            checkpointLoad = DATA.instance.checkpointNum;

            if (PlayerPrefs.GetString("opcoes_lingua") == "PT") linguaEscolhida = "PT";
            if (PlayerPrefs.GetString("opcoes_lingua") == "EN") linguaEscolhida = "EN";
        }
        
        GetComponent<VFX>().mudarCorTela(new Color(0, 0, 0, 1), false, 3, false);

        StartCoroutine(R_LateStart());
    }

    IEnumerator R_LateStart() {
        // Waiting to the end of the first frame lets other singletons (LevelUp, Energia, VFX)
        // finish their own Awake/Start before they are used below.
        yield return new WaitForEndOfFrame();

        //se NÃO for a scene do "DATA"
        if (DATA.instance != null) {
            emTeste = false;
            DEBUGinfoAtivado = false;
            godMode = false;
            energiaInfinita = false;
            dinheiroInicialBonus = 0;
            checkpointLoad = 0;
        }
        else {
            // Without DATA the scene was opened directly, so the inspector's test bonus levels are
            // applied to all skills.
            LevelUp.instance.subirLevelTodasSkills(testeLevelBonus);
        }

        if (emTeste) {
            Nave.controleAtivado = true;
            if (DEBUGinfoAtivado)
                debugInfo.SetActive(true);
        }
        else {

            //animações
            lifeEnergia.Find("ArmaECooldown").DOScale(new Vector2(0,0), 1).From(true).SetUpdate(true);
            lifeEnergia.Find("ArmaECooldown").DORotate(new Vector3(0, 0, 720), 2).From(true).SetUpdate(true);
            lifeEnergia.Find("LifeBarra").DORotate(new Vector3(0, 0, 2160), 4).From(true).SetUpdate(true);
            lifeEnergia.Find("EnergiaBarra").DORotate(new Vector3(0, 0, 2160), 6).From(true).SetUpdate(true);
        }
        
        //se o tipoLoad for 1 é preciso carregar cada um dos valores individualmente, apenas em uma scene normal
        if (tipoLoad == 1) {
            //se não existir o arquivo de save, cria um com os valores padrões
            if (LoadGame() == false) {
                tipoLoad = 0;
            }
        }
        else {
            if (DATA.instance != null)
                checkpointLoad = DATA.instance.checkpointNum;
        }

        //A porcentagem 'dificuldade' controla diversas coisas do jogo durante a runtime

        if (dificuldade == 0) { //Easy (yellow)
            LevelUp.instance.upgradesValores[3][0][0][0] = 8; //Upgrade da energia máxima
            dinheiroExtraMultiplicador = 1.5f;
        }

        if (dificuldade == 1) { //normal (blue)
            //Padrões, não possui modificadores

            LevelUp.instance.upgradesValores[3][0][0][0] = 4; //Upgrade da energia máxima
        }

        if (dificuldade == 2) { //hard (red)
            LevelUp.instance.upgradesValores[3][0][0][0] = 2; //Upgrade da energia máxima
        }

        //ARRUMA LIFE DA NAVE
        if (tipoLoad == 0) {
            Nave.life = Energia.instance.upgradeVlrAtual(0, 0);
        }

        //Se o cheat estiver ligado no DATA
        if (DATA.instance != null) {
            godMode = DATA.instance.godMode;
            energiaInfinita = DATA.instance.energiaInfinita;
        }

        //Se o jogo é recarregado e a nave é resetada, pega os valores do cheat, caso contrario em um 'tipoLoad 1' o GM carrega automaticamente a leitura do arquivo
        if (tipoLoad == 0 && DATA.instance != null) {
            
            //pega os valores para comprar as naves
            if (DATA.instance.dinheiroInicialBonus > 0)
                dinheiroInicialBonus += DATA.instance.dinheiroInicialBonus;
            if (DATA.instance.levelAtual > 0)
                levelAtualNum = DATA.instance.levelAtual;       
        }

        //Se é 'modo select nave'(isso significa que foi selecionado na tela inicial), aplica no gameobject Nave o modelo de nave selecionado
        if (levelUpMode != 1 && PlayerPrefs.HasKey("tipoNaveSelecionado")) {
            Nave.naveModelo = PlayerPrefs.GetInt("tipoNaveSelecionado");
            Nave.aplicarModeloNaveAdvanced(PlayerPrefs.GetInt("tipoNaveSelecionado"));
        }

        //Se o jogo for inicializado sem passar pela tela título, cria o DATA
        if (DATA.instance == null) {
            //cria o gameObject DATA, para poder ser usado por todo o jogo
            GameObject inicializar = Instantiate(new GameObject(), new Vector2(0, 0), Quaternion.identity);
            inicializar.name = "DATA";
            inicializar.AddComponent(typeof(DATA));
            inicializar.GetComponent<DATA>().atualizarDados();
        }

        VFX.instance.init();
        Energia.instance.init();
        //toda vez que é resetado as vidas da nave o life é reativado, é preciso recolocar o life/energia/life/canhao na tela
        Energia.instance.antigaVidaMaxima = 0;
        Energia.instance.atualizarLeveis();

		VFX.instance.menuOpcoes.carregarOpcoesSalvas();

        // The tutorial coroutine is awaited, so no level starts until it finishes; the flag is
        // only written afterwards, so quitting mid-tutorial shows it again.
        if (PlayerPrefs.GetInt("tutorialJaVisto") == 0) {
            GameObject gTemp = Instantiate(tutorial, transform.position, Quaternion.identity);
            yield return gTemp.GetComponent<Tutorial>().init();
            Destroy(gTemp);
            PlayerPrefs.SetInt("tutorialJaVisto", 1);
        }

        if (levelUpMode == 0) {
            VFX.instance.dinheiroProximoLevelInfo.gameObject.SetActive(false);
            VFX.instance.pausado = false;

            //Nesse levelUpMode não tem porque dar ao jogador dinheiro para comprar upgrades, pois ele não pode comprar
            if (tipoLoad == 0 && gameMode != 1) {
                ganharDinheiro(3000 + dinheiroInicialBonus, true);
            }

            startLevel(checkpointLoad);

            VFX.instance.atualizarDinheiroInfo();
            VFX.instance.atualizarDinheiroProximoLevelInfo();
        }
        //Se a scene for a "UpgradeMenu" define a nave/inicia o menu de upgrades
        else if(levelUpMode == 1) {

            if (tipoLoad == 1) {
                initTipoLoad1();
            }
            //Se for a Selecao nave, não existe um save, e é ativado o painel de selecionar nave
            else {
                VFX.instance.UISelecionarNave.gameObject.SetActive(true);
            }
        }

    }

    public void teste() {
        Debug.Log("testando");
    }

    //esse método inicializa as variáveis do upgrade, energia e dinheiro quando o tipoLaod = 1
    public void initTipoLoad1() {

        VFX.instance.pausado = false;
        Nave.aplicarTipoNave(Nave.naveModelo, true);

        // initTipoLoad1 is only called when tipoLoad is 1, so this block runs only if tipoLoad
        // changed in between; it sets the first upgrade price from entry 0 of the ship's level-up
        // list.
        if (tipoLoad != 1) {
            arcadeClassicoCustoProximoLevel = LevelUp.instance.precoAtual(Nave.listaNaves.tiposNave[Nave.naveModelo].listaLevelUp[0][0], Nave.listaNaves.tiposNave[Nave.naveModelo].listaLevelUp[0][1], Nave.listaNaves.tiposNave[Nave.naveModelo].listaLevelUp[0][2]);
            //portanto adiciona o dinheiro a ser gasto
            if (gameMode != 1)
                ganharDinheiro(3000 + dinheiroInicialBonus, true);
        }
        VFX.instance.upgradeMenu.initArcadeClassico();


        startLevel(checkpointLoad);

        VFX.instance.atualizarDinheiroInfo();
        VFX.instance.atualizarDinheiroProximoLevelInfo();
    }

    //chamado para reiniciar a fase
    public void naveMorreu() {

        if (emTeste)
            return;

        if (naoReiniciarGameAoMorrer)
            return;

        // Stopping the spawn routine first keeps new waves from appearing during the slow-motion
        // restart.
        StopCoroutine(levelAtual.R_spawn);
		// Child slots 0 to 5 under "Habilidades" are expected to exist; any equipped ability
		// object in them is removed before the reload.
		for (int i = 0; i < 6; i++) {
			if(Nave.transform.Find("Habilidades").GetChild(i).childCount > 0)
				Destroy (Nave.transform.Find("Habilidades").GetChild(i).GetChild(0).gameObject);
		}
        SFX.instance.tocarMusica(null, 1, 3);
        StartCoroutine(restart(5));//recarrega a Scene, que por sua vez reinicia a misssão
    }

    public IEnumerator restart (float tempo){
        // Time runs at a tenth of normal speed, and the fixed step is scaled the same way (0.02 to
        // 0.002) so physics stays smooth; with tempo 5 the wait is 0.5 scaled seconds, about 5
        // real seconds.
        Time.timeScale = 0.1f;
        Time.fixedDeltaTime = 0.002f;
        SFX.instance.tocarMusica(null, 1, tempo/10);
        yield return new WaitForSeconds(tempo / 10);
        // Time settings must be restored before the reload, because timeScale persists across
        // scene loads.
        Time.fixedDeltaTime = 0.02f;
        Time.timeScale = 1;
        recarregarGameScene();
    }

	//chamado no método start das scenes
	public void startLevel(int checkpointNum = 0) {

        if (gameMode == 1) {
            // Challenge data is created once and reused by later calls in this scene.
            if (challengeData == null) {
                challengeData = Instantiate(challengeDataPrefab, transform.position, Quaternion.identity);
                challengeData.initChallenges(Lingua.instance.lingua, recarregarGameScene);
            }
            StartCoroutine(R_startChallenge());
        }
        else
            StartCoroutine(R_startLevel(checkpointNum));
	}

    public void startChallenge() {
        StartCoroutine(R_startLevel());
    }

	/// <summary>
	/// The title uses levelAtualNum as an index into both the language table and the level array,
	/// so it must be within range of both.
	/// </summary>
	IEnumerator R_startLevel(int checkpointNum = 0) {

        //teste pra ver se a rotina atualiza internamente a scenes Game e BattleScnene
        if (emTeste == false) {
        
            lifeEnergia.Find("Colisor").GetComponent<LifeEnergiaCollider>().aparecer(true);

            Nave.GetComponent<Nave>().controleAtivado = false;
            Nave.transform.position = new Vector3(0, -18, 0);
            VFX.instance.mudarCorTela(new Color(0, 0, 0, 1), false, 3,false);
            Energia.instance.numDeAuxCanhao = 0;

            yield return new WaitForSeconds(1);

            VFX.instance.mostrarTitulo(10, Lingua.instance.lingua.levelLingua[levelAtualNum].titulo, Lingua.instance.lingua.levelLingua[levelAtualNum].subTitulo);
            yield return new WaitForSeconds(3);
        }

        //deixa a tela do jogo transparente
        VFX.instance.mudarCorTela(new Color(0, 0, 0, 0), true, 2,false);

        // The level is created only after the fade starts, so its spawn routine never begins while
        // the screen is black.
        levelAtual = Instantiate(level[levelAtualNum], transform.position, Quaternion.identity);
        levelAtual.checkpointNum = checkpointNum;

        if (Nave.GetComponent<Nave>().ativada == false) Nave.GetComponent<Nave>().Reativar();

        //só inicia a rotina do level se for uma situação normal do jogo, no modo teste a rotina é desligada e não é necessario que  rotina seja ligada
        if (emTeste == false) {

            levelAtual.R_spawn = levelAtual.spawn();
            StartCoroutine(levelAtual.GetComponent<Level>().R_spawn);

            //mone a nave para a posição inicial
            Nave.transform.DOMoveY(-10f, 0.50f);
            //define a nave como morto = false
            Nave.GetComponent<Nave>().morto = false;
        }

        //Ativa os controles da nave, só é possível quando "Nave.tag = player" e "Nave.morto = false"
        Nave.GetComponent<Nave>().controleAtivado = true;

        //define o número de drones
        if (checkpointNum == 0) {
			Energia.instance.drones = (int)(LevelUp.instance.upgradeVlrAtual(2,4,0));

		}

        // Saving also sets tipoLoad to 1, so the next scene load restores from the file instead of
        // starting fresh.
        SaveGame();
    }

    //chamado quando a errada o boss com sucesso
    public void endLevel(bool force = false, bool animFTL = true) {
        StartCoroutine(R_endLevel(force, animFTL));
    }

    IEnumerator R_endLevel(bool force, bool animFTL = true) {
        //toca a animação de explosão a abre o menuLevelUp
        yield return new WaitForSeconds(2);

        //só acontece se a nave não estiver morta, o método chamdo normalmente após a onda é a que a nave morreu
        if (Nave.morto == false || force){

            Nave.GetComponent<Nave>().Desativar();

            SFX.instance.tocarMusica(null, 1, 3);

            //terminar animação da barra de energia do chefão
            Energia.instance.startBossLifeBar(null);

            if (animFTL) {
                //instanicia a nave indo na direção Norte
                Instantiate(NaveFTL, Nave.transform.position, Quaternion.identity);

                yield return new WaitForSeconds(4);
            }

            VFX.instance.endLevelScore.gameObject.SetActive(true);
            VFX.instance.endLevelScore.GetComponent<EndLevelScore>().init();

            //espera o "yieldFinaizado" de 'endLevelScore' ficar == true
            yield return new WaitUntil(() => VFX.instance.endLevelScore.GetComponent<EndLevelScore>().yieldFinalizado == true);

            VFX.instance.endLevelScore.gameObject.SetActive(false);

            // Advancing the level and clearing the checkpoint must come before SaveGame so the
            // reload starts the next level from its beginning.
            levelAtualNum += 1;

            checkpointLoad = 0; 

            Nave.life = Nave.lifeMaximo;

            SaveGame();

            //Reinicia o jogo
            recarregarGameScene();
        }
    }

    //ChallengeMode

    IEnumerator R_startChallenge() {

        // In challenges the level is created before the fade-in, unlike story levels;
        // challengeIndex must be within the challenge list.
        levelAtual = Instantiate(challengeData.challenges[challengeIndex], transform.position, Quaternion.identity);

        //teste pra ver se a rotina atualiza internamente a scenes Game e BattleScnene
        if (emTeste == false) {

            lifeEnergia.Find("Colisor").GetComponent<LifeEnergiaCollider>().aparecer(true);

            Nave.GetComponent<Nave>().controleAtivado = false;
            Nave.transform.position = new Vector3(0, -18, 0);
            VFX.instance.mudarCorTela(new Color(0, 0, 0, 1), false, 3,false);
            Energia.instance.numDeAuxCanhao = 0;

            yield return new WaitForSeconds(1);

            // The subtitle shows a 1-based number, so index 0 appears as challenge 1.
            VFX.instance.mostrarTitulo(10, Lingua.instance.lingua.challengesLingua.titulos[challengeIndex], Lingua.instance.lingua.challengesLingua.challenge + " " + (challengeIndex+1));
            yield return new WaitForSeconds(3);
        }

        //deixa a tela do jogo transparente
        VFX.instance.mudarCorTela(new Color(0, 0, 0, 0), true, 2,false);

        if (Nave.GetComponent<Nave>().ativada == false) Nave.GetComponent<Nave>().Reativar();

        //só inicia a rotina do level se for uma situação normal do jogo, no modo teste a rotina é desligada e não é necessario que  rotina seja ligada
        if (emTeste == false) {

            levelAtual.R_spawn = levelAtual.spawn();
            StartCoroutine(levelAtual.GetComponent<Level>().R_spawn);

            //mone a nave para a posição inicial
            Nave.transform.DOMoveY(-10f, 0.50f);
            //define a nave como morto = false
            Nave.GetComponent<Nave>().morto = false;
        }

        //Ativa os controles da nave, só é possível quando "Nave.tag = player" e "Nave.morto = false"
        Nave.GetComponent<Nave>().controleAtivado = true;

        SaveGame();
    }

    public void endChallenge() {
        StartCoroutine(R_endChallenge());
    }

    public IEnumerator R_endChallenge() {

        //toca a animação de explosão a abre o menuLevelUp
        yield return new WaitForSeconds(2);

        //só acontece se a nave não estiver morta, o método chamdo normalmente após a onda é a que a nave morreu
        if (Nave.morto == false) {

            //instanicia a nave indo na direção Norte
            Instantiate(NaveFTL, Nave.transform.position, Quaternion.identity);

            Nave.GetComponent<Nave>().Desativar();

            SFX.instance.tocarMusica(null, 1, 3);

            //terminar animação da barra de energia do chefão
            Energia.instance.startBossLifeBar(null);

            yield return new WaitForSeconds(4);

            VFX.instance.endLevelScore.gameObject.SetActive(true);
            VFX.instance.endLevelScore.GetComponent<EndLevelScore>().init();

            //espera o "yieldFinaizado" de 'endLevelScore' ficar == true
            yield return new WaitUntil(() => VFX.instance.endLevelScore.GetComponent<EndLevelScore>().yieldFinalizado == true);

            VFX.instance.endLevelScore.gameObject.SetActive(false);
        }
    }

    //Sair do jogo, somente para cenas que não seja a cena "BattleScene"
    public void quit() {
        carregarGameScene("Title", true);
    }

    public void ganharDinheiro(int qtd, bool feedback = true) {
        if (qtd > 0) {
            // The multiplier is applied only to positive amounts, so spending (negative qtd) is
            // never scaled; with Easy's 1.5, a pickup of 100 gives 150.
            qtd = (int)(qtd*dinheiroExtraMultiplicador);
            if (feedback) {
                VFX.instance.DMGPopUp(qtd, Nave.transform.position, 3);
                SFX.instance.tocarSFX(SFXDinheiro, UnityEngine.Random.Range(0.8f, 1.2f), 0.5f, 4);
            }
        }

        // Both the spendable balance and the lifetime total move together here, but only dinheiro
        // is reduced when an upgrade is bought, so dinheiroTotal keeps growing and is what is
        // compared against the cost threshold.
        dinheiro += qtd;
        dinheiroTotal += qtd;

        //Arcade Clássico
        if (levelUpMode == 1) {

            // Each pass of the loop buys one upgrade while the lifetime total covers the
            // accumulated cost threshold; several upgrades can be bought by one call if a large
            // amount arrives at once.
            while (dinheiroTotal >= arcadeClassicoCustoProximoLevel) {

                //se já maxxou todos os upgrades da lista escolhe um aleatório
                int[] upgradeProximoARankear;
                if (Nave.arcadeClassicoLevelListaMaxed == true) {
                    //se chegar no máximo de upgrades da nave
                    if (Nave.arcadeClassicoProximoUpdateRandom == null) break;

                    upgradeProximoARankear = Nave.arcadeClassicoProximoUpdateRandom;
                }
                else if (Nave.naveLevel >= Nave.listaNaves.tiposNave[Nave.naveModelo].listaLevelUp.Length) {
                    Nave.arcadeClassicoLevelListaMaxed = true;

                    //define o próximo random
                    Nave.arcadeClassicoProximoUpdateRandom = Nave.getNextUpgratable();
                    upgradeProximoARankear = Nave.arcadeClassicoProximoUpdateRandom;

                    //se chegar no máximo de upgrades da nave
                    if (Nave.arcadeClassicoProximoUpdateRandom == null) break;
                }
                else {
                    upgradeProximoARankear = new int[3] { Nave.listaNaves.tiposNave[Nave.naveModelo].listaLevelUp[Nave.naveLevel][0], Nave.listaNaves.tiposNave[Nave.naveModelo].listaLevelUp[Nave.naveLevel][1], Nave.listaNaves.tiposNave[Nave.naveModelo].listaLevelUp[Nave.naveLevel][2] };
                }


                //desconta o dinheiro do total
                dinheiro -= LevelUp.instance.precoAtual(upgradeProximoARankear[0], upgradeProximoARankear[1], upgradeProximoARankear[2]);

                //aumenta o nível de uma opção do UpgradeMenu
                LevelUp.instance.levelUp(upgradeProximoARankear[0], upgradeProximoARankear[1], upgradeProximoARankear[2]);

                //aumenta o nivel de upgrade da Nave
                Nave.naveLevel += 1;

                VFX.instance.TextPopUp("Level " + Nave.naveLevel, Nave.transform.position);
                SFX.instance.tocarSFX(VFX.instance.upgradeMenu.levelUpSFX, 1, 0.5f, 6);

                //se chegar no máximo de upgrades da nave
                if (Nave.naveLevel >= Nave.listaNaves.tiposNave[Nave.naveModelo].listaLevelUp.Length) {
                    Nave.arcadeClassicoLevelListaMaxed = true;

                    //define o próximo random
                    Nave.arcadeClassicoProximoUpdateRandom = Nave.getNextUpgratable();
                    upgradeProximoARankear = Nave.arcadeClassicoProximoUpdateRandom;

                    if (Nave.arcadeClassicoProximoUpdateRandom == null) break;
                }
                else {
                    upgradeProximoARankear = new int[3] { Nave.listaNaves.tiposNave[Nave.naveModelo].listaLevelUp[Nave.naveLevel][0], Nave.listaNaves.tiposNave[Nave.naveModelo].listaLevelUp[Nave.naveLevel][1], Nave.listaNaves.tiposNave[Nave.naveModelo].listaLevelUp[Nave.naveLevel][2] };
                }

                //define o próximo preço
                arcadeClassicoCustoProximoLevel += LevelUp.instance.precoAtual(upgradeProximoARankear[0], upgradeProximoARankear[1], upgradeProximoARankear[2]);

                VFX.instance.atualizarDinheiroProximoLevelInfo();

            }


        }

        VFX.instance.atualizarDinheiroInfo();

    }

    //--SAVES E LOADS------------------------

    public void SaveGame() {
        // Challenges never write the save file, so their progress doesn't overwrite the story
        // save.
        if (gameMode == 1)
            return;

        tipoLoad = 1;

        // DATA is refreshed first because the save reads some of its values.
        DATA.instance.atualizarDados();//organiza alguns valores a serem referenciados no save

        save.saveGame();

        if (save.criarSaveFile() == false) {
            Debug.LogError("Não foi possível criar o arquivo de save");
        }
    }

    public bool LoadGame() {

        if (save.carregarSaveFile() == false) {
            Debug.LogError("Arquivo não encontrado!!!");
            return false;
        }

        save.loadGame();
        return true;

    }

    //---CONTROLES DE LISTA-----

    public void inimigoMorreu(GameObject obj) {
        ++inimigosDestruidos;
    }

    //---TESTES---------------

    public void matarTodosTirosInimigos() {
        for(int i=0; i < ListaTirosInimigos.Count; i++) {
            if (ListaTirosInimigos[i] != null)
                ListaTirosInimigos[i].Morrer(null,false);
        }
    }

    public GameObject[] getTodosDaLayer(int layer, bool pegarAquelesSemVida = false) {
        // Scans every active GameObject in the scene, so the cost grows with object count; enemies
        // whose life has run out are skipped unless pegarAquelesSemVida is set.
        GameObject[] allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];

        List<GameObject> result = new List<GameObject>();

        for (int i = 0; i < allObjects.Length; i++) {
            if (allObjects[i].layer == layer) {
                if (allObjects[i].GetComponent<Inimigo>() != null && allObjects[i].GetComponent<Inimigo>().vidaAcabou == true && !pegarAquelesSemVida) continue;
                result.Add(allObjects[i]);
            }
        }

        if (result.Count == 0) return new GameObject[] { };

        return result.ToArray();
    }

    //------------

    void OnApplicationQuit() {

        isQuitting = true;

    }

    public void VoltarTelaTitulo() {
        StartCoroutine(R_VoltarTelaTitulo());
    }

    IEnumerator R_VoltarTelaTitulo() {

        //espera o prompt da escolha
        yield return VFX.instance.prompt.Prompt(Lingua.instance.lingua.menuPauseLingua.sairPrompt, Lingua.instance.lingua.comumLingua.sim, Lingua.instance.lingua.comumLingua.cancel, string.Empty);
        if (VFX.instance.prompt.promptResposta == 1) {//se escolheu sair       
            // Setting isQuitting before the scene change lets destroyed objects tell a scene exit
            // apart from normal destruction.
            isQuitting = true;
            VFX.instance.mudarCorTela(Color.black, true, 1.5f, true);
            yield return new WaitForSecondsRealtime(1.5f);
            carregarGameScene("Title", true);
        }
        else//escolheu não
            VFX.instance.upgradeMenu.menuPause.transform.Find("Sair").GetComponent<UnityEngine.UI.Button>().Select();

    }

    //chamado no método CLOSE do UpgradeGUI (após o Level UP de uma nave) e na  classe 'EndLevelScore' (após vencer um stage), no método 'endStage()'
    public void recarregarGameScene(int garbage = 0) {
        carregarGameScene("Game", false);
    }

    private void carregarGameScene(string scene, bool carregarComLoadingScreen = true) {

        isQuitting = true;

        // Normal time is restored here too, since a load can be triggered while slow motion or a
        // pause is in effect.
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;

        // The target scene is stored on DATA, which outlives the load, so the loading screen can
        // open it.
        DATA.instance.scene = scene;

        if(carregarComLoadingScreen)
            SceneManager.LoadScene("LoadingScreen");
        else
            SceneManager.LoadScene(scene);

    }

}

/// <summary>
/// Data for one buff; tipo selects the kind per the table below, and the meaning of vlr1 to vlr3
/// depends on tipo.
/// </summary>
public class Buff {
    //Referência do buff:
    //0 = ZIPTIE DIRETO (HIT)
    //1 = PLASMA
    //2 = ZIPTIE POISON (CONTINUO)
    //3 = SPYDER
    //4 = SPYDER BOOSTER
    //5 = AURA (ENERGIA)

    public int tipo;
    public GameObject origem;
    public float vlr1;
    public float vlr2;
    public float vlr3;
}
