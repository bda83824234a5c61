/*
 * A multi-part boss: a shield that turns to face the player ship, a right-arm cannon, and two
 * swaying arcs, each a separate InimigoGenerico. Start launches independent coroutines for
 * drifting movement, upward fire, minion spawning and cannon volleys, plus four watchers that each
 * wait for one part to become null and then call receberDano(400f). Shield steering runs apart
 * from these, in FixedUpdate. When triggerVidaAcabou runs, any surviving parts die, the minion and
 * upward-fire loops stop, and animMorte scatters eight powerups around the arena.
 */
using DG.Tweening;
using UnityEngine;

public class BossViperSpawner : Boss {
	public BossViperJuggernaut juggernaut;
	public bool spawnJuggernaut = true;

	public InimigoGenerico escudo;
	/// <summary>
	/// Gates the shield steering in FixedUpdate.
	/// </summary>
	private bool movendoEscudo = true;

	public InimigoGenerico bracoR;
	public Transform bracoRponto;
	public InimigoGenerico arcL;
	public ParticleSystem particlesArcL;

	public InimigoGenerico arcR;
	public ParticleSystem particlesArcR;

	public InimigoViperSpawnerMinion minion;
	public ParticleSystem shockwave;
	public InimigoBulletGigante balaGigante;

	public Transform centroArc;

	public AudioClip SFXDispararCanhao;

	// References
	private System.Collections.IEnumerator R_atirarCanhao;
	/// <summary>
	/// Kept so specific running instances can later be passed to StopCoroutine.
	/// </summary>
	private System.Collections.IEnumerator R_spawnMinions;
	private System.Collections.IEnumerator R_dispararAcima;

	public ViperPowerup viperPowerUp;

	// Variaveis Escudo RotacionarInimigo
	private Vector3 relative;
	private float angle;

