using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Stage 1's boss: it comes down to the top of the arena and sways there, firing rings of shots
/// (phase 0) and, once hurt enough, rings and aimed volleys (phase 1).
/// </summary>
public class Boss1 : Boss
{
    public SuperEmitter superEmitter;

    void Start()
    {
        initBoss();
        transform.DOMoveY(9, 4).SetEase(Ease.OutSine).OnComplete(() =>
        {
            transform.DOMoveX(12, 4).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo).From(true);
        });
    }

    public override IEnumerator R_comportamento()
    {
        int fase = comportamento;
        yield return new WaitForSeconds(fase == 0 ? 4 : 1);
        float angulo = 0;
        while (comportamento == fase)
        {
            superEmitter.dispararTiroInimigoEmCirculo(1, angulo, 7, superEmitter.transform.position, 0.5f, dificuldade == 2 ? 24 : 16);
            angulo += 7;
            if (fase >= 1)
            {
                for (int i = -2; i <= 2; i++)
                    superEmitter.dispararTiroInimigoEm(0, GM.instance.Nave.transform.position, 10, superEmitter.transform.position, null, i * 8);
            }
            yield return new WaitForSeconds(fase >= 1 ? 1f : 1.5f);
        }
    }
}
