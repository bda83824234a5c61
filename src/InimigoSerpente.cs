using UnityEngine;

/// <summary>
/// A segment of the serpent boss's body. After delaytime seconds it follows pai, the segment or
/// head before it, closing in at up to velocidade until it is distancia away and facing it; while
/// perambulando it drifts off on its own instead. When it dies the boss relinks the chain, and it
/// dies, with no drop, once the boss is gone.
/// </summary>
public class InimigoSerpente : Inimigo
{
    public Inimigo pai;
    public InimigoBossSerpente paiBoss;
    public SpriteRenderer sprite;
    public float delaytime;
    public bool perambulando;
    public float distancia = 0.8f;
    public float velocidade = 20;
    public float velocidadePerambular = 3;

    private Rigidbody2D rb;
    private float inicio;

    void Start()
    {
        initInimigo();
        rb = GetComponent<Rigidbody2D>();
        inicio = Time.time + delaytime;
    }

    void FixedUpdate()
    {
        if (paiBoss == null)
        {
            ignorarDrop = true;
            Morrer();
            return;
        }
        if (Time.time < inicio) return;

        if (perambulando)
        {
            if (rb.velocity == Vector2.zero) rb.velocity = Random.insideUnitCircle.normalized * velocidadePerambular;
            transform.up = rb.velocity;
            return;
        }

        Vector3 direcao = transform.position - pai.transform.position;
        if (direcao.magnitude > distancia)
            transform.position = Vector2.MoveTowards(transform.position, pai.transform.position + direcao.normalized * distancia, velocidade * Time.fixedDeltaTime);
        transform.up = -direcao;
    }

    public override void posMorte()
    {
        if (paiBoss != null) paiBoss.filhoMorreu(this);
    }
}
