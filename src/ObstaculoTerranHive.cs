using UnityEngine;

/// <summary>
/// A hive that rides on another enemy (a wall block, an asteroid): it follows it, goes when it is
/// gone, and takes it along when it dies if destruirVinculoAoMorrer.
/// </summary>
public class ObstaculoTerranHive : Obstaculo
{
    public bool destruirVinculoAoMorrer = true;
    Inimigo vinculo;
    bool achouVinculo;

    void Start()
    {
        initObstaculo();
    }

    public void criarVinculo(Inimigo objetoASerVinculado)
    {
        vinculo = objetoASerVinculado;
        achouVinculo = true;
    }

    void FixedUpdate()
    {
        if (!achouVinculo || morto) return;
        if (vinculo == null)
        {
            ignorarDrop = true;
            Morrer(false);
            return;
        }
        transform.position = vinculo.transform.position;
    }

    public override void OnDestroyAdicional()
    {
        if (vinculo != null && destruirVinculoAoMorrer) vinculo.Morrer(true);
    }
}
