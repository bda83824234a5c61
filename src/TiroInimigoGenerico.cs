using System.Collections;
using UnityEngine;

/// <summary>
/// The common enemy shot that the emitters fire. comportamento is what it does each physics step:
/// 0 or -1 keeps its velocity, 1 curves towards the ship, 3 turns in a spiral. executarComportamento
/// adds a behaviour: 1 homing, 2 stops for a moment and goes on, 4 stops and then flies at the ship
/// with speed v1, 6 falls with gravity v1, 7 bounces on the arena edges, 8 dies after v1 seconds, 9
/// turns v2 degrees a step to the side of v1.
/// </summary>
public class TiroInimigoGenerico : TiroInimigo
{
    public int comportamento;
    public Sprite[] sprites;
    public float steer = 0.05f;
    public float scaleAlternativo = 1;
    [HideInInspector]
    public float DelayMorrer;
    [HideInInspector]
    public Rigidbody2D rb;

    bool ricochete;
    float giro;

    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void Start()
    {
        initTiroInimigo();
        if (scaleAlternativo != 1) transform.localScale *= scaleAlternativo;
    }

    void FixedUpdate()
    {
        if (morto) return;

        if (comportamento == 1 && GM.instance.Nave != null)
        {
            Vector2 direcao = ((Vector2)(GM.instance.Nave.transform.position - transform.position)).normalized;
            Vector2 nova = Vector2.Lerp(rb.velocity.normalized, direcao, steer).normalized;
            rb.velocity = nova * rb.velocity.magnitude;
            transform.up = nova;
        }
        else if (comportamento == 3)
        {
            girarVelocidade(2);
        }

        if (giro != 0) girarVelocidade(giro);

        if (ricochete)
        {
            Vector2 v = rb.velocity;
            if ((transform.position.x < -Inimigo.limiteArena.x * 0.66f && v.x < 0) || (transform.position.x > Inimigo.limiteArena.x * 0.66f && v.x > 0)) v.x = -v.x;
            if ((transform.position.y < -Inimigo.limiteArena.y * 0.5f && v.y < 0) || (transform.position.y > Inimigo.limiteArena.y * 0.5f && v.y > 0)) v.y = -v.y;
            if (v != rb.velocity)
            {
                rb.velocity = v;
                transform.up = v;
            }
        }
    }

    void girarVelocidade(float graus)
    {
        rb.velocity = Quaternion.Euler(0, 0, graus) * rb.velocity;
        transform.Rotate(0, 0, graus);
    }

    public void executarComportamento(int tipo, float vlr1 = 0, float vlr2 = 0, float vlr3 = 0)
    {
        switch (tipo)
        {
            case 1: comportamento = 1; break;
            case 2: StartCoroutine(R_pausar(0.5f)); break;
            case 4: StartCoroutine(R_irNaNave(vlr1)); break;
            case 6:
                rb.bodyType = RigidbodyType2D.Dynamic;
                rb.gravityScale = vlr1;
                break;
            case 7: ricochete = true; break;
            case 8: StartCoroutine(R_morrerEm(vlr1)); break;
            case 9: giro = Mathf.Sign(vlr1) * vlr2; break;
        }
    }

    IEnumerator R_pausar(float tempo)
    {
        Vector2 velocidade = rb.velocity;
        rb.velocity = Vector2.zero;
        yield return new WaitForSeconds(tempo);
        rb.velocity = velocidade;
    }

    IEnumerator R_irNaNave(float velocidade)
    {
        yield return new WaitForSeconds(0.5f);
        rb.velocity = Vector2.zero;
        yield return new WaitForSeconds(0.5f);
        irEmDirecaoAlvo(GM.instance.Nave.transform.position, velocidade);
    }

    IEnumerator R_morrerEm(float tempo)
    {
        yield return new WaitForSeconds(tempo);
        Morrer();
    }

    public void irEmDirecaoAlvo(Vector3 alvo, float velocidade, float anguloOffset = 0)
    {
        Vector2 direcao = Quaternion.Euler(0, 0, anguloOffset) * ((Vector2)(alvo - transform.position)).normalized;
        transform.up = direcao;
        rb.velocity = direcao * velocidade;
    }

    /// <summary>
    /// Holds still for a second, then goes on at the speed it was fired with.
    /// </summary>
    public void ViperJuggernautBulletAtrasada()
    {
        StartCoroutine(R_pausar(1));
    }

    /// <summary>
    /// After a moment the shot turns 90 degrees to the side it leans to.
    /// </summary>
    public void ViperJuggernautBulletLateral()
    {
        StartCoroutine(R_lateral());
    }

    IEnumerator R_lateral()
    {
        yield return new WaitForSeconds(0.3f);
        girarVelocidade(rb.velocity.x < 0 ? -90 : 90);
    }

    /// <summary>
    /// DelayMorrer keeps a dying shot on screen for that long (its trail fades); force ends it at
    /// once.
    /// </summary>
    public override void Morrer(Collider2D col = null, bool force = false)
    {
        if (DelayMorrer <= 0 || force || morto)
        {
            base.Morrer(col, force);
            return;
        }
        morto = true;
        GM.instance.ListaTirosInimigos.Remove(this);
        if (GetComponent<Collider2D>() != null) GetComponent<Collider2D>().enabled = false;
        posMorte();
        Destroy(gameObject, DelayMorrer);
    }
}
