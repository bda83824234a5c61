using UnityEngine;

/// <summary>
/// Medium alien: moves as the small ones do and bursts into qtdFilhotes small aliens when it dies.
/// </summary>
public class InimigoAlienMedio : InimigoAlienPequeno
{
    public InimigoAlienPequeno filhote;
    public int qtdFilhotes = 3;

    public override void posMorte()
    {
        for (int i = 0; i < qtdFilhotes; i++)
        {
            InimigoAlienPequeno temp = Instantiate(filhote, transform.position, Quaternion.identity);
            temp.comportamentoSurgir = 5;
            temp.dropDinheiroQtd = 0;
        }
    }
}
