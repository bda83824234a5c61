/*
 * Spins its object about the z axis by qtd degrees every physics step.
 */
using UnityEngine;

public class ComportamentoGirar : MonoBehaviour
{
    public float qtd = 10;

    private void FixedUpdate()
    {
        transform.Rotate(0, 0, qtd);
    }

    public void selfDestructScript()
    {
        Destroy(this);
    }
}
