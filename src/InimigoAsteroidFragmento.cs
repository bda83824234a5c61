using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// A piece of asteroid. Its tipo, forced by forcarTipo or drawn in Start, says what it carries: 0
/// plain rock, 1 a life pick-up and 2 an energy pick-up, left where it is destroyed, and 3 fires at
/// the ship while it lasts. sprites holds one sprite per tipo. It crumbles away, with no drop, after
/// lifeSpan seconds.
/// </summary>
public class InimigoAsteroidFragmento : Inimigo
{
    public Sprite[] sprites;
    public float lifeSpan = 10;
    public float tiroCooldown = 2;
    public int forcarTipo = -1;
    [HideInInspector]
    public int tipo;

    void Start()
    {
        initInimigo();
        // Below 0 it is left to chance: one in ten carries a pick-up.
        if (forcarTipo >= 0) tipo = forcarTipo;
        else tipo = Random.Range(0, 10) == 0 ? Random.Range(1, 3) : 0;
        GetComponent<SpriteRenderer>().sprite = sprites[tipo];
        if (tipo == 3) StartCoroutine(atirar());
        StartCoroutine(R_lifeSpan());
    }

    IEnumerator atirar()
    {
        while (true)
        {
            yield return new WaitForSeconds(tiroCooldown);
            HyperEmitter.instance.dispararTiroInimigoEm(0, GM.instance.Nave.transform.position, 6, transform.position, gameObject);
        }
    }

    IEnumerator R_lifeSpan()
    {
        yield return new WaitForSeconds(lifeSpan);
        transform.DOScale(0, 0.5f).OnComplete(() => Destroy(gameObject));
    }

    public override void posMorte()
    {
        if (tipo == 1) Instantiate(GM.instance.curaItem, transform.position, Quaternion.identity);
        else if (tipo == 2) Instantiate(GM.instance.energyItem, transform.position, Quaternion.identity);
    }
}
