/*
 * Runs a multi-phase boss through one coroutine that branches on the inherited comportamento
 * value. Phase 0 raises the boss and spawns two guardians, kept in guardioesVivos, whose deaths
 * call guardiaoMorreu. Phases 1 and 3 to 5 run endless firing loops. Phases 3 to 5 leave their
 * loops once comportamento exceeds their own number, while phase 1 has no such check. Phase 2 only
 * changes intervaloTiroClock, which the phase 1 loop reads on each wait. Phase 6 clears shots,
 * plays the destruction sequence and ends with Morrer(true).
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossDOSContainer : Boss {
		
	public GameObject aro;
	public Transform[] wayPoints;
	public TiroInimigoClock tiroClock;
	public ObstaculoEnergyShieldInimigo shield;
	public InimigoDOSGuardiao guardiaoPrefab;
	public ParticleSystem bigExplosao;
	public GameObject[] arosDestruidos;
	public GameObject[] containersQuebrados;
	[HideInInspector]
    public bool manterEmHold = false;
    public AudioClip SFXmaquinaON;
    public AudioClip SFXTremor;
    public AudioClip SFXabrindo;

    ObstaculoEnergyShieldInimigo shieldAtual;
	InimigoDOSGuardiao guardiao1;
	InimigoDOSGuardiao guardiao2;

	List<InimigoDOSGuardiao> guardioesVivos = new List<InimigoDOSGuardiao>();

	/// <summary>
	/// Seconds between clock shots in phase 1. Phase 2 sets it to 4, and phase 5 sets it to 1000
	/// outside difficulty 2, so the next wait in a running phase 1 loop lasts that long.
	/// </summary>
	float intervaloTiroClock = 7;
	private void Start() {
		initBoss();
	}
	public override IEnumerator R_comportamento() {
		yield return new WaitForEndOfFrame();

		// Resistance 100 here pairs with guardiaoMorreu, which drops it to 0 only when no guardian
		// is left.
		if (comportamento == 0) {
			rebaterTiros = true;
			resistenciaPorcentagem = 100;
			transform.DOMoveY(8.6f, 6f);
			aro.gameObject.layer = GM.instance.layerDesativados;
			// The boss goes to layer 11 while aro sits on the disabled layer. Phase 1 restores
			// layerOriginal, and phase 3 moves aro to 11.
			gameObject.layer = 11;

			// Matches the 6-second DOMoveY, so both guardians spawn at the boss's final height.
			yield return new WaitForSeconds(6f);
				guardiao1 = Instantiate(guardiaoPrefab, transform.position, Quaternion.identity);
				guardiao1.callbackMorte = guardiaoMorreu;
				guardiao1.direcaoMovimento = true;
				guardioesVivos.Add (guardiao1);	

				guardiao2 = Instantiate (guardiaoPrefab, transform.position, Quaternion.identity);
				guardiao2.callbackMorte = guardiaoMorreu;
				guardiao2.direcaoMovimento = false;
				guardioesVivos.Add (guardiao2);
		}	else if (comportamento == 1) {
				
				gameObject.layer = layerOriginal;
				yield return new WaitForSeconds(3);
                // Kills each enemy shot still alive before clocks start, skipping those already
                // marked morto.
                for (int i = 0; i < GM.instance.ListaTirosInimigos.Count; i++) {
                    if (!GM.instance.ListaTirosInimigos[i].morto) {
                        GM.instance.ListaTirosInimigos[i].Morrer();
                    }
                }

				// Has no exit condition and keeps spawning clocks for as long as the coroutine
				// runs.
				while (true){
						TiroInimigoClock clockTemp = Instantiate(tiroClock, transform.position, Quaternion.identity);
						// The integer overload of Random.Range excludes its maximum, so the result
						// is 0 or 1.
						clockTemp.comportamento = Random.Range(0, 2);

						yield return new WaitForSeconds(intervaloTiroClock);
				}
				
		}	else if (comportamento == 2) {
				intervaloTiroClock = 4;
				
		}  else if (comportamento == 3) {
				aro.gameObject.layer = 11;
                SFX.instance.tocarSFXAltaPrioridade(SFXmaquinaON, 0.3f, 2f);
                aro.transform.girar(0.5f);
				yield return new WaitForSeconds(2);
                int loops = 0;
				while(true){
						if (comportamento > 3)	{	break;	}

						for (int i = 0; i < wayPoints.Length; i++) {
							// Waypoints above y 13 fire nothing in this pass.
							if (wayPoints[i].transform.position.y > 13)	{continue;}

							for (int j = 0; j < 5; j++) {
								// j from 0 to 4 gives angle offsets -4, -2, 0, 2 and 4 degrees
								// with the third argument 8 to 12, making a five-shot fan per
								// waypoint.
								HyperEmitter.instance.dispararTiroInimigo(0, wayPoints[i].transform.rotation.eulerAngles.z + (-4 + j*2), 8 + j, wayPoints[i].position);	
							}
						}

                        // Fifteen fixed steps pass between volleys.
                        for (int i = 0; i < 15; i++) {
                            yield return new WaitForFixedUpdate();
                        }
                        loops++;
				}




		}  else if (comportamento == 4) {
                SFX.instance.tocarSFXAltaPrioridade(SFXmaquinaON, 2f, 3f);
                aro.transform.girarParar();
				yield return new WaitForSeconds(2);
                SFX.instance.tocarSFXAltaPrioridade(SFXmaquinaON, 0.3f, 2f);
                // comportamento4 does the firing, while this loop sways aro. Each sway is a random
                // tween of up to 30 degrees either way lasting 0.5 to 2 seconds, and the loop
                // waits that same tempo so the next tween begins as the last ends.
                StartCoroutine(comportamento4());
                while (true){
						if(comportamento > 4)	{break;}

                        float tempo = Random.Range(0.5f,2f);
						aro.transform.DOLocalRotate(new Vector3(0,0,Random.Range(-30f,30f)), tempo).SetEase(Ease.InOutSine);

						yield return new WaitForSeconds(tempo);
				}



		}  else if (comportamento == 5) {
                // Stops the phase 4 sway tween before the faster spin is set.
                aro.transform.DOKill();
                if (GM.instance.dificuldade == 2) {
                    aro.transform.girar(5.7f);
                }                 else {
                    intervaloTiroClock = 1000;
                    aro.transform.girar(7f);
                }


                SFX.instance.tocarSFXAltaPrioridade(SFXmaquinaON, 0.2f, 2f);
				yield return new WaitForSeconds(2);
                int loops = 0;
                while (true){
						if(comportamento > 5)	{	break;	}

						for (int i = 0; i < wayPoints.Length; i++) {
							if (wayPoints[i].transform.position.y > 13)	{continue;}

							HyperEmitter.instance.dispararTiroInimigo(0, wayPoints[i].transform.rotation.eulerAngles.z, 8, wayPoints[i].position);

						}
                        // Difficulty 2 waits 3 fixed steps between volleys instead of 4, pairing
                        // with its slower spin of 5.7 instead of 7.
                        int vlr = GM.instance.dificuldade == 2 ? 3 : 4;
                        for (int i = 0; i < vlr; i++) {
                            yield return new WaitForFixedUpdate();
                        }
                        loops++;
                }


				


		}  else if (comportamento == 6) {
                // Unlike phase 1, this calls Morrer on every listed shot with no morto check.
                for (int i = 0; i < GM.instance.ListaTirosInimigos.Count; i++) {
                    GM.instance.ListaTirosInimigos[i].Morrer();
                }
                SFX.instance.tocarMusica(null, 1, 3, 0);
                VFX.instance.mudarCorTela(Color.white, true, 0.5f);
				yield return new WaitForSeconds(0.5f);
                aro.gameObject.SetActive(false);
                arosDestruidos[0].SetActive(true);
                arosDestruidos[1].SetActive(true);
							
				VFX.instance.mudarCorTela(new Color(1,1,1,0), true, 2);
				yield return new WaitForSeconds(2);
                SFX.instance.tocarSFXAltaPrioridade(SFXmaquinaON, 0.1f, 3f);
                // Switching to Dynamic hands the broken ring pieces over to 2D physics.
                arosDestruidos[0].GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                arosDestruidos[1].GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;

                yield return new WaitForSeconds(7);
                    GM.instance.cam.GetComponent<CameraControl>().balancarTela(2f, -10);
                SFX.instance.tocarSFXAltaPrioridade(SFXTremor, 0.2f, 2f);
                yield return new WaitForSeconds(0.2f);
                      
                	containersQuebrados[0].SetActive(true);
				    containersQuebrados[1].SetActive(true);
				    yield return new WaitForSeconds(0.8f);
				    GetComponent<SpriteRenderer>().color = Color.black;
				    yield return new WaitForSeconds(0.8f);


                SFX.instance.tocarSFXAltaPrioridade(SFXabrindo, 0.8f, 0.8f);
				    yield return new WaitForSeconds(0.2f);
               containersQuebrados[0].transform.DOMoveX(-3, 1f).SetEase(Ease.InSine);
		       containersQuebrados[1].transform.DOMoveX(3, 1f).SetEase(Ease.InSine);

               yield return new WaitForSeconds(0.3f);
                VFX.instance.mudarCorTela(Color.white, true, 0.5f); 
               yield return new WaitForSeconds(2);
              VFX.instance.mudarCorTela(new Color(1,1,1,0), true, 2);
              Morrer(true);
		}


    }
	/// <summary>
	/// Fires one straight shot from each waypoint at or below y 13 every 8 fixed steps, and stops
	/// once comportamento is above 4.
	/// </summary>
	IEnumerator comportamento4() {
        for (int j = 0; ; ) {
            if(comportamento > 4)	{break;}


            for (int i = 0; i < wayPoints.Length; i++)
            {
                if (wayPoints[i].transform.position.y > 13) { continue; }

                HyperEmitter.instance.dispararTiroInimigo(0, wayPoints[i].transform.rotation.eulerAngles.z, 8, wayPoints[i].position);

            }
            for (int i = 0; i < 8; i++) {
                yield return new WaitForFixedUpdate();
            }
            

            j++;
        }
	}
	/// <summary>
	/// Resistance is zeroed only around the receberDano(1000) call and set back to 100 right after.
	/// </summary>
	void guardiaoMorreu(Inimigo morto){
		resistenciaPorcentagem = 0;
		receberDano(1000);
		resistenciaPorcentagem = 100;

		guardioesVivos.Remove(morto.GetComponent<InimigoDOSGuardiao>());
		// With one guardian left, it switches to double fire. With none left, rebaterTiros is
		// cleared and resistance stays at 0. A guardian missing from the list leaves the count
		// unchanged.
		if(guardioesVivos.Count == 1){
			guardioesVivos[0].iniciarDisparoDuploPublic();
		}
		if(guardioesVivos.Count == 0){
			rebaterTiros = false;
			resistenciaPorcentagem = 0;
		}
	}
}
