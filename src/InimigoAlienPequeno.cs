using System.Collections;
using UnityEngine;

/// <summary>
/// Small alien: flies along its facing at velocidade and turns towards its target by steer. The
/// target is, in order, the next point of rota, alvoVector inside its arena box (usarAlvoVector)
/// or alvo. comportamentoSurgir picks how it comes in: 0 falls from above, 1 comes in from the side
/// after the ship, 2 crosses the screen in a sine wave towards sineDirecao (0 up, 1 right, 2 down,
/// 3 left), 3 swarms around alvo with a random steer, 4 roams its arena box until released, 5
/// hatches and hunts the ship, 6 keeps the speed it was fired with; any other value just flies.
/// </summary>
public class InimigoAlienPequeno : Inimigo
{
    public int comportamentoSurgir;
    public float velocidade = 4;
    public Transform alvo;
    public SpriteRenderer sprite;

    [HideInInspector]
    public bool usarAlvoVector;
    public Vector2 minVectorArena;
    public Vector2 maxVectorArena;

    public float steerAleatorioMin = 0.03f;
    public float steerAleatorioMax = 0.1f;

    public int sineDirecao;
    public float sineIntensidade = 3;
    public float sineFrequencia = 4;
    public float sineDirecaoVelocidade = 14;

    [HideInInspector]
    public Vector3[] rota;
    [HideInInspector]
    public Boss vinculoBoss;

    private Rigidbody2D rb;
    private Vector2 alvoVector;
    private Vector2 direcaoSine;
    private float tempoSine;
    private int pontoRota;
    private bool seguindoRota;
    private float taxaSteerDecay;

    void Start()
    {
        initInimigo();
        rb = GetComponent<Rigidbody2D>();
        if (vinculoBoss != null) StartCoroutine(R_vinculo());
        switch (comportamentoSurgir)
        {
            case 0:
                transform.rotation = Quaternion.Euler(0, 0, 180);
                break;
            case 1:
                transform.rotation = Quaternion.Euler(0, 0, transform.position.x < 0 ? -90 : 90);
                alvo = GM.instance.Nave.transform;
                break;
            case 2:
                direcaoSine = Quaternion.Euler(0, 0, -90 * sineDirecao) * Vector2.up;
                break;
            case 3:
                iniciarSteerAleatorio();
                break;
            case 4:
                usarAlvoVector = true;
                alvo = GM.instance.Nave.transform;
                novoAlvoVector();
                break;
            case 5:
                transform.rotation = Quaternion.Euler(0, 0, Random.Range(0f, 360f));
                transform.surgirComScale(0.5f);
                alvo = GM.instance.Nave.transform;
                iniciarSteerAleatorio();
                break;
            case 6:
                velocidade = rb.velocity.magnitude;
                break;
        }
    }

    void FixedUpdate()
    {
        steer = Mathf.Max(steer - taxaSteerDecay, 0);

        if (comportamentoSurgir == 2)
        {
            // The side speed is the derivative of a sine of amplitude sineIntensidade.
            tempoSine += Time.fixedDeltaTime;
            Vector2 lado = new Vector2(direcaoSine.y, -direcaoSine.x);
            rb.velocity = direcaoSine * sineDirecaoVelocidade + lado * (Mathf.Cos(tempoSine * sineFrequencia) * sineFrequencia * sineIntensidade);
            transform.up = rb.velocity;
            return;
        }

        if (seguindoRota)
        {
            olharPara(rota[pontoRota]);
            if ((rota[pontoRota] - transform.position).sqrMagnitude < 4) pontoRota = (pontoRota + 1) % rota.Length;
        }
        else if (usarAlvoVector)
        {
            olharPara(alvoVector);
            if ((alvoVector - (Vector2)transform.position).sqrMagnitude < 2.25f) novoAlvoVector();
        }
        else if (alvo != null)
        {
            olharPara(alvo.position);
        }
        rb.velocity = transform.up * velocidade;
    }

    void novoAlvoVector()
    {
        alvoVector = new Vector2(Random.Range(minVectorArena.x, maxVectorArena.x), Random.Range(minVectorArena.y, maxVectorArena.y));
    }

    /// <summary>
    /// Every half to one and a half seconds steer takes a new value between steerAleatorioMin and
    /// steerAleatorioMax, so a swarm spreads and gathers as those limits change.
    /// </summary>
    public void iniciarSteerAleatorio()
    {
        StartCoroutine(R_steerAleatorio());
    }

    IEnumerator R_steerAleatorio()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(0.5f, 1.5f));
            steer = Random.Range(steerAleatorioMin, steerAleatorioMax);
        }
    }

    /// <summary>
    /// steer falls by taxa each physics step until it reaches 0, and the alien flies straight.
    /// </summary>
    public void steerDecay(float taxa)
    {
        taxaSteerDecay = taxa;
    }

    public void iniciarRota()
    {
        pontoRota = 0;
        seguindoRota = true;
    }

    public void cancelarRota()
    {
        seguindoRota = false;
    }

    /// <summary>
    /// An alien tied to a boss dies shortly after the boss is gone.
    /// </summary>
    IEnumerator R_vinculo()
    {
        yield return new WaitWhile(() => vinculoBoss != null);
        yield return new WaitForSeconds(Random.Range(0f, 1.5f));
        Morrer();
    }
}
