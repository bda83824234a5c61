/*
 * Builds in its constructor the shared prefabs that the game's scripts reference, and keeps them
 * in public fields. Later enemy bodies come from Inimigo<T>, which reuses the explosion made here.
 * Emissor adds a shot emitter under a given parent.
 */
using UnityEngine;
using UnityEngine.UI;
using static Construtor;

/// <summary>
/// The prefabs the scripts' fields reference, built anew with each "Game" scene. Field values a
/// prefab would set come from the classes' own defaults, except the references and, for bosses,
/// their life and phases.
/// </summary>
public partial class Prefabs
{
    public ExplosaoVFX explosao;
    public TiroInimigoGenerico tiroInimigoGenerico;
    public TiroInimigoMissil missil;
    public ObstaculoCheckpoint checkpoint;
    public Item dinheiro, cura, energia;
    public GameObject naveFTL, tutorial;
    public ObstaculoEnergyShieldInimigo shield;
    public ParticleSystem onda;
    public Text popUp;
    public GameObject cautionMark;

    public Prefabs()
    {
        // The explosion must come first, because the checkpoint and every body from Inimigo<T>
        // read explosao.gameObject, which would throw while explosao is still null.
        GameObject g = Prefab("Explosao");
        g.AddComponent<ParticleSystem>();
        explosao = g.AddComponent<ExplosaoVFX>();
        explosao.som = Som("explosao");

        g = Prefab("TiroInimigoGenerico", CamadaTiroInimigo);
        Desenho(g, "tiro");
        Corpo(g, true);
        Circulo(g, 0.3f);
        tiroInimigoGenerico = g.AddComponent<TiroInimigoGenerico>();
        tiroInimigoGenerico.sprites = Artes("tiro", 4);

        g = Prefab("Missil", CamadaTiroInimigo);
        Desenho(g, "missil");
        Corpo(g, true);
        Circulo(g, 0.4f);
        missil = g.AddComponent<TiroInimigoMissil>();

        g = Prefab("Checkpoint", CamadaObstaculo);
        Desenho(g, "checkpoint");
        Corpo(g, true);
        Circulo(g, 1.5f);
        checkpoint = g.AddComponent<ObstaculoCheckpoint>();
        checkpoint.ExplosaoMorte = explosao.gameObject;

        // The numbers 0, 1 and 2 become each item's Item.tipo.
        dinheiro = item("Cristal", 0);
        cura = item("Cura", 1);
        energia = item("Energia", 2);

        naveFTL = Prefab("NaveFTL");
        Desenho(naveFTL, "naveFTL");

        tutorial = Prefab("Tutorial", CamadaUI);
        tutorial.AddComponent<RectTransform>();
        tutorial.AddComponent<Tutorial>().texto = Texto("texto", tutorial.transform);
        // Registers the Tutorial's own text, so it is printed under the label tutorial once it
        // settles.
        tutorial.AddComponent<Leitor>().Ler(tutorial.GetComponent<Tutorial>().texto, "tutorial");

        g = Prefab("Shield", CamadaInimigo);
        Desenho(g, "shield");
        Corpo(g, true);
        Circulo(g, 2);
        shield = g.AddComponent<ObstaculoEnergyShieldInimigo>();

        onda = Prefab("Onda").AddComponent<ParticleSystem>();

        g = Prefab("PopUp", CamadaUI);
        g.AddComponent<RectTransform>();
        popUp = g.AddComponent<Text>();
        // No text is registered here, so Leitor.Start falls back to the Text on this object and
        // labels it with this prefix.
        g.AddComponent<Leitor>().prefixo = "pop-up";

        cautionMark = Prefab("CautionMark");
        Desenho(cautionMark, "caution");
    }

    /// <summary>
    /// An item gets a sprite and a circle of radius 0.5, but, unlike the shots and enemies, no
    /// Corpo call.
    /// </summary>
    Item item(string nome, int tipo)
    {
        GameObject g = Prefab(nome, CamadaItem);
        Desenho(g, nome);
        Circulo(g, 0.5f);
        Item i = g.AddComponent<Item>();
        i.tipo = tipo;
        return i;
    }

    /// <summary>
    /// An enemy's body: sprite (its spritePrincipal), physics body, trigger (none for raio 0) and its
    /// death explosion.
    /// </summary>
    public T Inimigo<T>(string nome, float raio, int layer = CamadaInimigo) where T : global::Inimigo
    {
        GameObject g = Prefab(nome, layer);
        SpriteRenderer desenho = Desenho(g, nome);
        Corpo(g);
        if (raio > 0) Circulo(g, raio);
        // T is constrained by global::Inimigo because, inside Prefabs, the bare name Inimigo
        // refers to this method rather than the type.
        T i = g.AddComponent<T>();
        i.spritePrincipal = desenho;
        i.ExplosaoMorte = explosao.gameObject;
        return i;
    }

    public static GameObject Emissor(Transform pai, string nome = "SuperEmitter")
    {
        // Unlike the other prefabs, this emitter is static, made with Obj under the given parent,
        // and given its shot sound here.
        GameObject g = Obj(nome, pai);
        g.AddComponent<SuperEmitter>().somDisparo = Som("disparo", 0.2f);
        return g;
    }
}
