/*
 * Holds the weapon prefabs and the upgrade table, and tracks levels and equipped weapons. Awake
 * builds the table and derives armasLevel and armasAtivas from it. Value and price queries combine
 * a table row with the current level. levelUp, resetLevels and equiparTodasArmas push their
 * changes to the ship through GM.instance.Nave. subirLevelTodasSkills only changes the levels.
 */
using UnityEngine;

/// <summary>
/// The upgrade tables and levels. upgradesValores[type][weapon][upgrade] holds {start value, value
/// per level, maximum level, price, price per level}; armasLevel holds the level of each upgrade,
/// -1 where the weapon has no such upgrade. For consumables (type 5) the level counts the uses, so
/// the price rises with them.
/// </summary>
public class LevelUp : MonoBehaviour
{
    public static LevelUp instance = null;

    //prefabs das armas de cada tipo, juntados em habilidades
    public Habilidade[] primarias;
    public Habilidade[] secundarias;
    public Habilidade[] auxiliares;
    public Habilidade[] upgradesNave;
    public Habilidade[] defensivas;
    [HideInInspector]
    public Habilidade[][] habilidades;

    public float[][][][] upgradesValores;
    public int[][][] armasLevel;
    public bool[][] armasAtivas;
    public int[] armasEquipadas = new int[] { 0, 0, -1, -1, 0, -1 };
    public int[] armaSelecionadaParaUpgrade = new int[2];
    public int auxSelecionado;

