using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stand-in player: every second it hits each enemy that the ship's shots could hit with dano,
/// through Inimigo.receberDano, as the shots would, so that the waves go on. The ship has no input:
/// when the black hole at the end of stage 5 opens, it flies the ship into it, as a player would.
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
        StartCoroutine(entrarNoBuracoNegro());
    }

    IEnumerator entrarNoBuracoNegro()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            BossDarkOldSun sol = FindObjectOfType<BossDarkOldSun>();
            while (sol != null && sol.DOSBlackHole.gameObject.activeSelf && GM.instance.Nave.controleAtivado)
            {
                Nave nave = GM.instance.Nave;
                nave.transform.position = Vector3.MoveTowards(nave.transform.position, sol.transform.position, nave.velocidadeAtual() * Time.fixedDeltaTime);
                yield return new WaitForFixedUpdate();
            }
        }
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
