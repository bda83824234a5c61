/*
 * Entering adds a tipo 0 buff of -reducaoVelocidade to the ship, which velocidadeAtual sums into
 * its speed (15 - 8 = 7 with the defaults). lento holds that one buff, so a repeated entry adds no
 * second one, and leaving removes it.
 */
using UnityEngine;

/// <summary>
/// A field that slows the ship down while the ship is inside it.
/// </summary>
public class ObstaculoSlowField : Obstaculo
{
    public float reducaoVelocidade = 8;
    Buff lento;

    void Start()
    {
        initObstaculo();
        colidirComNave = false;
        colidirInimigo = false;
        colidirTiroInimigo = false;
        colisaoComObstaculos = false;
        ignorarDrop = true;
    }

    public override void OnTriggerEnter2DAdicional(Collider2D col)
    {
        if (lento == null && col.gameObject.layer == 12 && col.GetComponent<Nave>() != null)
            lento = col.GetComponent<Nave>().addBuff(0, gameObject, -reducaoVelocidade);
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (lento != null && col.gameObject.layer == 12 && col.GetComponent<Nave>() != null)
        {
            col.GetComponent<Nave>().removerBuff(lento);
            lento = null;
        }
    }

    public override void OnDestroyAdicional()
    {
        // With the ship still inside when the field ends, its buff is taken off through GM's ship.
        if (lento != null) GM.instance.Nave.removerBuff(lento);
    }
}
