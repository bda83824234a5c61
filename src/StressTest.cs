/*
 * Measures how many enemy shots the game sustains. With god mode and debug info on, it fires a
 * growing number of shots while a counter samples frames per second. When the rate drops below 30,
 * it shows the live shot count and halts firing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StressTest : MonoBehaviour {

	public TiroInimigoGenerico tiro;

	public Text texto;
	public Text fps;

	IEnumerator R_initTest;
	// Use this for initialization
	void Start () {
		GM.instance.godMode = true;
		GM.instance.DEBUGinfoAtivado = true;
		if (!GM.instance.debugInfo.activeSelf) {
			GM.instance.debugInfo.SetActive (true);
		}
		// The handle is kept so fpsCounter can stop this coroutine.
		R_initTest = initTest ();
		StartCoroutine (R_initTest);
		StartCoroutine (fpsCounter ());
	}
	
	IEnumerator initTest () {
		yield return new WaitForEndOfFrame ();
		GM.instance.Nave.Desativar ();
		texto.text = "TESTE";
		int vlr = 0;
		while (true) {
			// Integer division ramps the rate: vlr 0 to 49 fires nothing, 50 to 99 fires one shot
			// per step, and 100 to 149 fires two.
			for (int i = 0; i < vlr / 50; i++) {
				TiroInimigoGenerico tiroTemp = HyperEmitter.instance.dispararTiroInimigo (1, 180, 10, new Vector2 (Random.Range (-23f, 23f), 13));
				tiroTemp.executarComportamento (6, 0.5f, 0, 0);
			}

			yield return new WaitForFixedUpdate ();
			yield return new WaitForFixedUpdate ();
			vlr++;
		}	
	}

	IEnumerator fpsCounter () {
		
		// Three seconds of warm-up pass before sampling starts.
		yield return new WaitForSeconds (3);
		while (true) {
			//FPS
			int frames = Time.frameCount;
			yield return new WaitForSeconds (1);
			// Frames rendered over one second of scaled time.
			frames = Time.frameCount - frames;
			fps.text = frames.ToString ();

			//checar teste
			if (frames < 30) {
				texto.text = "Bullets Maximas:" + GM.instance.ListaTirosInimigos.Count;
				StopCoroutine (R_initTest);
				break;
			}
		}

		fps.text = "Teste encerrado!";
	}
}
