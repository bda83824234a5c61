using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The ship's life and energy bars, the drone stock (a new drone every so often while the hatch is
/// open) and the boss life bar. Ship values come from the ship upgrades (LevelUp type 3).
/// </summary>
public class Energia : MonoBehaviour
{
    public static Energia instance = null;

    public Transform lifeBarra;
    public GameObject segmentoLife;
    public Transform energiaBarra;
    public Text textoDrones;
    public GameObject bossLifeBar;
    public Transform bossLifeBarPreenchimento;

    [HideInInspector]
    public float energia;
    [HideInInspector]
    public float energiaMaxima;
    [HideInInspector]
    public int drones;
    [HideInInspector]
    public int numDeAuxCanhao;
    public int resetsQtd = 3;
    [HideInInspector]
    public float antigaVidaMaxima;

    Inimigo bossAlvo;
    bool escotilhaAberta = true;
    float tempoDrone;

    void Awake()
    {
        if (instance == null) instance = this;
        else if (instance != this) Destroy(gameObject);
    }

    public float upgradeVlrAtual(int arma, int upgrade)
    {
        return LevelUp.instance.upgradeVlrAtual(3, arma, upgrade);
    }

    public void init()
    {
        Nave nave = GM.instance.Nave;
        nave.lifeMaximo = upgradeVlrAtual(0, 0);
        if (nave.life > nave.lifeMaximo) nave.life = nave.lifeMaximo;
        energiaMaxima = upgradeVlrAtual(1, 0);
        energia = energiaMaxima;
        if (bossLifeBar != null) bossLifeBar.SetActive(false);
    }

    /// <summary>
    /// Reads the upgrade levels again; the life bar gets one segment per point of maximum life and
    /// is rebuilt when that maximum changes.
    /// </summary>
    public void atualizarLeveis()
    {
        Nave nave = GM.instance.Nave;
        nave.lifeMaximo = upgradeVlrAtual(0, 0);
        if (nave.life > nave.lifeMaximo) nave.life = nave.lifeMaximo;
        energiaMaxima = upgradeVlrAtual(1, 0);
        if (energia > energiaMaxima) energia = energiaMaxima;

        if (nave.lifeMaximo != antigaVidaMaxima)
        {
            for (int i = lifeBarra.childCount - 1; i >= 0; i--)
            {
                Transform velho = lifeBarra.GetChild(i);
                velho.SetParent(null);
                Destroy(velho.gameObject);
            }
            for (int i = 0; i < nave.lifeMaximo; i++)
            {
                GameObject segmento = Instantiate(segmentoLife, lifeBarra);
                segmento.transform.localPosition = new Vector3(i * 1.2f, 0, 0);
            }
            antigaVidaMaxima = nave.lifeMaximo;
        }
        atualizarBarraLife();
    }

    public void atualizarBarraLife()
    {
        Nave nave = GM.instance.Nave;
        for (int i = 0; i < lifeBarra.childCount; i++)
            lifeBarra.GetChild(i).gameObject.SetActive(i < nave.life);
        energiaBarra.localScale = new Vector3(energiaMaxima > 0 ? energia / energiaMaxima : 0, 1, 1);
        if (textoDrones != null) textoDrones.text = drones.ToString();
    }

    /// <summary>
    /// qtd drones taken from the stock; a negative qtd adds them.
    /// </summary>
    public void usarDrone(int qtd)
    {
        drones = Mathf.Max(drones - qtd, 0);
        atualizarBarraLife();
    }

    /// <summary>
    /// New drones are made only while the hatch is open.
    /// </summary>
    public void escotilhaCooldown(bool aberta)
    {
        escotilhaAberta = aberta;
    }

    void Update()
    {
        if (GM.instance == null || GM.instance.Nave == null) return;

        if (GM.instance.energiaInfinita) energia = energiaMaxima;
        else energia = Mathf.Min(energiaMaxima, energia + upgradeVlrAtual(1, 1) * Time.deltaTime);

        if (escotilhaAberta && drones < LevelUp.instance.upgradeVlrAtual(2, 4, 0))
        {
            tempoDrone += Time.deltaTime;
            if (tempoDrone >= LevelUp.instance.upgradeVlrAtual(2, 4, 1))
            {
                tempoDrone = 0;
                drones++;
                atualizarBarraLife();
            }
        }

        if (bossAlvo != null)
            bossLifeBarPreenchimento.localScale = new Vector3(Mathf.Clamp01(bossAlvo.vida / bossAlvo.vidaMaxima), 1, 1);
    }

    /// <summary>
    /// Shows the boss life bar following boss; with no boss the bar goes away.
    /// </summary>
    public void startBossLifeBar(GameObject boss = null)
    {
        bossAlvo = boss != null ? boss.GetComponent<Inimigo>() : null;
        bossLifeBar.SetActive(bossAlvo != null);
    }
}