    void Awake()
    {
        // This is a singleton; a second copy destroys its own GameObject.
        if (instance == null) instance = this;
        else if (instance != this) Destroy(gameObject);

        // habilidades is indexed by type 0 to 4 in this order. The table below has a sixth type,
        // 5, that has no prefab array here.
        habilidades = new Habilidade[][] { primarias, secundarias, auxiliares, upgradesNave, defensivas };

        // A row of zeros means the upgrade does not exist. Its maximum level and its price are
        // both 0, so the existence test in the loop below marks it -1.
        float[] nenhum = new float[] { 0, 0, 0, 0, 0 };
        // Example: primárias weapon 0 upgrade 2 is {0.3, -0.03, 5, 250, 150}. At level 3 its value
        // is 0.3 - 0.03*3 = 0.21, and the next level costs 250 + 150*3 = 700.
        upgradesValores = new float[][][][]
        {
            new float[][][] { //primárias
                new float[][] { new float[] { 1, 1, 4, 300, 200 }, new float[] { 20, 2, 5, 200, 150 }, new float[] { 0.3f, -0.03f, 5, 250, 150 }, new float[] { 1, 0.5f, 5, 300, 200 }, new float[] { 0, 5, 5, 300, 200 } },
                new float[][] { new float[] { 1, 1, 4, 300, 200 }, new float[] { 15, 2, 5, 200, 150 }, new float[] { 0.4f, -0.04f, 5, 250, 150 }, new float[] { 1, 0.5f, 5, 300, 200 }, nenhum },
                new float[][] { new float[] { 1, 0.5f, 5, 300, 200 }, new float[] { 1, 1, 5, 250, 150 }, new float[] { 2, 0.5f, 5, 250, 150 }, new float[] { 2, 0.3f, 5, 200, 150 }, new float[] { 1, 0.2f, 5, 200, 150 } },
                new float[][] { new float[] { 5, 1, 5, 300, 200 }, new float[] { 60, -5, 5, 250, 150 }, new float[] { 0.6f, -0.05f, 5, 250, 150 }, new float[] { 0.5f, 0.25f, 5, 300, 200 }, new float[] { 5, -0.5f, 5, 200, 150 } },
                new float[][] { new float[] { 1, 1, 4, 300, 200 }, new float[] { 15, 2, 5, 200, 150 }, new float[] { 0.4f, -0.04f, 5, 250, 150 }, new float[] { 1, 1, 5, 300, 200 }, new float[] { 1, 1, 5, 300, 200 } },
            },
            new float[][][] { //secundárias
                new float[][] { new float[] { 2, 1, 4, 400, 250 }, new float[] { 12, 2, 5, 250, 150 }, new float[] { 50, 10, 5, 300, 200 }, new float[] { 2, 1, 5, 400, 250 }, new float[] { 3, 0.5f, 5, 250, 150 } },
                new float[][] { new float[] { 1, 1, 4, 400, 250 }, new float[] { 3, 1, 5, 300, 200 }, new float[] { 1, 0.5f, 5, 400, 250 }, new float[] { 0, 1, 1, 800, 0 }, new float[] { 1, 1, 3, 600, 400 } },
                new float[][] { new float[] { 1, 1, 3, 500, 300 }, new float[] { 10, 5, 5, 400, 250 }, new float[] { 1, 1, 5, 300, 200 }, nenhum, nenhum },
                new float[][] { new float[] { 1, 0.5f, 5, 400, 250 }, new float[] { 2, -0.3f, 5, 300, 200 }, new float[] { 2, 1, 5, 300, 200 }, new float[] { 20, 5, 5, 300, 200 }, new float[] { 1, 0.2f, 5, 250, 150 } },
                new float[][] { new float[] { 0.1f, -0.01f, 5, 400, 250 }, new float[] { 0.5f, 0.25f, 5, 400, 250 }, new float[] { 20, 2, 5, 250, 150 }, new float[] { 1, -0.15f, 5, 300, 200 }, new float[] { 0, 5, 5, 300, 200 } },
            },
            new float[][][] { //drones
                new float[][] { new float[] { 10, 2, 5, 300, 200 }, new float[] { 1, -0.1f, 5, 300, 200 }, new float[] { 0, 1, 3, 600, 400 }, new float[] { 1, 1, 5, 300, 200 }, new float[] { 4, 2, 5, 250, 150 } },
                new float[][] { new float[] { 2, 1, 5, 300, 200 }, new float[] { 5, -0.5f, 5, 250, 150 }, new float[] { 1, 0.2f, 5, 300, 200 }, new float[] { 30, -3, 5, 250, 150 }, new float[] { 2, 1, 5, 300, 200 } },
                new float[][] { new float[] { 8, 1, 5, 250, 150 }, new float[] { 1, 1, 3, 500, 300 }, nenhum, nenhum, nenhum },
                new float[][] { nenhum, nenhum, nenhum, nenhum, nenhum },
                new float[][] { new float[] { 2, 1, 3, 500, 300 }, new float[] { 30, -4, 5, 300, 200 }, new float[] { 1, -0.15f, 5, 250, 150 }, nenhum, nenhum },
            },
            new float[][][] { //nave
                new float[][] { new float[] { 4, 1, 5, 500, 300 }, new float[] { 1, 0.2f, 5, 300, 200 }, new float[] { 3, 1, 5, 250, 150 }, new float[] { 0, 1, 1, 800, 0 }, nenhum },
                new float[][] { new float[] { 10, 2, 5, 400, 250 }, new float[] { 1, 0.5f, 5, 300, 200 }, new float[] { 0, 10, 5, 300, 200 }, nenhum, nenhum },
            },
            new float[][][] { //habilidades
                new float[][] { new float[] { 3, -0.3f, 5, 300, 200 }, nenhum, nenhum, nenhum, nenhum },
                new float[][] { nenhum, nenhum, nenhum, nenhum, nenhum },
                new float[][] { new float[] { 0, 1, 1, 600, 0 }, new float[] { 5, -0.5f, 5, 300, 200 }, nenhum, nenhum, nenhum },
            },
            new float[][][] { //consumíveis: só o preço, que sobe a cada uso
                new float[][] { new float[] { 0, 0, 0, 500, 250 } },
                new float[][] { nenhum },
                new float[][] { new float[] { 0, 0, 0, 400, 200 } },
            },
        };

        armasLevel = new int[upgradesValores.Length][][];
        armasAtivas = new bool[upgradesValores.Length][];
        // Every array here is sized from the table itself, so adding a weapon or an upgrade row
        // needs no other change.
        for (int t = 0; t < upgradesValores.Length; t++)
        {
            armasLevel[t] = new int[upgradesValores[t].Length][];
            armasAtivas[t] = new bool[upgradesValores[t].Length];
            for (int a = 0; a < upgradesValores[t].Length; a++)
            {
                armasLevel[t][a] = new int[upgradesValores[t][a].Length];
                bool temUpgrade = false;
                for (int u = 0; u < upgradesValores[t][a].Length; u++)
                {
                    // For consumables the maximum level is 0, so the price tells whether the entry
                    // exists. For every other type the maximum level decides.
                    bool existe = t == 5 ? upgradesValores[t][a][u][3] > 0 : upgradesValores[t][a][u][2] > 0;
                    // Existing upgrades start at level 0, and missing ones are set to -1.
                    armasLevel[t][a][u] = existe ? 0 : -1;
                    temUpgrade |= existe;
                }
                // A weapon is active if at least one of its upgrades exists. Type 4 entries are
                // always active, even the one whose row is all zeros.
                armasAtivas[t][a] = temUpgrade || t == 4;
            }
        }
    }

