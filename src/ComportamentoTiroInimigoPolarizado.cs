/*
 * Awake turns off the parent shot's collisions with the drones and the ship; entering a trigger
 * only logs.
 */
using UnityEngine;

public class ComportamentoTiroInimigoPolarizado : MonoBehaviour
{
    public bool polo;
    public TiroInimigoGenerico pai;

    private void Awake()
    {
        pai.colidirComDrones = false;
        pai.colidirComNave = false;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        Debug.Log("HIT TESTE");
    }
}
