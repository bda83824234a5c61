using UnityEngine;

/// <summary>
/// The checkpoint a stage drops between its parts: it drifts down, and the ship that takes it saves
/// the run at checkpointNum and gets its money and dropVida life pick-ups. Shot down, it is lost.
/// </summary>
public class ObstaculoCheckpoint : Obstaculo
{
    public float velocidade = 3;
    [HideInInspector]
    public int checkpointNum;
    [HideInInspector]
    public int dropVida;

    void Start()
    {
        initObstaculo();
        colidirComNave = false;
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, -velocidade);
    }

    public override void OnTriggerEnter2DAdicional(Collider2D col)
    {
        if (morto || col.gameObject.layer != 12 || col.GetComponent<Nave>() == null) return;

        GM.instance.levelAtual.criarCheckpoint(checkpointNum);
        VFX.instance.TextPopUp(Lingua.instance.lingua.comumLingua.checkpointSalvo, transform.position);
        for (int i = 0; i < dropVida; i++)
        {
            Item vida = Instantiate(GM.instance.curaItem, transform.position + new Vector3(i - (dropVida - 1) / 2f, 0, 0), Quaternion.identity);
            vida.valor = 1;
        }
        Morrer(false);
    }

    public override void triggerVidaAcabou()
    {
        // Destroyed before being taken: no save and no prize.
        ignorarDrop = true;
        VFX.instance.TextPopUp(Lingua.instance.lingua.comumLingua.destruiuCheckpoint, transform.position);
    }
}
