/*
 * Makes an obstacle a kind of Inimigo that trades damage on trigger contact with enemy shots,
 * enemies and other obstacles, then hands every contact to a hook that subclasses can override.
 * Three public flags switch each kind of collision on or off. Subclasses call initObstaculo from
 * their own Start so that the base enemy setup runs before isObstaculo is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Obstaculo : Inimigo
{
    public bool colidirObstaculoMesmoTipo = true;
    public bool colidirTiroInimigo = true;
    public bool colidirInimigo = true;

    public void initObstaculo()
    {
        initInimigo();
        isObstaculo = true;
    }

    public virtual void OnTriggerEnter2DAdicional(Collider2D col)
    {

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Bateu num tiro inimigo
        if (colidirTiroInimigo && col.gameObject.layer == 15 && col.gameObject.GetComponent<TiroInimigo>().colidirComObstaculos)
        {
            // The shot deals double its damage here. Each obstacle it passes lowers its piercing
            // by piercingResist, for example piercing 3 with resist 2 leaves 1 and the shot
            // survives, and a second hit leaves -1 and it dies.
            receberDano(col.gameObject.GetComponent<TiroInimigo>().dano * 2, col.gameObject, col.gameObject.GetComponent<TiroInimigo>().tipoDano);
            col.gameObject.GetComponent<TiroInimigo>().piercing += -piercingResist;
            if (col.gameObject.GetComponent<TiroInimigo>().piercing <= 0) col.gameObject.GetComponent<TiroInimigo>().Morrer();
        }

        // Bateu num inimigo
        if (col.gameObject.layer == 14)
        {
            // Both sides must allow the collision. The hit is then mutual, with each side taking
            // the other's danoColisao.
            if (col.gameObject.GetComponent<Inimigo>().colisaoComObstaculos && colidirInimigo)
            {
                col.gameObject.GetComponent<Inimigo>().receberDano(danoColisao, this.gameObject);
                receberDano(col.gameObject.GetComponent<Inimigo>().danoColisao, col.gameObject);
            }
        }
        // Bateu num obstaculo que pode ser colidido
        else if (col.gameObject.layer == 11 && col.gameObject.GetComponent<Inimigo>().colisaoComObstaculos && colisaoComObstaculos)
        {
            // This return also skips OnTriggerEnter2DAdicional, so same-type contacts reach no
            // subclass hook.
            if (!colidirObstaculoMesmoTipo && nomeId == col.gameObject.GetComponent<Inimigo>().nomeId) return;

            col.gameObject.GetComponent<Inimigo>().receberDano(danoColisao, this.gameObject);
            receberDano(col.gameObject.GetComponent<Inimigo>().danoColisao, col.gameObject);
        }

        // Runs after any damage exchange, for every contact except the same-type return above.
        OnTriggerEnter2DAdicional(col);
    }
}
