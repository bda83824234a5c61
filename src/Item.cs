/*
 * Pick-ups register themselves in GM.instance.ListaPickUp when they start and leave it when
 * destroyed. Each frame they either fall or home in on the ship. The reward is applied on contact,
 * after which the item destroys itself.
 */
using UnityEngine;

/// <summary>
/// A pick-up: money (tipo 0), life (1) or energy (2). It drifts down and flies to the ship once the
/// ship's pick-up area reaches it; touching the ship gives valor.
/// </summary>
public class Item : MonoBehaviour
{
    public int tipo;
    public int valor = 1;
    public float velocidadeQueda = 3;
    public float velocidadeAtracao = 20;

    void Start()
    {
        GM.instance.ListaPickUp.Add(this);
    }

    void Update()
    {
        Nave nave = GM.instance.Nave;
        Vector3 paraNave = nave.transform.position - transform.position;
        // The pull radius is read from Energia each frame, so a change there takes effect at once.
        // Mathf.Min caps a step at the remaining distance, so a fast pull never carries the item
        // past the ship.
        if (nave.ativada && paraNave.magnitude <= Energia.instance.upgradeVlrAtual(0, 2))
            transform.position += paraNave.normalized * Mathf.Min(velocidadeAtracao * Time.deltaTime, paraNave.magnitude);
        else
            transform.position += new Vector3(0, -velocidadeQueda * Time.deltaTime, 0);

        if (transform.position.y < -Inimigo.limiteArena.y) Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Only a collider on layer 12 that also has a Nave component collects the item.
        if (col.gameObject.layer != 12 || col.GetComponent<Nave>() == null) return;
        Nave nave = col.GetComponent<Nave>();
        if (tipo == 0) GM.instance.ganharDinheiro(valor);
        else if (tipo == 1)
        {
            nave.life = Mathf.Min(nave.life + valor, nave.lifeMaximo);
            Energia.instance.atualizarBarraLife();
            VFX.instance.DMGPopUp(valor, transform.position, 1);
        }
        else if (tipo == 2)
        {
            Energia.instance.energia = Mathf.Min(Energia.instance.energia + valor, Energia.instance.energiaMaxima);
            VFX.instance.DMGPopUp(valor, transform.position, 2);
        }
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        // This guard skips the list update while GM is gone or the game is quitting.
        if (GM.instance == null || GM.instance.isQuitting) return;
        GM.instance.ListaPickUp.Remove(this);
    }
}
