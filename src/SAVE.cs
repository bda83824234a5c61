/*
 * Holds the story run as plain fields that JsonUtility serializes. saveGame copies values from GM,
 * DATA, the ship, Energia and LevelUp into these fields, and criarSaveFile then writes them out as
 * JSON. carregarSaveFile reads the file back into the same fields, and loadGame then pushes them
 * into the game. Both file methods log any exception and return false instead of throwing.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// The story run's save file (save.json under Application.persistentDataPath): stage, checkpoint,
/// money, life, ship and every upgrade level. saveGame takes the values from the game and loadGame
/// puts them back.
/// </summary>
[System.Serializable]
public class SAVE
{
    public int levelAtual;
    public int checkpoint;
    public int dificuldade;
    public int levelUpMode;
    public int dinheiro;
    public int dinheiroTotal;
    public int arcadeClassicoCustoProximoLevel;
    public float life;
    public int naveModelo;
    public int naveLevel;
    public int drones;
    public int resetsQtd;
    public int auxSelecionado;
    public int[] armasEquipadas;
    // armasLevel flattened, in the order of its loops.
    public int[] armasLevel;

    string caminho()
    {
        return Application.persistentDataPath + "/save.json";
    }

    public void saveGame()
    {
        GM gm = GM.instance;
        levelAtual = gm.levelAtualNum;
        checkpoint = gm.checkpointLoad;
        dificuldade = DATA.instance.dificuldade;
        levelUpMode = DATA.instance.levelUpMode;
        dinheiro = gm.dinheiro;
        dinheiroTotal = gm.dinheiroTotal;
        arcadeClassicoCustoProximoLevel = gm.arcadeClassicoCustoProximoLevel;
        life = gm.Nave.life;
        naveModelo = gm.Nave.naveModelo;
        naveLevel = gm.Nave.naveLevel;
        drones = Energia.instance.drones;
        resetsQtd = Energia.instance.resetsQtd;
        auxSelecionado = LevelUp.instance.auxSelecionado;
        // A copy, so equipping weapons after saveGame does not change the array that is written.
        armasEquipadas = (int[])LevelUp.instance.armasEquipadas.Clone();

        // JsonUtility cannot serialize the jagged three-level array, so it is flattened by type,
        // then weapon, then upgrade. For example, two types of three weapons with five upgrades
        // each give 30 ints.
        System.Collections.Generic.List<int> niveis = new System.Collections.Generic.List<int>();
        int[][][] armasLevel3 = LevelUp.instance.armasLevel;
        for (int t = 0; t < armasLevel3.Length; t++)
            for (int a = 0; a < armasLevel3[t].Length; a++)
                niveis.AddRange(armasLevel3[t][a]);
        armasLevel = niveis.ToArray();
    }

    public bool criarSaveFile()
    {
        try
        {
            StreamWriter arquivo = File.CreateText(caminho());
            arquivo.WriteLine(JsonUtility.ToJson(this));
            arquivo.Close();
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
            return false;
        }
        return true;
    }

    public bool carregarSaveFile()
    {
        // A missing file returns false without logging anything.
        if (!File.Exists(caminho())) return false;
        try
        {
            JsonUtility.FromJsonOverwrite(File.ReadAllText(caminho()), this);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
            return false;
        }
        return true;
    }

    public void loadGame()
    {
        GM gm = GM.instance;
        gm.levelAtualNum = levelAtual;
        gm.checkpointLoad = checkpoint;
        gm.dinheiro = dinheiro;
        gm.dinheiroTotal = dinheiroTotal;
        gm.arcadeClassicoCustoProximoLevel = arcadeClassicoCustoProximoLevel;
        gm.Nave.life = life;
        gm.Nave.naveModelo = naveModelo;
        gm.Nave.naveLevel = naveLevel;
        Energia.instance.drones = drones;
        Energia.instance.resetsQtd = resetsQtd;
        LevelUp.instance.auxSelecionado = auxSelecionado;
        // A save without this array keeps the current equipped weapons; otherwise LevelUp takes
        // this same array instance.
        if (armasEquipadas != null) LevelUp.instance.armasEquipadas = armasEquipadas;

        int[][][] armasLevel3 = LevelUp.instance.armasLevel;
        int i = 0;
        // Refills in the order saveGame flattened, so the shape of LevelUp's array must match the
        // one that was saved. If the saved list is shorter, the remaining levels keep their
        // current values, and extra saved values are ignored.
        for (int t = 0; t < armasLevel3.Length; t++)
            for (int a = 0; a < armasLevel3[t].Length; a++)
                for (int u = 0; u < armasLevel3[t][a].Length && armasLevel != null && i < armasLevel.Length; u++)
                    armasLevel3[t][a][u] = armasLevel[i++];
    }
}
