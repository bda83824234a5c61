using UnityEngine;

/// <summary>
/// Acid missile: while guiado it flies along its facing at velocidade and turns towards the ship
/// by steer; unguided it keeps the flight its body gives it (thrown, falling) and faces along it.
/// </summary>
public class TiroInimigoMissilAcido : TiroInimigo
{
    public bool guiado = true;
    public float steer = 0.05f;
    public float velocidade = 6;

    private Rigidbody2D rb;

    void Start()
    {
        initTiroInimigo();
        rb = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        if (morto) return;
        if (guiado)
        {
            Vector3 pontoRelativo = transform.InverseTransformPoint(GM.instance.Nave.transform.position);
            float angulo = Mathf.Atan2(pontoRelativo.x, pontoRelativo.y) * Mathf.Rad2Deg;
            transform.Rotate(0, 0, -angulo * steer);
            rb.velocity = transform.up * velocidade;
        }
        else
        {
            transform.up = rb.velocity;
        }
    }
}