    public float upgradeVlrAtual(int tipo, int arma, int upgrade)
    {
        // Mathf.Max treats a -1 level as 0, so a missing upgrade reads as its start value, which
        // is 0 for a zero row.
        return upgradesValores[tipo][arma][upgrade][0] + upgradesValores[tipo][arma][upgrade][1] * Mathf.Max(armasLevel[tipo][arma][upgrade], 0);
    }

    public int precoAtual(int tipo, int arma, int upgrade)
    {
        // The cast to int truncates any fractional price.
        return (int)(upgradesValores[tipo][arma][upgrade][3] + upgradesValores[tipo][arma][upgrade][4] * Mathf.Max(armasLevel[tipo][arma][upgrade], 0));
    }

    /// <summary>
    /// One level more, up to the maximum, applied to the ship at once.
    /// </summary>
    public void levelUp(int tipo, int arma, int upgrade)
    {
        // Missing upgrades (-1) and upgrades already at their maximum level are left unchanged.
        if (armasLevel[tipo][arma][upgrade] < 0 || armasLevel[tipo][arma][upgrade] >= upgradesValores[tipo][arma][upgrade][2]) return;
        armasLevel[tipo][arma][upgrade]++;
        GM.instance.Nave.aplicarUpgrades();
        Energia.instance.atualizarLeveis();
    }

    /// <summary>
    /// Raises every upgrade by qtd levels, up to the maximums.
    /// </summary>
    public void subirLevelTodasSkills(int qtd)
    {
        // The limit t < 5 leaves consumables out, so their use counts are kept. Nothing is applied
        // to the ship here.
        for (int t = 0; t < 5; t++)
            for (int a = 0; a < armasLevel[t].Length; a++)
                for (int u = 0; u < armasLevel[t][a].Length; u++)
                    if (armasLevel[t][a][u] >= 0)
                        armasLevel[t][a][u] = (int)Mathf.Min(armasLevel[t][a][u] + qtd, upgradesValores[t][a][u][2]);
    }

    /// <summary>
    /// Every upgrade back to level 0 with the money spent on it returned; false when nothing was
    /// above level 0.
    /// </summary>
    public bool resetLevels()
    {
        int devolver = 0;
        bool algum = false;
        for (int t = 0; t < 5; t++)
            for (int a = 0; a < armasLevel[t].Length; a++)
                for (int u = 0; u < armasLevel[t][a].Length; u++)
                {
                    // Level l cost price + step*l, so an upgrade at level L refunds the sum for l
                    // = 0 to L-1. Example: {…, 300, 200} at level 3 refunds 300 + 500 + 700 =
                    // 1500.
                    for (int l = 0; l < armasLevel[t][a][u]; l++)
                        devolver += (int)(upgradesValores[t][a][u][3] + upgradesValores[t][a][u][4] * l);
                    // Missing upgrades (-1) add nothing and stay -1. Only levels above 0 count as
                    // something to reset.
                    if (armasLevel[t][a][u] > 0)
                    {
                        algum = true;
                        armasLevel[t][a][u] = 0;
                    }
                }

        // When nothing was raised, no money is given and the ship is not updated.
        if (!algum) return false;

        GM.instance.ganharDinheiro(devolver, false);
        GM.instance.Nave.aplicarUpgrades();
        Energia.instance.atualizarLeveis();
        return true;
    }

    /// <summary>
    /// Puts the weapons of armasEquipadas on the ship's mounts, replacing what was there.
    /// </summary>
    public void equiparTodasArmas()
    {
        // Only the first five entries of armasEquipadas are read. Type 2 and any negative entry
        // are skipped, so those mounts keep what they hold.
        for (int tipo = 0; tipo < 5; tipo++)
        {
            if (tipo == 2 || armasEquipadas[tipo] < 0) continue;
            Transform suporte = GM.instance.Nave.ArmasEquipadas[tipo].transform;
            // Only child 0 of a mount is removed before the new weapon is added, so each mount
            // holds at most one weapon.
            if (suporte.childCount > 0) suporte.GetChild(0).GetComponent<Habilidade>().Destruir();
            GameObject habb = Instantiate(habilidades[tipo][armasEquipadas[tipo]].gameObject, suporte);
            habb.transform.localPosition = Vector3.zero;
            habb.transform.localRotation = Quaternion.identity;
            // Only types 0 and 1 get the ship as host.
            if (tipo < 2) habb.GetComponent<Habilidade>().host = GM.instance.Nave.gameObject;
        }
    }
}
