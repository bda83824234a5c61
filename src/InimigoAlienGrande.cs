using UnityEngine;

/// <summary>
/// Large alien: moves as the small ones do and bursts into qtdFilhotes medium aliens when it dies.
/// </summary>
public class InimigoAlienGrande : InimigoAlienPequeno
{
    public InimigoAlienMedio filhote;
    public int qtdFilhotes = 2;

    public override void posMorte()
    {
        for (int i = 0; i < qtdFilhotes; i++)
        {
            InimigoAlienMedio temp = Instantiate(filhote, transform.position, Quaternion.identity);
            temp.comportamentoSurgir = 5;
            temp.dropDinheiroQtd = 0;
        }
    }
}
