/*
 * Runs an eight-wave asteroid challenge. Start sets up the ship with no money, lets it leave the
 * arena, sends its death to morteNave and starts the inBounds wrap loop. spawn plays each wave in
 * turn: it waits for onHold to clear, advances ondaNum, pays a bonus, shows the wave title and
 * then spawns enemies from x = -27. Every asteroid and fragment it creates goes into
 * listaAsteroids or listaFragmentos, and so do fragments that asteroids hand back through
 * receberFragmentos. inBounds wraps everything in those lists, and the ship, across the screen
 * edges. morteNave reads ondaNum to choose the medal.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Challenge2: Challenge
{
	public InimigoAsteroid		asteroid;
	public InimigoAsteroidFragmento		asteroidFragmento;
	public InimigoTerranShielder	shielder;
	public BigAsteroid	bigAsteroid;
	public ObstaculoSlowField	slowField;
	public ObstaculoTerranHive	hive;

	/// <summary>
	/// Index of the current wave: it selects the name from challenge2ondaNomes, the title shows it
	/// plus one, and morteNave compares it against 4, 6 and 8.
	/// </summary>
	int		ondaNum;

	/// <summary>
	/// Asteroids that inBounds wraps, using a wider box (±26.5 by ±16.5) than the one for fragments
	/// and the ship.
	/// </summary>
	List<InimigoAsteroid>		listaAsteroids = new List<InimigoAsteroid>();
	/// <summary>
	/// Fragments that inBounds wraps, whether spawned directly or received from a breaking asteroid
	/// through receberFragmentos.
	/// </summary>
	List<InimigoAsteroidFragmento>		listaFragmentos = new List<InimigoAsteroidFragmento>();

    void Start()
	{
		initChallenge();
		GM.instance.dinheiro = 0;
		GM.instance.dinheiroTotal = 0;
		// The weapon level is written before aplicarUpgrades so that call picks it up.
		LevelUp.instance.armasLevel[3][0][3] = 1;
        GM.instance.Nave.aplicarUpgrades();
        // Arena clamping is turned off because inBounds wraps the ship to the opposite edge
        // instead.
        GM.instance.Nave.manterDentroDaArena = false;
        GM.instance.Nave.callbackMorrer = morteNave;
        GM.instance.naoReiniciarGameAoMorrer = true;
		StartCoroutine(inBounds());
	}

	/// <summary>
	/// Each wave after the first follows the same order: wait for onHold to clear, increment
	/// ondaNum, award money, show the title, pause 4.5 s, then spawn. Incrementing before the title
	/// makes the title show the new wave.
	/// </summary>
	public override IEnumerator spawn()
	{
		yield return new WaitForEndOfFrame();
		SFX.instance.tocarMusica(musica, 1, 3, 0, 0);

		yield return new WaitForSeconds(3);
		VFX.instance.mostrarTitulo(6, Lingua.instance.lingua.comumLingua.onda + " " + (ondaNum + 1), Lingua.instance.lingua.challengesLingua.challenge2ondaNomes[ondaNum]);
		yield return new WaitForSeconds(4.5f);
		// Wave 1 spawns 15 fragments, one per second. Each starts at x = -27, which is past the
		// -24.5 limit in inBounds, so the next physics step moves it to x = 24.
		int v = 0;
		Inimigo	iniTemp;
		while(v < 15)
		{
			iniTemp = instanciarInimigo(asteroidFragmento, new Vector3(-27, Random.Range(-13f, 13)), true);
            iniTemp.extenderLimitesDeArena = true;
            iniTemp.GetComponent<Rigidbody2D>().velocity = new Vector3(Random.Range(-14f, 14f), Random.Range(-8f, 8f));
			iniTemp.GetComponent<Rigidbody2D>().AddTorque(Random.Range(-50f, 50f));
			// Turning off the trigger makes the fragments collide physically instead of passing
			// through things.
			iniTemp.GetComponent<Collider2D>().isTrigger = false;
            iniTemp.extenderLimitesDeArena = true;
			iniTemp.GetComponent<InimigoAsteroidFragmento>().lifeSpan = 1000;
            // Only wave 1 sets fragment health to 0.1.
            iniTemp.vida = 0.1f;
			// v = 0, 5 and 10 match, so 3 of the 15 fragments get forcarTipo 1.
			if(v % 5 == 0)
			{
				iniTemp.GetComponent<InimigoAsteroidFragmento>().forcarTipo = 1;
			}else{
				iniTemp.GetComponent<InimigoAsteroidFragmento>().forcarTipo = 0;
			}
			listaFragmentos.Add(iniTemp.GetComponent<InimigoAsteroidFragmento>());
			yield return new WaitForSeconds(1);
			v++;
		}

        yield return new WaitWhile(() => onHold);
        ondaNum++;
        GM.instance.ganharDinheiro(4000, true);
        VFX.instance.mostrarTitulo(6, Lingua.instance.lingua.comumLingua.onda + " " + (ondaNum + 1), Lingua.instance.lingua.challengesLingua.challenge2ondaNomes[ondaNum]);
        yield return new WaitForSeconds(4.5f);
		// Wave 2 spawns 20 fragments 0.3 s apart, with vertical speed widened to ±18. i = 0, 5, 10
		// and 15 get type 1.
		for(int i = 0; i < 20; i ++)
		{
			iniTemp = instanciarInimigo(asteroidFragmento, new Vector3(-27, Random.Range(-13f, 13)), true);
            iniTemp.extenderLimitesDeArena = true;
            iniTemp.GetComponent<Rigidbody2D>().velocity = new Vector3(Random.Range(-14f, 14f), Random.Range(-18f, 18f));
			iniTemp.GetComponent<Rigidbody2D>().AddTorque(Random.Range(-50f, 50f));
			iniTemp.GetComponent<Collider2D>().isTrigger = false;
            iniTemp.extenderLimitesDeArena = true;
            iniTemp.GetComponent<InimigoAsteroidFragmento>().lifeSpan = 1000;
			if(i % 5 == 0)
			{
				iniTemp.GetComponent<InimigoAsteroidFragmento>().forcarTipo = 1;
			}else{
				iniTemp.GetComponent<InimigoAsteroidFragmento>().forcarTipo = 0;
			}
			listaFragmentos.Add(iniTemp.GetComponent<InimigoAsteroidFragmento>());
			yield return new WaitForSeconds(0.3f);
		}

        yield return new WaitWhile(() => onHold);
        ondaNum++;
        GM.instance.ganharDinheiro(5000, true);
        VFX.instance.mostrarTitulo(6, Lingua.instance.lingua.comumLingua.onda + " " + (ondaNum + 1), Lingua.instance.lingua.challengesLingua.challenge2ondaNomes[ondaNum]);
        yield return new WaitForSeconds(4.5f);
		// Wave 3 runs five rounds of two fragments followed by one big asteroid. v2 % 5 is 0 only
		// when v2 is 0, so the first fragment of each pair is type 1.
		for(int i = 0; i < 5; i ++)
		{
			//fragmentos
			for(int v2 = 0; v2 < 2; v2 ++)
			{
				iniTemp = instanciarInimigo(asteroidFragmento, new Vector3(-27, Random.Range(-13f, 13)), true);
                iniTemp.extenderLimitesDeArena = true;
                iniTemp.GetComponent<Rigidbody2D>().velocity = new Vector3(Random.Range(-14f, 14f), Random.Range(-18f, 18f));
				iniTemp.GetComponent<Rigidbody2D>().AddTorque(Random.Range(-50f, 50f));
				iniTemp.GetComponent<Collider2D>().isTrigger = false;
                iniTemp.extenderLimitesDeArena = true;
                iniTemp.GetComponent<InimigoAsteroidFragmento>().lifeSpan = 1000;
				if(v2 % 5 == 0)
				{
					iniTemp.GetComponent<InimigoAsteroidFragmento>().forcarTipo = 1;
				}else{
					iniTemp.GetComponent<InimigoAsteroidFragmento>().forcarTipo = 0;
				}
				listaFragmentos.Add(iniTemp.GetComponent<InimigoAsteroidFragmento>());
				yield return new WaitForSeconds(0.3f);
			}
			//asteroide grande
			iniTemp= instanciarInimigo(asteroid, new Vector3(-27, Random.Range(-13f, 13)), true);
            iniTemp.extenderLimitesDeArena = true;
            iniTemp.GetComponent<Rigidbody2D>().velocity = new Vector3(Random.Range(-14f, 14f), Random.Range(-14f, 14f));
			iniTemp.GetComponent<InimigoAsteroid>().fragmentosComFisica = true;
			// The asteroid passes its fragments to receberFragmentos, so they are held and wrapped
			// like the spawned ones.
			iniTemp.GetComponent<InimigoAsteroid>().enviarFragmentos = receberFragmentos;
			iniTemp.GetComponent<InimigoAsteroid>().forcarFragmentoTipo = 0;
			listaAsteroids.Add(iniTemp.GetComponent<InimigoAsteroid>());
			yield return new WaitForSeconds(2);
		}

        yield return new WaitWhile(() => onHold);
        ondaNum++;
        GM.instance.ganharDinheiro(6000, true);
        VFX.instance.mostrarTitulo(6, Lingua.instance.lingua.comumLingua.onda + " " + (ondaNum + 1), Lingua.instance.lingua.challengesLingua.challenge2ondaNomes[ondaNum]);
        yield return new WaitForSeconds(4.5f);
		// Wave 4 spawns ten type-3 fragments, one per second.
		for(int i = 0; i < 10; i ++)
		{
			iniTemp = instanciarInimigo(asteroidFragmento, new Vector3(-27, Random.Range(-13f, 13)), true);
            iniTemp.extenderLimitesDeArena = true;
            iniTemp.GetComponent<Rigidbody2D>().velocity = new Vector3(Random.Range(-14f, 14f), Random.Range(-18f, 18f));
			iniTemp.GetComponent<Rigidbody2D>().AddTorque(Random.Range(-50f, 50f));
			iniTemp.GetComponent<Collider2D>().isTrigger = false;
            iniTemp.extenderLimitesDeArena = true;
            iniTemp.GetComponent<InimigoAsteroidFragmento>().lifeSpan = 1000;
			iniTemp.GetComponent<InimigoAsteroidFragmento>().forcarTipo = 3;
			listaFragmentos.Add(iniTemp.GetComponent<InimigoAsteroidFragmento>());
			yield return new WaitForSeconds(1);
		}

        yield return new WaitWhile(() => onHold);
        ondaNum++;
        GM.instance.ganharDinheiro(7000, true);
        VFX.instance.mostrarTitulo(6, Lingua.instance.lingua.comumLingua.onda + " " + (ondaNum + 1), Lingua.instance.lingua.challengesLingua.challenge2ondaNomes[ondaNum]);
        yield return new WaitForSeconds(4.5f);
		// This fragment appears at (0, 16) with obstacle collision off. It is not added to any
		// list, so inBounds never wraps it, and the loop below reassigns iniTemp.
		iniTemp = instanciarInimigo(asteroidFragmento, new Vector3(0, 16), true);
		iniTemp.colisaoComObstaculos = false;
		// Wave 5 runs ten rounds of three fragments plus one big asteroid.
		for(int i = 0; i < 10; i ++)
		{
			//fragmentos
			for(int v2 = 0; v2 < 3; v2 ++)
			{
				iniTemp = instanciarInimigo(asteroidFragmento, new Vector3(-27, Random.Range(-13f, 13)), true);
                iniTemp.extenderLimitesDeArena = true;
                iniTemp.GetComponent<Rigidbody2D>().velocity = new Vector3(Random.Range(-14f, 14f), Random.Range(-18f, 18f));
				iniTemp.GetComponent<Rigidbody2D>().AddTorque(Random.Range(-50f, 50f));
				iniTemp.GetComponent<Collider2D>().isTrigger = false;
                iniTemp.extenderLimitesDeArena = true;
                iniTemp.GetComponent<InimigoAsteroidFragmento>().lifeSpan = 1000;
				// v2 % 1 is 0 for every v2, so all three fragments get forcarTipo 3.
				if(v2 % 1 == 0)
				{
					iniTemp.GetComponent<InimigoAsteroidFragmento>().forcarTipo = 3;
				}else{
					iniTemp.GetComponent<InimigoAsteroidFragmento>().forcarTipo = 0;
				}
				listaFragmentos.Add(iniTemp.GetComponent<InimigoAsteroidFragmento>());
				yield return new WaitForSeconds(0.3f);
			}
			//asteroide grande
			iniTemp= instanciarInimigo(asteroid, new Vector3(-27, Random.Range(-13f, 13)), true);
            iniTemp.extenderLimitesDeArena = true;
            iniTemp.GetComponent<Rigidbody2D>().velocity = new Vector3(Random.Range(-14f, 14f), Random.Range(-14f, 14f));
			iniTemp.GetComponent<InimigoAsteroid>().fragmentosComFisica = true;
			iniTemp.GetComponent<InimigoAsteroid>().enviarFragmentos = receberFragmentos;
			iniTemp.GetComponent<InimigoAsteroid>().forcarFragmentoTipo = 0;
			listaAsteroids.Add(iniTemp.GetComponent<InimigoAsteroid>());
			yield return new WaitForSeconds(2);
		}

        yield return new WaitWhile(() => onHold);
        ondaNum++;
        GM.instance.ganharDinheiro(8000, true);
        VFX.instance.mostrarTitulo(6, Lingua.instance.lingua.comumLingua.onda + " " + (ondaNum + 1), Lingua.instance.lingua.challengesLingua.challenge2ondaNomes[ondaNum]);
        yield return new WaitForSeconds(4.5f);
		// Wave 6 first places two scale-20 slow fields at x = ±34, each drifting toward the centre
		// at 1 unit/s. Afterwards fieldTemp refers only to the one that starts at x = 34.
		ObstaculoSlowField	fieldTemp = Instantiate(slowField, new Vector2(-34, 0), Quaternion.identity);
		fieldTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(1, 0);
		fieldTemp.transform.localScale = new Vector2(20f, 20);
		fieldTemp = Instantiate(slowField, new Vector2(34, 0), Quaternion.identity);
		fieldTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(-1, 0);
		fieldTemp.transform.localScale = new Vector2(20f, 20);
		// Next, 20 big asteroids with dispararFragmentos set are spawned, one every 2 s.
		for(int i = 0; i < 20; i ++)
		{
			//fragmento teleguiado
			iniTemp= instanciarInimigo(asteroid, new Vector3(-27, Random.Range(-13f, 13)), true);
            iniTemp.extenderLimitesDeArena = true;
            iniTemp.GetComponent<Rigidbody2D>().velocity = new Vector3(Random.Range(-14f, 14f), Random.Range(-14f, 14f));
			iniTemp.GetComponent<InimigoAsteroid>().fragmentosComFisica = true;
			iniTemp.GetComponent<InimigoAsteroid>().enviarFragmentos = receberFragmentos;
			iniTemp.GetComponent<InimigoAsteroid>().forcarFragmentoTipo = 0;
			iniTemp.GetComponent<InimigoAsteroid>().dispararFragmentos = true;
			listaAsteroids.Add(iniTemp.GetComponent<InimigoAsteroid>());
			yield return new WaitForSeconds(2);
		}

        yield return new WaitWhile(() => onHold);
        ondaNum++;
        GM.instance.ganharDinheiro(9000, true);
        VFX.instance.mostrarTitulo(6, Lingua.instance.lingua.comumLingua.onda + " " + (ondaNum + 1), Lingua.instance.lingua.challengesLingua.challenge2ondaNomes[ondaNum]);
        yield return new WaitForSeconds(4.5f);
		// Only the field still held in fieldTemp (the one from x = 34) is removed here. The null
		// check skips it if Unity has already destroyed it.
		if(fieldTemp != null)
		{
			fieldTemp.Morrer(true);
		}
		// Wave 7 spawns 80 fragments 0.25 s apart. The % 5 test is checked first, so 35 and 70 get
		// type 3. That gives 16 type-3, 9 type-1 (7, 14, 21, 28, 42, 49, 56, 63, 77) and 55 type-0
		// fragments.
		for(int i = 0; i < 80; i ++)
		{
			iniTemp = instanciarInimigo(asteroidFragmento, new Vector3(-27, Random.Range(-13f, 13)), true);
            iniTemp.extenderLimitesDeArena = true;
            iniTemp.GetComponent<Rigidbody2D>().velocity = new Vector3(Random.Range(-14f, 14f), Random.Range(-18f, 18f));
			iniTemp.GetComponent<Rigidbody2D>().AddTorque(Random.Range(-50f, 50f));
			iniTemp.GetComponent<Collider2D>().isTrigger = false;
            iniTemp.extenderLimitesDeArena = true;
            iniTemp.GetComponent<InimigoAsteroidFragmento>().lifeSpan = 1000;
			if(i % 5 == 0)
			{
				iniTemp.GetComponent<InimigoAsteroidFragmento>().forcarTipo = 3;
			}else
			if(i % 7 == 0)
			{
				iniTemp.GetComponent<InimigoAsteroidFragmento>().forcarTipo = 1;
			}else{
				iniTemp.GetComponent<InimigoAsteroidFragmento>().forcarTipo = 0;
			}
			listaFragmentos.Add(iniTemp.GetComponent<InimigoAsteroidFragmento>());
			yield return new WaitForSeconds(0.25f);
		}

        yield return new WaitWhile(() => onHold);
        ondaNum++;
        GM.instance.ganharDinheiro(10000, true);
        VFX.instance.mostrarTitulo(6, Lingua.instance.lingua.comumLingua.onda + " " + (ondaNum + 1), Lingua.instance.lingua.challengesLingua.challenge2ondaNomes[ondaNum]);
        yield return new WaitForSeconds(4.5f);
		// Wave 8 spawns 20 firing asteroids. Each gets a half-scale hive, created at this object's
		// position and linked to it through criarVinculo.
		for(int i = 0; i < 20; i ++)
		{
			//asteroide teleguiado
			iniTemp= instanciarInimigo(asteroid, new Vector3(-27, Random.Range(-13f, 13)), true);
            iniTemp.extenderLimitesDeArena = true;
            iniTemp.GetComponent<Rigidbody2D>().velocity = new Vector3(Random.Range(-14f, 14f), Random.Range(-14f, 14f));
			iniTemp.GetComponent<InimigoAsteroid>().fragmentosComFisica = true;
			iniTemp.GetComponent<InimigoAsteroid>().enviarFragmentos = receberFragmentos;
			iniTemp.GetComponent<InimigoAsteroid>().forcarFragmentoTipo = 0;
			iniTemp.GetComponent<InimigoAsteroid>().dispararFragmentos = true;
			listaAsteroids.Add(iniTemp.GetComponent<InimigoAsteroid>());
			ObstaculoTerranHive	hiveTemp = Instantiate(hive, transform.position, Quaternion.identity);
			hiveTemp.criarVinculo(iniTemp);
			hiveTemp.extenderLimitesDeArena = true;
			hiveTemp.transform.localScale = new Vector2(0.5f, 0.5f);
			yield return new WaitForSeconds(2);
		}

        // Clearing the last wave brings ondaNum to 8 and ends the level with medal 2.
        yield return new WaitWhile(() => onHold);
        ondaNum++;
        GM.instance.challengeData.novoVlrMedalha = 2;
        GM.instance.endLevel(false, true);

	}
	/// <summary>
	/// Callback given to each spawned asteroid. Every fragment it passes in goes to HoldInimigos
	/// with true and is added to listaFragmentos so inBounds wraps it.
	/// </summary>
	public void receberFragmentos(InimigoAsteroidFragmento[] fragmentos)
	{
		for(int i = 0; i < fragmentos.Length; i ++)
		{
			HoldInimigos(fragmentos[i], true);
			listaFragmentos.Add(fragmentos[i]);
		}
	}

	/// <summary>
	/// Runs once per physics step until StopAllCoroutines in morteNave. A wrapped object lands 0.5
	/// inside the opposite limit so it does not trigger again. For example, the ship at x = 24.6
	/// goes to x = -24, which is not below -24.5.
	/// </summary>
	IEnumerator inBounds()
	{
		while(true)
		{
			yield return new WaitForFixedUpdate();
			if(GM.instance.Nave.transform.position.x > 24.5f)
			{
				GM.instance.Nave.transform.position = new Vector2(-24, GM.instance.Nave.transform.position.y);
			}
			if(GM.instance.Nave.transform.position.x < -24.5f)
			{
				GM.instance.Nave.transform.position = new Vector2(24, GM.instance.Nave.transform.position.y);
			}
			if(GM.instance.Nave.transform.position.y > 14.5f)
			{
				GM.instance.Nave.transform.position = new Vector2(GM.instance.Nave.transform.position.x, -14);
			}
			if(GM.instance.Nave.transform.position.y < -14.5f)
			{
				GM.instance.Nave.transform.position = new Vector2(GM.instance.Nave.transform.position.x, 14);
			}
			for(int i = 0; i < listaAsteroids.Count; i ++)
			{
				// A destroyed entry is removed and the loop breaks. The rest of the list is
				// skipped for this step, and at most one dead entry per list is removed per step.
				if(listaAsteroids[i] == null)
				{
					listaAsteroids.Remove(listaAsteroids[i]);
					break;
				}
				// Asteroids cross at ±26.5 and reappear at ∓26, so one spawned at x = -27 moves to
				// x = 26.
				if(listaAsteroids[i].transform.position.x > 26.5f)
				{
					listaAsteroids[i].transform.position = new Vector2(-26, listaAsteroids[i].transform.position.y);
				}
				if(listaAsteroids[i].transform.position.x < -26.5f)
				{
	                listaAsteroids[i].transform.position = new Vector2(26, listaAsteroids[i].transform.position.y);
				}
				if(listaAsteroids[i].transform.position.y > 16.5f)
				{
	                listaAsteroids[i].transform.position = new Vector2(listaAsteroids[i].transform.position.x, -16);
				}
				if(listaAsteroids[i].transform.position.y < -16.5f)
				{
					listaAsteroids[i].transform.position = new Vector2(listaAsteroids[i].transform.position.x, 16);
				}
			}
			for(int i = 0; i < listaFragmentos.Count; i ++)
			{
				if(listaFragmentos[i] == null)
				{
					listaFragmentos.Remove(listaFragmentos[i]);
					break;
				}
				if(listaFragmentos[i].transform.position.x > 24.5f)
				{
					listaFragmentos[i].transform.position = new Vector2(-24, listaFragmentos[i].transform.position.y);
				}
				if(listaFragmentos[i].transform.position.x < -24.5f)
				{
	                listaFragmentos[i].transform.position = new Vector2(24, listaFragmentos[i].transform.position.y);
				}
				if(listaFragmentos[i].transform.position.y > 14.5f)
				{
	                listaFragmentos[i].transform.position = new Vector2(listaFragmentos[i].transform.position.x, -14);
				}
				if(listaFragmentos[i].transform.position.y < -14.5f)
				{
					listaFragmentos[i].transform.position = new Vector2(listaFragmentos[i].transform.position.x, 14);
			
				}
			}
		}
	}

    /// <summary>
    /// Stopping all coroutines halts both the wave sequence and the wrap loop. Medals: ondaNum ≥ 8
    /// gives 2, ≥ 6 gives 1, ≥ 4 gives 0. Dying during the fifth wave (ondaNum 4) earns medal 0.
    /// </summary>
    public void morteNave()
    {
		StopAllCoroutines();
		if(ondaNum >= 8)
		{
        	GM.instance.challengeData.novoVlrMedalha = 2;
		}else
		if(ondaNum >= 6)
		{
        	GM.instance.challengeData.novoVlrMedalha = 1;
		}else
		if(ondaNum >= 4)
		{
        	GM.instance.challengeData.novoVlrMedalha = 0;
		}else{
			// Below four cleared waves the restart flag is restored and the normal death runs.
			// endLevel(true, true) is still called afterwards in every branch.
			GM.instance.naoReiniciarGameAoMorrer = false;
			GM.instance.naveMorreu();
		}
        GM.instance.endLevel(true, true);
    }
}
