using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// The player's ship: life, damage and death, god mode, the weapon mounts, buffs and the ship types
/// of listaNaves with their models and the classic mode's level list.
/// </summary>
public class Nave : MonoBehaviour
{
    public float life = 4;
    [HideInInspector]
    public float lifeMaximo = 4;
    public float velocidade = 15;
    public GameObject ExplosaoMorte;
    public GameObject[] tipoNaveModelos;
    public ListaNaves listaNaves = new ListaNaves();

    [HideInInspector]
    public GameObject[] ArmasEquipadas;
    [HideInInspector]
    public bool controleAtivado;
    [HideInInspector]
    public bool ativada = true;
    [HideInInspector]
    public bool morto;
    [HideInInspector]
    public bool manterDentroDaArena = true;
    [HideInInspector]
    public int naveModelo;
    [HideInInspector]
    public int naveLevel;
    [HideInInspector]
    public bool arcadeClassicoLevelListaMaxed;
    [HideInInspector]
    public int[] arcadeClassicoProximoUpdateRandom;
    [HideInInspector]
    public System.Action callbackMorrer;

    List<Buff> buffs = new List<Buff>();
    float invencivelAte;
    IEnumerator R_desativarControles;

    void Awake()
    {
        // The weapon mounts are the six children of "Habilidades", one per weapon type.
        Transform habilidades = transform.Find("Habilidades");
        ArmasEquipadas = new GameObject[habilidades.childCount];
        for (int i = 0; i < habilidades.childCount; i++)
            ArmasEquipadas[i] = habilidades.GetChild(i).gameObject;
    }

    void FixedUpdate()
    {
        if (manterDentroDaArena)
        {
            Vector3 p = transform.position;
            transform.position = new Vector3(Mathf.Clamp(p.x, -23, 23), Mathf.Clamp(p.y, -13, 13), p.z);
        }
    }

    /// <summary>
    /// Touching an enemy or an obstacle costs its collision damage.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        Inimigo inimigo = col.GetComponent<Inimigo>();
        if (inimigo != null && inimigo.colidirComNave && !inimigo.morto && (col.gameObject.layer == 14 || col.gameObject.layer == 11))
            receberDano(inimigo.danoColisao, 0, col.gameObject);
    }

    /// <summary>
    /// framesInvencivel is how long the ship stays untouchable afterwards, in physics steps; below 0
    /// the invincibility upgrade decides.
    /// </summary>
    public void receberDano(float dano, int tipoDano = 0, GameObject origem = null, float framesInvencivel = -1)
    {
        if (morto || !ativada || GM.instance.godMode || Time.time < invencivelAte) return;

        life -= dano;
        invencivelAte = Time.time + (framesInvencivel >= 0 ? framesInvencivel * Time.fixedDeltaTime : Energia.instance.upgradeVlrAtual(0, 1));

        // Chance of getting half of the energy back, from the battery upgrade.
        if (Random.Range(0f, 100f) < Energia.instance.upgradeVlrAtual(1, 2))
            Energia.instance.energia = Mathf.Min(Energia.instance.energiaMaxima, Energia.instance.energia + Energia.instance.energiaMaxima / 2);

        Energia.instance.atualizarBarraLife();

        if (life <= 0)
        {
            life = 0;
            morrer();
        }
    }

    void morrer()
    {
        morto = true;
        if (ExplosaoMorte != null) Instantiate(ExplosaoMorte, transform.position, Quaternion.identity);
        Desativar();
        if (callbackMorrer != null) callbackMorrer();
        GM.instance.naveMorreu();
    }

    public void Desativar()
    {
        ativada = false;
        controleAtivado = false;
        if (GetComponent<Collider2D>() != null) GetComponent<Collider2D>().enabled = false;
        if (GetComponent<SpriteRenderer>() != null) GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    public void Reativar()
    {
        ativada = true;
        morto = false;
        if (GetComponent<Collider2D>() != null) GetComponent<Collider2D>().enabled = true;
        if (GetComponent<SpriteRenderer>() != null) GetComponent<SpriteRenderer>().enabled = true;
    }

    public void DesativarControles(float tempo)
    {
        if (R_desativarControles != null) StopCoroutine(R_desativarControles);
        R_desativarControles = desativarControles(tempo);
        StartCoroutine(R_desativarControles);
    }

    IEnumerator desativarControles(float tempo)
    {
        controleAtivado = false;
        yield return new WaitForSeconds(tempo);
        if (ativada) controleAtivado = true;
    }

    public Buff addBuff(int tipo, GameObject origem, float vlr1 = 0, float vlr2 = 0, float vlr3 = 0)
    {
        Buff buff = new Buff();
        buff.tipo = tipo;
        buff.origem = origem;
        buff.vlr1 = vlr1;
        buff.vlr2 = vlr2;
        buff.vlr3 = vlr3;
        buffs.Add(buff);
        return buff;
    }

    public void removerBuff(Buff buff)
    {
        buffs.Remove(buff);
    }

    /// <summary>
    /// The speed with the slowing buffs (tipo 0) added.
    /// </summary>
    public float velocidadeAtual()
    {
        float v = velocidade;
        for (int i = 0; i < buffs.Count; i++)
            if (buffs[i].tipo == 0) v += buffs[i].vlr1;
        return Mathf.Max(v, 0);
    }

    /// <summary>
    /// Life and energy follow the ship upgrades; life rises by what the maximum rose.
    /// </summary>
    public void aplicarUpgrades()
    {
        float novoMaximo = Energia.instance.upgradeVlrAtual(0, 0);
        if (novoMaximo > lifeMaximo) life += novoMaximo - lifeMaximo;
        lifeMaximo = novoMaximo;
        if (life > lifeMaximo) life = lifeMaximo;
        Energia.instance.energiaMaxima = Energia.instance.upgradeVlrAtual(1, 0);
    }

    public void aplicarModeloNaveAdvanced(int modelo)
    {
        naveModelo = modelo;
        GetComponent<SpriteRenderer>().sprite = tipoNaveModelos[modelo].GetComponent<SpriteRenderer>().sprite;
    }

    /// <summary>
    /// Classic mode: the ship type brings its model and its fixed weapons; equipar puts them on.
    /// </summary>
    public void aplicarTipoNave(int tipo, bool equipar)
    {
        naveModelo = tipo;
        TipoNave tipoNave = listaNaves.tiposNave[tipo];
        GetComponent<SpriteRenderer>().sprite = tipoNaveModelos[tipoNave.tipoNaveModelo].GetComponent<SpriteRenderer>().sprite;

        int[] tiposArmas = new int[] { 0, 1, 2, 4 };
        for (int i = 0; i < 4; i++)
            LevelUp.instance.armasEquipadas[tiposArmas[i]] = tipoNave.tipoNaveArmas[i];
        LevelUp.instance.auxSelecionado = tipoNave.tipoNaveArmas[2];

        if (equipar) LevelUp.instance.equiparTodasArmas();
        aplicarUpgrades();
    }

    /// <summary>
    /// After the level list is done: a random upgrade of the ship's weapons or stats that is not at
    /// its maximum yet, or null when all are.
    /// </summary>
    public int[] getNextUpgratable()
    {
        List<int[]> possiveis = new List<int[]>();
        int[] tiposArmas = new int[] { 0, 1, 2, 4 };
        int[] armas = listaNaves.tiposNave[naveModelo].tipoNaveArmas;
        for (int i = 0; i < 4; i++)
            juntarUpgradaveis(possiveis, tiposArmas[i], armas[i]);
        juntarUpgradaveis(possiveis, 3, 0);
        juntarUpgradaveis(possiveis, 3, 1);
        juntarUpgradaveis(possiveis, 2, 4);

        if (possiveis.Count == 0) return null;
        return possiveis[Random.Range(0, possiveis.Count)];
    }

    void juntarUpgradaveis(List<int[]> lista, int tipo, int arma)
    {
        for (int u = 0; u < 5; u++)
        {
            int level = LevelUp.instance.armasLevel[tipo][arma][u];
            if (level >= 0 && level < LevelUp.instance.upgradesValores[tipo][arma][u][2])
                lista.Add(new int[] { tipo, arma, u });
        }
    }
}

