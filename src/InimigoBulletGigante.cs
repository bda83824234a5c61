/*
 * An enemy shot that turns to face its velocity every physics step. On death, if
 * explodirComDisparos is set, it bursts into a circle of enemy shots. Unless gravity is off or
 * difficulty is 2, each of those shots runs behaviour 6. It then plays somImpacto.
 */
using UnityEngine;
public class InimigoBulletGigante : TiroInimigo
{
    // Start is called before the first frame update
    void Start()
    {
        initTiroInimigo();
    }

    void FixedUpdate()
    {
        transform.up = GetComponent<Rigidbody2D>().velocity.normalized; //vira a cara para o movimento
    }
    public bool explodirComDisparos = false;
    new public AudioClip somImpacto;
    public bool explodirComDisparosGravidade = true;
    public override void posMorte()
    {

        if (explodirComDisparos)
        {
            var tiros = HyperEmitter.instance.dispararTiroInimigoEmCirculo(2, 0, 10, transform.position, 1, 14, gameObject: this.gameObject);
            if (explodirComDisparosGravidade && GM.instance.dificuldade != 2)
            {
                for (int i = 0; i < tiros.Length; i++)
                {
                    tiros[i].executarComportamento(6, 0.7f);
                }
            }
            SFX.instance.tocarSFXAltaPrioridade(somImpacto, 3, 0.2f);
        }
    }
}
