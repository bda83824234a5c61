using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// A beam along its own x axis: a thin warning line for delay seconds, then it opens over
/// tempoAtivacao and burns the ship (dano) for tempoVida seconds, then closes and is gone.
/// </summary>
public class InimigoRaio : Inimigo
{
    public float delay = 1;
    public float tempoAtivacao = 0.5f;
    public float tempoVida = 1;
    public float dano = 1;
    bool ativo;

    void Start()
    {
        initInimigo();
        colidirComTiro = false;
        colidirComNave = false;
        ignorarDrop = true;
        StartCoroutine(R_raio());
    }

    IEnumerator R_raio()
    {
        Collider2D colisor = GetComponent<Collider2D>();
        colisor.enabled = false;
        transform.localScale = new Vector3(transform.localScale.x, 0.1f, 1);
        yield return new WaitForSeconds(delay);
        transform.DOScaleY(1, tempoAtivacao);
        yield return new WaitForSeconds(tempoAtivacao);
        ativo = true;
        colisor.enabled = true;
        yield return new WaitForSeconds(tempoVida);
        ativo = false;
        colisor.enabled = false;
        transform.DOScaleY(0, 0.3f);
        yield return new WaitForSeconds(0.3f);
        Morrer(false);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (ativo && col.gameObject.layer == 12 && col.GetComponent<Nave>() != null)
            col.GetComponent<Nave>().receberDano(dano, 0, gameObject);
    }
}
