/*
 * Static helpers that create GameObjects and attach the components the scene and prefab builders
 * need, returning each new object or component so the caller can keep wiring it. Obj is the base
 * for scene objects and Engine.Prefab the base for prefabs. Painel turns an Obj into a UI object
 * on layer 5, and Texto, Imagem and Botao put their graphic on top of it. Sprites and clips are
 * made straight from a name, and a clip also takes a length. CamadasDeFisica sets up the collision
 * matrix over the layer constants declared here, and Cenas.Registrar calls it before registering
 * any scene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shortcuts for building scene objects and prefabs: what the Unity editor's scenes and prefabs
/// hold, made in code. Missing art and sound are blank placeholders.
/// </summary>
public static class Construtor
{
    /// <summary>
    /// Layer numbers range from 0 to 31; CamadaDesativados takes the last one.
    /// </summary>
    public const int CamadaObstaculo = 11, CamadaNave = 12, CamadaTiroNave = 13, CamadaInimigo = 14, CamadaTiroInimigo = 15, CamadaItem = 16, CamadaUI = 5, CamadaDesativados = 31;

    public static GameObject Obj(string nome, Transform pai = null, int layer = 0)
    {
        GameObject g = new GameObject(nome);
        // With worldPositionStays set to false, the child keeps its local values, so it starts at
        // its parent's origin. A null parent leaves the object at the scene root.
        if (pai != null) g.transform.SetParent(pai, false);
        g.layer = layer;
        return g;
    }

    public static GameObject Obj(string nome, Transform pai, Vector3 posicaoLocal, int layer = 0)
    {
        GameObject g = Obj(nome, pai, layer);
        // The position is set after parenting, so it is local to pai; with no parent it is a world
        // position.
        g.transform.localPosition = posicaoLocal;
        return g;
    }

    public static GameObject Prefab(string nome, int layer = 0)
    {
        GameObject g = Engine.Prefab(nome);
        // The layer is always overwritten, so a prefab ends up on layer 0 unless one is passed.
        g.layer = layer;
        return g;
    }

    /// <summary>A UI object: its Transform is a RectTransform.</summary>
    public static GameObject Painel(string nome, Transform pai, bool ativo = true)
    {
        GameObject g = Obj(nome, pai, CamadaUI);
        g.AddComponent<RectTransform>();
        // A panel built with ativo set to false starts inactive but can still take children and
        // components.
        g.SetActive(ativo);
        return g;
    }

    public static Text Texto(string nome, Transform pai)
    {
        return Painel(nome, pai).AddComponent<Text>();
    }

    public static Image Imagem(string nome, Transform pai)
    {
        Image i = Painel(nome, pai).AddComponent<Image>();
        // The sprite has the same name as the object. For example, Imagem("Tela", ...) uses the
        // art "Tela".
        i.sprite = Arte(nome);
        return i;
    }

    public static Button Botao(string nome, Transform pai)
    {
        GameObject g = Painel(nome, pai);
        g.AddComponent<Image>().sprite = Arte(nome);
        return g.AddComponent<Button>();
    }

    public static Sprite Arte(string nome) => new Sprite(nome);

    public static AudioClip Som(string nome, float segundos = 1) => new AudioClip(nome, segundos);

    public static Sprite[] Artes(string nome, int qtd)
    {
        Sprite[] s = new Sprite[qtd];
        // Artes("bomba", 5) gives the sprites "bomba0" to "bomba4".
        for (int i = 0; i < qtd; i++) s[i] = Arte(nome + i);
        return s;
    }

    /// <summary>A body moved by code or by its velocity; gravity off, as the game's prefabs have it.</summary>
    public static Rigidbody2D Corpo(GameObject g, bool cinematico = false)
    {
        Rigidbody2D rb = g.AddComponent<Rigidbody2D>();
        rb.gravityScale = 0;
        rb.isKinematic = cinematico;
        return rb;
    }

    public static CircleCollider2D Circulo(GameObject g, float raio, bool gatilho = true)
    {
        CircleCollider2D c = g.AddComponent<CircleCollider2D>();
        c.radius = raio;
        c.isTrigger = gatilho;
        return c;
    }

    public static BoxCollider2D Caixa(GameObject g, Vector2 tamanho, bool gatilho = true)
    {
        BoxCollider2D c = g.AddComponent<BoxCollider2D>();
        c.size = tamanho;
        c.isTrigger = gatilho;
        return c;
    }

    public static SpriteRenderer Desenho(GameObject g, string arte)
    {
        SpriteRenderer s = g.AddComponent<SpriteRenderer>();
        s.sprite = Arte(arte);
        return s;
    }

    public static ParticleSystem Particulas(string nome, Transform pai)
    {
        return Obj(nome, pai).AddComponent<ParticleSystem>();
    }

    /// <summary>The project's layer collision matrix.</summary>
    public static void CamadasDeFisica()
    {
        // Layer 31 ignores all 32 layers, itself included.
        for (int i = 0; i < 32; i++) Physics2D.IgnoreLayerCollision(CamadaDesativados, i);
        // The item layer collides only with the ship, and the loop also makes items ignore each
        // other, since 16 is not 12.
        for (int i = 0; i < 32; i++) if (i != CamadaNave) Physics2D.IgnoreLayerCollision(CamadaItem, i);
        // The remaining pairs stop shots and enemies from hitting their own kind or their own
        // side. They also stop the UI layer from meeting enemies, their shots and obstacles.
        Physics2D.IgnoreLayerCollision(CamadaTiroInimigo, CamadaTiroInimigo);
        Physics2D.IgnoreLayerCollision(CamadaTiroInimigo, CamadaInimigo);
        Physics2D.IgnoreLayerCollision(CamadaInimigo, CamadaInimigo);
        Physics2D.IgnoreLayerCollision(CamadaTiroNave, CamadaTiroNave);
        Physics2D.IgnoreLayerCollision(CamadaTiroNave, CamadaNave);
        Physics2D.IgnoreLayerCollision(CamadaTiroNave, CamadaTiroInimigo);
        Physics2D.IgnoreLayerCollision(CamadaUI, CamadaTiroInimigo);
        Physics2D.IgnoreLayerCollision(CamadaUI, CamadaInimigo);
        Physics2D.IgnoreLayerCollision(CamadaUI, CamadaObstaculo);
    }
}
