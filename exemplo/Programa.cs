using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does the Unity player's part. It takes the title screen's choices from its
/// arguments, loads the scene "Game" and runs frames, printing the game's log, the texts shown and
/// a status line every few seconds.
/// </summary>
public static class Programa
{
    const string ajuda = @"exemplo [options]
  --fase N          story stage, 1 to 5 (default 1)
  --dificuldade N   0 easy, 1 normal, 2 hard (default 1)
  --continuar       continue from the save file (load type 1) instead of a new game
  --classico        classic level-up mode (ship selection, automatic upgrades)
  --jogador DANO    the stand-in player hits every enemy with DANO each second
  --deus            god mode, as the title screen's cheat
  --segundos N      stop after N seconds of game time (default 900)
  --ate-fase N      stop when stage N starts (default: the stage after the chosen one)
  --pasta DIR       folder for the save files (default ./save)";

    public static int Main(string[] args)
    {
        int fase = 1, dificuldade = 1, tipoLoad = 0, levelUpMode = 0, ateFase = -1;
        float dano = 0, segundos = 900;
        bool deus = false;
        string pasta = "save";
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--fase": fase = int.Parse(args[++i]); break;
                case "--dificuldade": dificuldade = int.Parse(args[++i]); break;
                case "--continuar": tipoLoad = 1; break;
                case "--classico": levelUpMode = 1; break;
                case "--jogador": dano = float.Parse(args[++i], CultureInfo.InvariantCulture); break;
                case "--deus": deus = true; break;
                case "--segundos": segundos = float.Parse(args[++i], CultureInfo.InvariantCulture); break;
                case "--ate-fase": ateFase = int.Parse(args[++i]); break;
                case "--pasta": pasta = args[++i]; break;
                default: Console.WriteLine(ajuda); return args[i] == "--ajuda" ? 0 : 1;
            }
        }
        if (ateFase < 0) ateFase = fase + 1;

        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.GetFullPath(pasta));
        Time.captureFramerate = 50;
        Cenas.Registrar();
        Cenas.Escolhas(0, fase - 1, dificuldade, tipoLoad, levelUpMode, 0, deus);
        if (dano > 0) new GameObject("Jogador").AddComponent<Jogador>().dano = dano;

        Engine.LoadScene("Game");
        float proximoStatus = 0, parar = float.MaxValue;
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
            if (parar == float.MaxValue && GM.instance != null && GM.instance.levelAtualNum + 1 >= ateFase && GM.instance.levelAtual == null && Time.frameCount > 5)
            {
                Console.WriteLine("Stage " + (GM.instance.levelAtualNum + 1) + " reached; stopping.");
                parar = Time.time + 1;
            }
        }
        Status();
        Engine.Quit();
        return 0;
    }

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
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0,7:0.0}s] stage {1} checkpoint {2} | enemies {3} (destroyed {4}) | enemy shots {5} | money {6} | ship life {7}/{8}",
            Time.time, gm.levelAtualNum + 1, gm.checkpointLoad, gm.ListaInimigos.Count, gm.inimigosDestruidos, gm.ListaTirosInimigos.Count, gm.dinheiro, gm.Nave.life, gm.Nave.lifeMaximo));
    }
}
