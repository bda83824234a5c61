using UnityEngine;

/// <summary>
/// Enemy missile: flies along its facing and turns towards the ship for tempoGuiado seconds.
/// </summary>
public class TiroInimigoMissil : TiroInimigo
{
    public float velocidade = 8;
    public float steer = 0.05f;
    public float tempoGuiado = 3;
    float tempoVoando;

    void Start()
    {
        initTiroInimigo();
    }

    void FixedUpdate()
    {
        if (morto) return;
        tempoVoando += Time.fixedDeltaTime;
        if (tempoVoando < tempoGuiado && GM.instance.Nave != null)
        {
            Vector3 pontoRelativo = transform.InverseTransformPoint(GM.instance.Nave.transform.position);
            float angulo = Mathf.Atan2(pontoRelativo.x, pontoRelativo.y) * Mathf.Rad2Deg;
            transform.Rotate(0, 0, -angulo * steer);
        }
        GetComponent<Rigidbody2D>().velocity = transform.up * velocidade;
    }
}