/// <summary>
/// The ship types of the ship selection and of classic mode.
/// </summary>
[System.Serializable]
public class ListaNaves
{
    public TipoNave[] tiposNave = new TipoNave[]
    {
        new TipoNave("Void Walker", 0, new int[] { 0, 0, 0, 0 }),
        new TipoNave("AGO MK-III", 1, new int[] { 4, 2, 1, 2 }),
        new TipoNave("Batalhão", 2, new int[] { 3, 1, 2, 0 }),
        new TipoNave("GEIST", 3, new int[] { 2, 1, 0, 1 }),
        new TipoNave("Bullet Storm", 4, new int[] { 3, 4, 3, 2 }),
    };
}

/// <summary>
/// One ship type: its weapons for types 0, 1, 2 and 4, its model and the upgrades ({type, weapon,
/// upgrade}) that its levels buy in classic mode, in order.
/// </summary>
[System.Serializable]
public class TipoNave
{
    public string nomeNave;
    public int tipoNaveModelo;
    public int[] tipoNaveArmas;
    public int[][] listaLevelUp;

    public TipoNave(string nome, int modelo, int[] armas)
    {
        nomeNave = nome;
        tipoNaveModelo = modelo;
        tipoNaveArmas = armas;
        // Each level alternates the ship's primary and secondary weapon with its life and energy.
        listaLevelUp = new int[][]
        {
            new int[] { 0, armas[0], 0 }, new int[] { 3, 0, 0 }, new int[] { 1, armas[1], 0 }, new int[] { 3, 1, 0 },
            new int[] { 0, armas[0], 3 }, new int[] { 1, armas[1], 1 }, new int[] { 3, 0, 1 }, new int[] { 0, armas[0], 2 },
            new int[] { 2, 4, 0 }, new int[] { 1, armas[1], 2 }, new int[] { 3, 1, 1 }, new int[] { 0, armas[0], 1 },
        };
    }
}
