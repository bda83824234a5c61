/*
 * Spawns a mirrored twin, flies to the left edge, then sweeps a laser down the screen and exits.
 * Start chains DOTween callbacks so each phase begins when the previous tween completes. preMorte
 * links the pair: this enemy's death calls Morrer on its laser and on its twin.
 */
using UnityEngine;
using DG.Tweening;

public class InimigoTerranLaserWall : Inimigo
{
    public GameObject superEmitter;
    public GameObject laserPrefab;
    public GameObject gemeoPrefab;
    public GameObject gemeo;
    public GameObject shield;
    private GameObject laserAtual;
	// Use this for initialization
	void Start () {
        initInimigo();
        GameObject gTemp;
        // The twin gets a back-reference here so its own preMorte can kill this enemy in turn.
        gemeo = Instantiate(gemeoPrefab, transform.position, Quaternion.identity);
        gemeo.GetComponent<InimigoTerranLaserWall2>().gemeo = gameObject;
        gemeo.SetActive(true);
        transform.DOMove(new Vector2(-21f, 10f), 2f);
        // The rotation starts after a 1s delay and lasts 1s, so it ends with the 2s move, just
        // before the attack phase.
        transform.DORotate(new Vector3(0f, 0f, 270f), 1f).SetDelay(1f).OnComplete(() => {
            if (dificuldade == 2) {
                gTemp = Instantiate(shield, transform.position, Quaternion.identity);
                // From() makes each shield grow from 0.1 scale to its prefab scale over 1s.
                gTemp.transform.DOScale(new Vector2(0.1f, 0.1f), 1f).From();
                gTemp.GetComponent<ObstaculoEnergyShieldInimigo>().vida = 10f;
                gTemp.GetComponent<ObstaculoEnergyShieldInimigo>().vidaMaxima = 10f;

                gTemp = Instantiate(shield, gemeo.transform.position, Quaternion.identity);
                gTemp.transform.DOScale(new Vector2(0.1f, 0.1f), 1f).From();
                gTemp.GetComponent<ObstaculoEnergyShieldInimigo>().vida = 10f;
                gTemp.GetComponent<ObstaculoEnergyShieldInimigo>().vidaMaxima = 10f;
            }

            laserAtual = superEmitter.GetComponent<SuperEmitter>().disparar(laserPrefab, 0f, 0f, new Vector2(transform.position.x + 0.7f, transform.position.y), null);
            // Laser and enemy both descend to y -12 over 10s with linear easing, so the beam keeps
            // its 0.7 x offset and matching height without being parented.
            laserAtual.transform.DOMoveY(-12f, 10f).SetEase(Ease.Linear);
            transform.DOMoveY(-12f, 10f).SetEase(Ease.Linear).OnComplete(() => {
                if(laserAtual != null)
                    laserAtual.GetComponent<InimigoTerranLaserWallBullet>().Morrer();

                transform.DORotate(new Vector3(0f, 0f, 720f), 0.5f);
                transform.DOMove(new Vector2(-20f, 25f), 4f).OnComplete(() => {
                    removerDoHoldLevel(this);
                    Destroy(this.gameObject);
                });
            });
        });
    }

    public override void preMorte()
    {
        removerDoHoldLevel(this);
        // The morto check lets the laser and twin cleanup run at most once per object, while
        // removerDoHoldLevel above runs on every call.
        if (!morto)
        {
            morto = true;

            if(laserAtual != null)
                laserAtual.GetComponent<TiroInimigo>().Morrer();
            if(gemeo != null)
                gemeo.GetComponent<Inimigo>().Morrer(true);
        }
    }
}
