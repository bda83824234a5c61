using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An enemy with phases. comportamento is the current phase; each time the life falls to the next
/// value of vidaComportamentos (percent of vidaMaxima) the phase advances and R_comportamento runs
/// again for the new one. The earlier phases' coroutines go on until they end themselves or a later
/// phase stops them (they are kept in R_comportamentos).
/// </summary>
public class Boss : Inimigo
{
    public bool autoBossLifeBarra = true;
    public bool rebaterTiros;
    public float[] vidaComportamentos = new float[0];

    [HideInInspector]
    public int comportamento;
    [HideInInspector]
    public int layerOriginal;
    [HideInInspector]
    public List<IEnumerator> R_comportamentos = new List<IEnumerator>();
    [HideInInspector]
    public IEnumerator ultimaCoroutineUsada;

    public void initBoss()
    {
        initInimigo();
        layerOriginal = gameObject.layer;
        if (autoBossLifeBarra) Energia.instance.startBossLifeBar(gameObject);
        iniciarComportamento();
    }

    void iniciarComportamento()
    {
        ultimaCoroutineUsada = R_comportamento();
        R_comportamentos.Add(ultimaCoroutineUsada);
        StartCoroutine(ultimaCoroutineUsada);
    }

    public virtual IEnumerator R_comportamento()
    {
        yield break;
    }

    public override void aposReceberDano()
    {
        while (comportamento < vidaComportamentos.Length && vida <= vidaMaxima * vidaComportamentos[comportamento] / 100f)
        {
            comportamento++;
            iniciarComportamento();
        }
    }

    public override void OnDestroyAdicional()
    {
        OnDestroyAdicionalBoss();
    }

    public virtual void OnDestroyAdicionalBoss()
    {
    }
}