	#region padrao
	private void Start () {
		initBoss();

		//Arcs Movement
		arcL.transform.rotation = Quaternion.Euler(0, 0, 20);
		// Each arc starts at one side and tweens to the other over 5 seconds, ping-ponging
		// forever; arcR is the mirror of arcL.
		arcL.transform.DOLocalRotate(new Vector3(0, 0, -20), 5f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
		arcR.transform.rotation = Quaternion.Euler(0, 0, -20);
		arcR.transform.DOLocalRotate(new Vector3(0, 0, 20), 5f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);

		// Coroutines
		R_dispararAcima = dispararAcima();
		StartCoroutine(R_dispararAcima);

		R_spawnMinions = spawnMinions();
		StartCoroutine(R_spawnMinions);

		R_atirarCanhao = atirarCanhao();
		StartCoroutine(R_atirarCanhao);

		StartCoroutine(movimentar());
		StartCoroutine(canhaoCheckAtivo());
		StartCoroutine(canhaoCheckArcL());
		StartCoroutine(canhaoCheckArcR());
		StartCoroutine(escudoCheckAtivo());
	}

	// Escudo
	void FixedUpdate () {
		// Steer the object towards the target object:
		if (movendoEscudo) {
			moverEscudo();
		}
	}
	#endregion

	#region movimentacao
	private System.Collections.IEnumerator movimentar () {
		while (true) {
			float tempo = 8f;
			// Picks a point with x in [-20, 20] and y in [3, 6]. The wait equals the tween
			// duration, so each move starts as the previous one ends.
			transform.DOMove(new Vector2(Random.Range(-20f, 20f), Random.Range(3f, 6f)), tempo);

			yield return new WaitForSeconds(tempo);
		}
	}

	void moverEscudo () {
		if (escudo == null) {
			return;
		}

		// calculate angle to target
		relative = escudo.transform.InverseTransformPoint(GM.instance.Nave.transform.position);
		// Atan2(x, y) measures the ship's angle from the shield's local up axis, positive to the
		// right. Rotating by -angle * steer closes that fraction of the gap every physics step,
		// e.g. 30° with steer 0.1 turns 3°.
		angle = Mathf.Atan2(relative.x, relative.y) * Mathf.Rad2Deg;
		// steer towards it at a fixed speed
		escudo.transform.Rotate(0, 0, -angle * escudo.steer);
		// Bloquear rotação
		if (escudo.transform.rotation.eulerAngles.z > 290f) {
			if (escudo.transform.rotation.eulerAngles.z - angle > 410f)
				escudo.transform.rotation = Quaternion.Euler(0, 0, 50f);
			else
				escudo.transform.rotation = Quaternion.Euler(0, 0, 290f);
		}
		if (escudo.transform.rotation.eulerAngles.z < 50f) {
			if (escudo.transform.rotation.eulerAngles.z - angle < -70f)
				escudo.transform.rotation = Quaternion.Euler(0, 0, 290f);
			else
				escudo.transform.rotation = Quaternion.Euler(0, 0, 50f);
		}
	}
	#endregion

	private System.Collections.IEnumerator dispararAcima () {
		while (true) {

			// Waits until the ship is higher than the boss. It then fires a five-shot spread from
			// centroArc at the ship, with the last argument at -4, -2, 0, 2 and 4, and repeats
			// every 0.1 s while the ship stays above.
			yield return new WaitUntil(() => GM.instance.Nave.transform.position.y > transform.position.y);
			TiroInimigoGenerico gTemp;
			gTemp = HyperEmitter.instance.dispararTiroInimigoEm(2, GM.instance.Nave.transform.position, 16f, centroArc.position, null, -2f);
			gTemp.executarComportamento(2, 0, 0, 0);
			gTemp = HyperEmitter.instance.dispararTiroInimigoEm(2, GM.instance.Nave.transform.position, 16f, centroArc.position, null, 0f);
			gTemp.executarComportamento(2, 0, 0, 0);
			gTemp = HyperEmitter.instance.dispararTiroInimigoEm(2, GM.instance.Nave.transform.position, 16f, centroArc.position, null, 2f);
			gTemp.executarComportamento(2, 0, 0, 0);
			gTemp = HyperEmitter.instance.dispararTiroInimigoEm(2, GM.instance.Nave.transform.position, 16f, centroArc.position, null, -4f);
			gTemp.executarComportamento(2, 0, 0, 0);
			gTemp = HyperEmitter.instance.dispararTiroInimigoEm(2, GM.instance.Nave.transform.position, 16f, centroArc.position, null, 4f);
			gTemp.executarComportamento(2, 0, 0, 0);
			yield return new WaitForSeconds(0.1f);
		}
	}

	private System.Collections.IEnumerator spawnMinions () {
		float cooldown = 2.5f;
		while (true) {
			// Losing one arc slows spawns to every 6 seconds, and losing both ends the loop.
			if (arcL == null || arcR == null) {
				cooldown = 6f;
			}
			if (arcL == null && arcR == null) {
				break;
			}
			yield return new WaitForSeconds(cooldown);
			// Difficulty 2 spawns two minions, 0.5 s apart, and any other difficulty spawns one.
			for (int i = 0; i < (GM.instance.dificuldade == 2 ? 2 : 1); i++) {
				Instantiate(minion, transform.position, Quaternion.identity);
				yield return new WaitForSeconds(0.5f);
			}
		}
	}

	private System.Collections.IEnumerator escudoCheckAtivo () {
		// Each watcher fires once, after Unity reports the part destroyed.
		yield return new WaitUntil(() => escudo == null);
		receberDano(400f);
	}

	private System.Collections.IEnumerator canhaoCheckAtivo () {
		yield return new WaitUntil(() => bracoR == null);
		// Stops the volley loop, which would otherwise keep touching the destroyed bracoR.
		StopCoroutine(R_atirarCanhao);
		receberDano(400f);
	}

	private System.Collections.IEnumerator canhaoCheckArcL () {
		yield return new WaitUntil(() => arcL == null);
		particlesArcL.Stop();
		receberDano(400f);
	}

	private System.Collections.IEnumerator canhaoCheckArcR () {
		yield return new WaitUntil(() => arcR == null);
		particlesArcR.Stop();
		receberDano(400f);
	}

	private System.Collections.IEnumerator atirarCanhao () {
		while (true) {
			yield return new WaitForSeconds(1f);
			// The arm swings to 270° over 2 s, then back to 90° over 3 s. Meanwhile six shots fire
			// 0.5 s apart from bracoRponto's current angle, so the volley sweeps along with the
			// arm over those 3 s.
			bracoR.transform.DOLocalRotate(new Vector3(0, 0, 270f), 2f);
			yield return new WaitForSeconds(2f);
			bracoR.transform.DOLocalRotate(new Vector3(0, 0, 90f), 3f);

			for (int i = 0; i < 6; i++) {
				GameObject gTemp = HyperEmitter.instance.disparar(balaGigante.gameObject, bracoRponto.rotation.eulerAngles.z, 6f, bracoRponto.position);
				gTemp.transform.localScale = new Vector3(2f, 2f, 2f);
				gTemp.GetComponent<InimigoBulletGigante>().dano = 2f;
				gTemp.GetComponent<InimigoBulletGigante>().explodirComDisparos = true;
				// Below difficulty 2, shots also get the gravity burst and each cycle rests 2
				// extra seconds.
				if (GM.instance.dificuldade < 2) {
					gTemp.GetComponent<InimigoBulletGigante>().explodirComDisparosGravidade = true;
				}
				Instantiate(shockwave, bracoRponto.transform.position, Quaternion.identity);
				SFX.instance.tocarSFXAltaPrioridade(SFXDispararCanhao, 0.5f, 0.5f);
				yield return new WaitForSeconds(0.5f);
			}
			if (GM.instance.dificuldade < 2) {
				yield return new WaitForSeconds(2);
			}
		}
	}

	#region morte
	public override void triggerVidaAcabou () {
		// Unity's bool conversion is false for destroyed objects, so only living parts get Morrer.
		if (escudo) {
			escudo.Morrer();
		}
		if (bracoR) {
			bracoR.Morrer();
		}
		if (arcL) {
			arcL.Morrer();
		}
		if (arcR) {
			arcR.Morrer();
		}
		if (R_spawnMinions != null) {
			StopCoroutine(R_spawnMinions);
		}
		if (R_dispararAcima != null) {
			StopCoroutine(R_dispararAcima);
		}
		StartCoroutine(animMorte());
	}

	private System.Collections.IEnumerator animMorte () {
		Instantiate(ExplosaoMorte, transform.position, Quaternion.identity);
		Desativar();

		ViperPowerup[] powerUps = new ViperPowerup[8];
		// Eight targets spaced around the arena edge, 23 units out horizontally and 13 vertically
		// from the origin.
		Vector2[] posicoes = new Vector2[] {
			new Vector2(0, 13f),
			new Vector2(23f, 13f),
			new Vector2(23f, 0),
			new Vector2(23f, -13f),
			new Vector2(0, -13f),
			new Vector2(-23f, -13f),
			new Vector2(-23f, 0),
			new Vector2(-23f, 13f)
		};

		for (int b = 0; b < powerUps.Length; b++) {
			powerUps[b] = Instantiate(viperPowerUp, transform.position, Quaternion.identity);
			powerUps[b].comportamento = 0;
			powerUps[b].alvoPosicao = posicoes[b];
			powerUps[b].usarAlvoPosicao = true;
		}

		// After 3 s, surviving powerups are pulled to the origin, a caution mark appears there 1 s
		// later, and the boss object is destroyed 2 s after that. Without spawnJuggernaut this
		// method destroys nothing.
		if (spawnJuggernaut) {
			yield return new WaitForSeconds(3f);
			for (int c = 0; c < powerUps.Length; c++) {
				if (powerUps[c] != null) {
					powerUps[c].alvoPosicao = new Vector2(0, 0);
				}
			}
			yield return new WaitForSeconds(1f);
			VFX.instance.CautionMark(Vector2.zero, false);
			yield return new WaitForSeconds(2f);
			Destroy(gameObject);
		}
	}



	#endregion
}
