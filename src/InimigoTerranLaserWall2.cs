/*
 * Right-hand twin of the laser wall enemy: it mirrors the leader's entry, 10s descent and exit on
 * the right side without firing, and kills the leader when it dies.
 */
using UnityEngine;
using DG.Tweening;

public class InimigoTerranLaserWall2 : Inimigo
{
    public GameObject gemeo;
	// Use this for initialization
	void Start () {
        initInimigo();
        transform.DOMove(new Vector2(21f, 10f), 2f);
        transform.DORotate(new Vector3(0f, 0f, 90f), 1f).SetDelay(1f).OnComplete(() =>
        {
            transform.DOMoveY(-12f, 10f).SetEase(Ease.Linear).OnComplete(() => {
                transform.DORotate(new Vector3(0f, 0f, 720f), 0.5f);
                transform.DOMove(new Vector2(20f, 25f), 4f).OnComplete(() => {
                    removerDoHoldLevel(this);
                    Destroy(this.gameObject);
                });
            });
        });
	}
	
    public override void preMorte()
    {
        // The morto flag limits the kill-the-twin step to one run per object.
        if (!morto)
        {
            morto = true;
            if (gemeo != null)
                gemeo.GetComponent<Inimigo>().Morrer(true);
        }
    }
}
