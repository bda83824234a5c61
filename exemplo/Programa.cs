/*
 * Parses the command line, points the save folder at a local directory, loads a scene and steps it
 * frame by frame until a time limit or a stop condition is reached. Each frame it reports arriving
 * enemies, scene changes, save writes and a periodic status. It also drives scripted clicks
 * through Cliques using step counters for the ship choice, quitting, the upgrade menu and
 * challenges, each paced by its own next-step time. A stop sets parar one second ahead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the Unity player's part. It takes the title screen's choices from its
/// arguments, loads the scene "Game" and runs frames, printing the game's log, the texts shown and
/// a status line every few seconds. The player's clicks it is asked for are calls of the handlers
/// the buttons are bound to.
/// </summary>
public static class Programa
{
    const string ajuda = @"exemplo [options]
  --fase N          story stage, 1 to 5 (default 1)
  --dificuldade N   0 easy, 1 normal, 2 hard (default 1)
  --continuar       continue from the save file (load type 1) instead of a new game
  --classico        classic level-up mode: the ship selection opens first
  --nave N          in the ship selection, click right N times, then choose (default 0)
  --jogador DANO    the stand-in player hits every enemy with DANO each second
  --deus            god mode, as the title screen's cheat
  --sair sim|nao    at --sair-em seconds, open the pause menu, click Exit and answer the prompt
  --sair-em N       (default 30)
  --menu CLIQUES    in advanced mode at --menu-em seconds, pause (the upgrade menu opens), make
                    the clicks, comma-separated, one every two seconds, then pause again:
                    arma T A (weapon A of type T), comprar U (buy upgrade U), reparo, drone,
                    reset, sim|nao (the prompt's answer)
  --menu-em N       (default 30)
  --desafio N       challenge mode: the challenge menu opens (as the title screen opens it),
                    entry N (1 to 6) is selected and pressed; --classico answers its level-up
                    prompt with Classic, else Advanced; stops when the menu is back with the medal
  --debug           open the scene as the editor would (no title screen, no DATA) with the
                    debug overlay on in GM
  --stress          the stress test's scene, in real time, until the test ends
  --segundos N      stop after N seconds of game time (default 900)
  --ate-fase N      stop when stage N starts (default: the stage after the chosen one, or with
                    --continuar after the saved one)
  --pasta DIR       folder for the save files (default ./save)";

    public static int Main(string[] args)
    {
        int fase = 1, dificuldade = 1, tipoLoad = 0, levelUpMode = 0, ateFase = -1, nave = 0, desafio = 0;
        float dano = 0, segundos = 900, sairEm = 30, menuEm = 30;
        bool deus = false, debug = false, stress = false;
        string pasta = "save", sair = null;
        string[] menu = null;
        // Options with a value take the next argument through ++i, so a value missing at the end
        // throws. Floats are parsed with the invariant culture, so 2.5 reads the same under any
        // locale. An unknown option prints the help and exits with 1; --ajuda exits with 0.
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--fase": fase = int.Parse(args[++i]); break;
                case "--dificuldade": dificuldade = int.Parse(args[++i]); break;
                case "--continuar": tipoLoad = 1; break;
                case "--classico": levelUpMode = 1; break;
                case "--nave": nave = int.Parse(args[++i]); break;
                case "--jogador": dano = float.Parse(args[++i], CultureInfo.InvariantCulture); break;
                case "--deus": deus = true; break;
                case "--sair": sair = args[++i]; break;
                case "--sair-em": sairEm = float.Parse(args[++i], CultureInfo.InvariantCulture); break;
                case "--menu": menu = args[++i].Split(','); break;
                case "--menu-em": menuEm = float.Parse(args[++i], CultureInfo.InvariantCulture); break;
                case "--desafio": desafio = int.Parse(args[++i]); break;
                case "--debug": debug = true; break;
                case "--stress": stress = true; break;
                case "--segundos": segundos = float.Parse(args[++i], CultureInfo.InvariantCulture); break;
                case "--ate-fase": ateFase = int.Parse(args[++i]); break;
                case "--pasta": pasta = args[++i]; break;
                default: Console.WriteLine(ajuda); return args[i] == "--ajuda" ? 0 : 1;
            }
        }
        // Path.GetFullPath makes a relative --pasta relative to the current directory. The folder
        // is set before the save is loaded below.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.GetFullPath(pasta));
        SAVE salvo = new SAVE();
        // levelAtual is zero-based, so a save at levelAtual 2 is stage 3 and the run stops when
        // stage 4 starts. Without --continuar, or if loading fails, --fase 1 gives 2. Because of
        // the short-circuit, carregarSaveFile runs only with --continuar.
        if (ateFase < 0) ateFase = (tipoLoad == 1 && salvo.carregarSaveFile() ? salvo.levelAtual + 1 : fase) + 1;
        Cenas.Registrar();
        // The stress test returns before the fixed frame rate and the title choices are set.
        if (stress) return StressTest();

        // With captureFramerate at 50, each frame advances game time by 1/50 s whatever real time
        // passes, so the default 900 seconds is 45000 frames.
        Time.captureFramerate = 50;
        if (debug)
            CenaJogo.inspetor = gm =>
            {
                gm.DEBUGinfoAtivado = true;
                gm.levelAtualNum = fase - 1;
                gm.dificuldade = dificuldade;
                gm.tipoLoad = tipoLoad;
                gm.levelUpMode = levelUpMode;
                gm.godMode = deus;
            };
        else Cenas.Escolhas(0, fase - 1, dificuldade, tipoLoad, levelUpMode, 0, deus);
        // Jogador keeps itself across scene loads.
        if (dano > 0) new GameObject("Jogador").AddComponent<Jogador>().dano = dano;

        Cenas.abrirDesafios = desafio > 0;
        // Challenge mode starts on Title, with abrirDesafios set just before; every other mode
        // loads Game directly.
        Engine.LoadScene(desafio > 0 ? "Title" : "Game");
        int passoDesafio = 0;
        float proximoPassoDesafio = 0;
        float proximoStatus = 0, parar = float.MaxValue;
        int passoNave = 0;
        float proximoPassoNave = 0;
        int passoSair = 0;
        float proximoPassoSair = 0;
        int passoMenu = 0;
        float proximoPassoMenu = 0;
        while (Time.time < segundos && Time.time < parar)
        {
            Engine.RunFrame();
            Chegadas();
            Cena();
            Save();
            if (Time.time >= proximoStatus)
            {
                proximoStatus = Time.time + 5;
                Status();
            }
            // Once the selection panel shows its first ship: the right arrow nave times, then choose,
            // a click every two seconds.
            if (passoNave <= nave && VFX.instance != null && VFX.instance.UISelecionarNave.gameObject.activeInHierarchy && VFX.instance.UISelecionarNave.nomeNave.text != "" && Time.unscaledTime >= proximoPassoNave)
            {
                // The first pass only sets the timer, because proximoPassoNave is still 0. After
                // that, passoNave++ < nave clicks right until passoNave reaches nave, and then
                // chooses. With nave 2 that is right, right, choose, after which passoNave is 3
                // and the steps end.
                if (proximoPassoNave > 0) Cliques.Nave(passoNave++ < nave);
                proximoPassoNave = Time.unscaledTime + 2;
            }
            // Quitting: pause and Exit, then a second later the answer, then (for "no") closing the
            // pause menu; the menu stops game time, so these steps count real time.
            if (sair != null && passoSair < 3 && GM.instance != null && GM.instance.levelAtual != null && Time.time >= sairEm && Time.unscaledTime >= proximoPassoSair)
            {
                // There are at most three steps: Exit, the answer, then Pausa only when the answer
                // was not sim. With sim, the third step just ends the sequence.
                if (passoSair == 0) Cliques.Sair();
                else if (passoSair == 1) Cliques.Responder(sair == "sim");
                else if (sair != "sim") Cliques.Pausa();
                passoSair++;
                proximoPassoSair = Time.unscaledTime + 1;
            }
            // The upgrade menu: pause, each click two seconds after the last with what the menu then
            // shows, and pause again.
            if (menu != null && passoMenu <= menu.Length + 1 && GM.instance != null && GM.instance.levelAtual != null && Time.time >= menuEm && Time.unscaledTime >= proximoPassoMenu)
            {
                // Step 0 pauses without MostrarMenu. Steps 1 to n show the menu and make click n,
                // and step n + 1 shows it and pauses again. With --menu "comprar 0,sim" that is
                // four steps, six real seconds from first to last.
                if (passoMenu > 0) Cliques.MostrarMenu();
                if (passoMenu == 0 || passoMenu > menu.Length) Cliques.Pausa();
                else Cliques.Menu(menu[passoMenu - 1].Trim());
                passoMenu++;
                proximoPassoMenu = Time.unscaledTime + 2;
            }
            if (desafio > 0 && Time.unscaledTime >= proximoPassoDesafio)
            {
                proximoPassoDesafio = Time.unscaledTime + 2;
                // Cliques.Desafio advances passoDesafio itself. The float.MaxValue check keeps the
                // first stop time.
                if (Cliques.Desafio(ref passoDesafio, desafio - 1, levelUpMode == 1) && parar == float.MaxValue)
                {
                    Console.WriteLine("The challenge menu is back; stopping.");
                    parar = Time.time + 1;
                }
            }
            // Challenge mode is excluded because it starts on Title itself.
            if (Engine.ActiveScene == "Title" && parar == float.MaxValue && desafio == 0)
            {
                Console.WriteLine("The title screen was reached; stopping.");
                parar = Time.time + 1;
            }
            // Stops once the stage counter reaches ateFase while no stage object is loaded. With
            // ateFase 2, that is when levelAtualNum is 1 and levelAtual is null. The first five
            // frames never stop the run.
            if (parar == float.MaxValue && desafio == 0 && GM.instance != null && GM.instance.levelAtualNum + 1 >= ateFase && GM.instance.levelAtual == null && Time.frameCount > 5)
            {
                Console.WriteLine("Stage " + (GM.instance.levelAtualNum + 1) + " reached; stopping.");
                parar = Time.time + 1;
            }
        }
        Status();
        string desafios = Path.Combine(Application.persistentDataPath, "saveChallenge.json");
        if (desafio > 0 && File.Exists(desafios)) Console.WriteLine("saveChallenge.json: " + File.ReadAllText(desafios).Trim());
        Engine.Quit();
        return 0;
    }

    /// <summary>
    /// In real time, as the frame rate is what the test measures.
    /// </summary>
    static int StressTest()
    {
        // A captureFramerate of 0 lets game time follow the clock, and for the same reason the
        // status line is paced with DateTime.
        Time.captureFramerate = 0;
        Engine.LoadScene("StressTest");
        StressTest teste = UnityEngine.Object.FindObjectOfType<StressTest>();
        DateTime proximoStatus = DateTime.Now;
        while (teste.fps.text != "Teste encerrado!")
        {
            Engine.RunFrame();
            if (DateTime.Now >= proximoStatus)
            {
                proximoStatus = DateTime.Now.AddSeconds(5);
                Status();
            }
        }
        // Runs one more frame after the end text appears, then prints the test's result text.
        Engine.RunFrame();
        Console.WriteLine(teste.texto.text);
        Engine.Quit();
        return 0;
    }

    /// <summary>
    /// vistos keeps every enemy ever seen, so each enemy is counted once even while it stays in
    /// ListaInimigos.
    /// </summary>
    static HashSet<Inimigo> vistos = new HashSet<Inimigo>();
    static List<string> chegados = new List<string>();
    static float proximaChegada;

    /// <summary>
    /// Prints, once a second, the enemies that came in since the last time.
    /// </summary>
    static void Chegadas()
    {
        if (GM.instance == null) return;
        foreach (Inimigo i in GM.instance.ListaInimigos)
            if (vistos.Add(i)) chegados.Add(i.name.Replace("(Clone)", ""));
        if (Time.time < proximaChegada || chegados.Count == 0) return;
        proximaChegada = Time.time + 1;
        Console.WriteLine(string.Format("[{0,7:0.0}s] in: {1}", Time.time, string.Join(", ", chegados.GroupBy(n => n).Select(g => g.Count() + " " + g.Key))));
        chegados.Clear();
    }

    static GM gmAnterior;
    static string cenaAnterior = "";

    static void Cena()
    {
        // Prints when the scene name changes, or when a new non-null GM appears in the same scene.
        // A GM going away in the same scene only updates the stored values.
        if (Engine.ActiveScene == cenaAnterior && GM.instance == gmAnterior) return;
        if (Engine.ActiveScene != cenaAnterior || GM.instance != null)
            Console.WriteLine(string.Format("[{0,7:0.0}s] scene {1} loaded", Time.time, Engine.ActiveScene));
        cenaAnterior = Engine.ActiveScene;
        gmAnterior = GM.instance;
    }

    static DateTime saveAnterior;

    /// <summary>
    /// Prints what the story save file says each time it is written.
    /// </summary>
    static void Save()
    {
        string arquivo = Path.Combine(Application.persistentDataPath, "save.json");
        // Comparing the last write time prints each write once; the stage is shown as levelAtual +
        // 1.
        if (!File.Exists(arquivo) || File.GetLastWriteTimeUtc(arquivo) == saveAnterior) return;
        saveAnterior = File.GetLastWriteTimeUtc(arquivo);
        SAVE save = JsonUtility.FromJson<SAVE>(File.ReadAllText(arquivo));
        Console.WriteLine(string.Format("[{0,7:0.0}s] save.json: stage {1}, checkpoint {2}, money {3}, life {4}", Time.time, save.levelAtual + 1, save.checkpoint, save.dinheiro, save.life));
    }

    public static void Status()
    {
        GM gm = GM.instance;
        if (gm == null)
        {
            Console.WriteLine(string.Format("[{0,7:0.0}s] scene {1}", Time.time, Engine.ActiveScene));
            return;
        }
        // The invariant culture fixes the number format of this line; without a GM, only the scene
        // name is printed.
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0,7:0.0}s] stage {1} checkpoint {2} | enemies {3} (destroyed {4}) | enemy shots {5} | money {6} | ship life {7}/{8}",
            Time.time, gm.levelAtualNum + 1, gm.checkpointLoad, gm.ListaInimigos.Count, gm.inimigosDestruidos, gm.ListaTirosInimigos.Count, gm.dinheiro, gm.Nave.life, gm.Nave.lifeMaximo));
    }
}
