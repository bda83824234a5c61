using UnityEngine;

/// <summary>
/// An energy shield around an enemy: it follows the enemy and takes the shots in its place. With
/// tipoShield 1 the enemy cannot be shot at all while the shield lives. It dies with its enemy.
/// </summary>
public class ObstaculoEnergyShieldInimigo : Inimigo
{
    [HideInInspector]
    public int tipoShield;
    Inimigo vinculo;
    bool vinculado;
    bool colidirComTiroOriginal;

    void Start()
    {
        initInimigo();
    }

    /// <summary>
    /// Ties the shield to alvo; escalaExtra makes it that much bigger than its own size.
    /// </summary>
    public void criarVinculo(Inimigo alvo, float escalaExtra = 0)
    {
        vinculo = alvo;
        vinculado = true;
        transform.localScale = transform.localScale * (1 + escalaExtra);
        if (tipoShield == 1)
        {
            colidirComTiroOriginal = alvo.colidirComTiro;
            alvo.colidirComTiro = false;
        }
    }

    void FixedUpdate()
    {
        if (!vinculado || morto) return;
        if (vinculo == null)
        {
            Morrer(false);
            return;
        }
        transform.position = vinculo.transform.position;
    }

    public override void preMorte()
    {
        if (vinculo != null && tipoShield == 1) vinculo.colidirComTiro = colidirComTiroOriginal;
    }
}
