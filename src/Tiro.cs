using UnityEngine;

/// <summary>
/// Base of the ship's shots: they fly along their facing at velocidade and hurt the enemies and
/// obstacles they touch, until their piercing runs out.
/// </summary>
public class Tiro : MonoBehaviour
{
    public float dano = 1;
    public int tipoDano;
    public int piercing = 1;
    public float velocidade = 20;
    public float steer = 0.1f;
    [HideInInspector]
    public bool ativado;

    public void initTiro()
    {
        ativado = true;
        GM.instance.ListaTiros.Add(this);
        if (GetComponent<Rigidbody2D>() != null) GetComponent<Rigidbody2D>().velocity = transform.up * velocidade;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (!ativado) return;
        Inimigo inimigo = col.GetComponent<Inimigo>();
        if (inimigo == null || !inimigo.colidirComTiro || (col.gameObject.layer != 14 && col.gameObject.layer != 11)) return;

        // A boss that reflects shots sends them back the way they came.
        if (inimigo is Boss && ((Boss)inimigo).rebaterTiros)
        {
            transform.Rotate(0, 0, 180);
            GetComponent<Rigidbody2D>().velocity = -GetComponent<Rigidbody2D>().velocity;
            return;
        }

        inimigo.receberDano(dano, gameObject, tipoDano);
        piercing -= inimigo.piercingResist;
        if (piercing <= 0) Morrer(col);
    }

    public void olharPara(Vector3 alvo)
    {
        Vector3 pontoRelativo = transform.InverseTransformPoint(alvo);
        float angulo = Mathf.Atan2(pontoRelativo.x, pontoRelativo.y) * Mathf.Rad2Deg;
        transform.Rotate(0, 0, -angulo * steer);
    }

    public void Desativar()
    {
        ativado = false;
        if (GetComponent<Collider2D>() != null) GetComponent<Collider2D>().enabled = false;
        if (GetComponent<Rigidbody2D>() != null) GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    public void Morrer(Collider2D col = null)
    {
        if (!ativado) return;
        GM.instance.ListaTiros.Remove(this);
        posMorte();
    }

    /// <summary>
    /// Ends the shot; a subclass that keeps it a while longer destroys it itself.
    /// </summary>
    public virtual void posMorte()
    {
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        if (GM.instance == null || GM.instance.isQuitting) return;
        GM.instance.ListaTiros.Remove(this);
    }
}
