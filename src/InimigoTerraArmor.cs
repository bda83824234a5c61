/*
 * Moves an enemy between random waypoints while it fires circular volleys of shots. Start launches
 * two endless coroutines: one swaps the shared target every 4 seconds, and FixedUpdate steers
 * toward it; the other fires the volleys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
public class InimigoTerraArmor : Inimigo{
	Vector2 alvo;
	IEnumerator R_movimentarAoAlvo;
	bool seguirAlvo = true;
	/// <summary>
	/// Forward speed, reapplied every physics step, so collisions cannot slow the enemy for long.
	/// </summary>
	float velocidade = 7f;
    void Start() {
        initInimigo();
        R_movimentarAoAlvo = movimentarAoAlvo();
        StartCoroutine(R_movimentarAoAlvo);
        StartCoroutine(dispararTiros());
    }//Start
    //Mantem o inimigo virado para o alvo e o move para frente enquanto segue o alvo;
    void FixedUpdate() {
        if (seguirAlvo) {
            olharPara(alvo);
            GetComponent<Rigidbody2D>().velocity = transform.up * velocidade;
        }
    }//fim do FixedUpdate
    IEnumerator movimentarAoAlvo() {
        // The first target lies in an upper band, with y between 5 and 8.
        alvo = new Vector2(Random.Range(-18f, 18f), Random.Range(5f, 8f));
        while (true) {
            seguirAlvo = true;
            yield return new WaitForSeconds(4f);
            // Alternates sides: a target at x = 5 gives a next target at x between -20 and -10.
            if (alvo.x > 0f) alvo = new Vector2(Random.Range(-20f, -10f), Random.Range(-10f, 10f));
            else alvo = new Vector2(Random.Range(10f, 20f), Random.Range(-10f, 10f));
        }
    }//Fim do movientarAoAlvo
    IEnumerator dispararTiros() {
        while (true) {
            yield return new WaitForSeconds(3f);
            // Six bursts 0.1 seconds apart, then a 3 second pause.
            for (int i = 0; i < 6; i++) {
                // Passes 24 instead of 12 when the difficulty is 2.
                TiroInimigoGenerico[] tirosTemp = HyperEmitter.instance.dispararTiroInimigoEmCirculo(1, 0f, 12f, transform.position, .01f, GM.instance.dificuldade == 2 ? 24 : 12, gameObject, false, false);
                for (int j = 0; j < tirosTemp.Length; j++) {
                    tirosTemp[j].executarComportamento(2, 0f, 0f, 0f);
                }
                yield return new WaitForSeconds(.1f);
            }
        }
    }
}
