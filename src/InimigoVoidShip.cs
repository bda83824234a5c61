using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Stage 2's first boss: a ship that comes out of the void where it is placed, takes the top of the
/// arena and sways there firing spreads at the ship (phase 0); hurt enough, it jumps through the
/// void from place to place and fires a ring each time it comes out (phase 1).
/// </summary>
public class InimigoVoidShip : Boss
{
    public SuperEmitter superEmitter;
    Vector3 escala;

    void Start()
    {
        escala = transform.localScale;
        initBoss();
        transform.surgirComScale(2);
    }

    public override IEnumerator R_comportamento()
    {
        if (comportamento == 0)
        {
            transform.DOMove(new Vector2(-12, 9), 3).SetEase(Ease.InOutSine).OnComplete(() =>
            {
                transform.DOMoveX(12, 4).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
            });
            yield return new WaitForSeconds(3);
            while (comportamento == 0)
            {
                int lados = dificuldade == 2 ? 3 : 2;
                for (int i = -lados; i <= lados; i++)
                    superEmitter.dispararTiroInimigoEm(0, GM.instance.Nave.transform.position, 9, superEmitter.transform.position, gameObject, i * 12);
                yield return new WaitForSeconds(1.2f);
            }
            yield break;
        }

        transform.DOKill();
        while (true)
        {
            transform.DOScale(0, 0.4f);
            yield return new WaitForSeconds(0.6f);
            transform.position = new Vector2(Random.Range(-18f, 18f), Random.Range(0f, 10f));
            transform.DOScale(escala, 0.4f);
            yield return new WaitForSeconds(0.4f);
            superEmitter.dispararTiroInimigoEmCirculo(1, Random.Range(0f, 30f), 7, transform.position, 1, dificuldade == 2 ? 24 : 16, gameObject);
            yield return new WaitForSeconds(1.5f);
        }
    }
}
