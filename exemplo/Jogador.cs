using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stand-in player: every second it hits each enemy that the ship's shots could hit with dano,
/// through Inimigo.receberDano, as the shots would, so that the waves go on.
/// </summary>
public class Jogador : MonoBehaviour
{
    public float dano = 5;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        StartCoroutine(atirar());
    }

    IEnumerator atirar()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (GM.instance == null) continue;
            foreach (Inimigo inimigo in new List<Inimigo>(GM.instance.ListaInimigos))
            {
                if (inimigo == null || inimigo.isObstaculo || !inimigo.colidirComTiro || inimigo.gameObject.layer != Construtor.CamadaInimigo) continue;
                inimigo.receberDano(dano, gameObject);
            }
        }
    }
}
