/*
 * Boss arm that burns into view, keeps exactly one egg alive under itself and tells the mother
 * which side fell when it dies. Start hides the collider and runs surgir, which drives
 * VFXspawn.Destroyed from 1 down to about 0 over roughly 5 s, then enables hits, pulses the spots
 * and starts comportamento. Each egg reports back through eggMorreu, so a new egg replaces it
 * until the arm is dead. Death stops the fade-in, kills the current egg, notifies the mother and
 * burns the arm back out before destroying it.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class InimigoAlienMotherBraco : Inimigo
{
	public InimigoAlienMotherEgg eggPrefab;

	private InimigoAlienMotherEgg eggAtual;

	public InimigoAlienMother mother;

	public SpriteRenderer manchas;

	public ParticleSystem brasa;

	public ParticleSystem aparecendo;

	public bool ladoEsquerdo;

	public AudioClip grito;

	public _2dxFX_BurnFX VFXspawn;

	private IEnumerator R_surgir;

	private void Start()
	{
		initInimigo();
		// Kept off until surgir finishes, so the arm cannot be hit while it is still appearing.
		GetComponent<Collider2D>().enabled = false;
		R_surgir = surgir();
		StartCoroutine(R_surgir);
		// The left arm starts at -10° and swings to +10°, the right arm mirrors it, and both yoyo
		// forever; the right arm begins its swing 2 s later.
		base.transform.localRotation = Quaternion.Euler(new Vector3(base.transform.localRotation.eulerAngles.x, base.transform.localRotation.eulerAngles.y, ladoEsquerdo ? (-10) : 10));
		base.transform.DOLocalRotate(new Vector3(base.transform.localRotation.eulerAngles.x, base.transform.localRotation.eulerAngles.y, ladoEsquerdo ? 10 : (-10)), 2f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo)
			.SetDelay(ladoEsquerdo ? 0 : 2);
	}

	private IEnumerator surgir()
	{
		VFXspawn.Destroyed = 1f;
		aparecendo.Play();
		// 100 steps of 0.01 every 0.05 s take Destroyed from 1 to about 0 in about 5 s.
		for (int vlr = 0; vlr < 100; vlr++)
		{
			VFXspawn.Destroyed -= 0.01f;
			yield return new WaitForSeconds(0.05f);
		}
		aparecendo.Stop();
		GetComponent<Collider2D>().enabled = true;
		manchas.gameObject.SetActive(true);
		manchas.DOFade(1f, 2f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
		StartCoroutine(comportamento());
	}

	public override void triggerVidaAcabou()
	{
		if (!morto)
		{
			morto = true;
			base.gameObject.layer = 28;
			// Stopping the fade-in keeps a dying arm from re-enabling its collider or spawning an
			// egg later.
			StopCoroutine(R_surgir);
			if (eggAtual != null)
			{
				// morto is already true here, so the egg's preMorte sees a dead arm and does not
				// ask for a replacement.
				eggAtual.Morrer(true);
			}
			if (!mother.morto)
			{
				if (ladoEsquerdo)
				{
					mother.bracoEsquerdoMorreu();
				}
				else
				{
					mother.bracoDireitoMorreu();
				}
			}
			base.gameObject.layer = GM.instance.layerDesativados;
			StartCoroutine(animMorte());
			SFX.instance.tocarSFXAltaPrioridade(grito, 0.4f, 1f);
		}
	}

	private IEnumerator animMorte()
	{
		brasa.Play();
		manchas.DOKill();
		manchas.DOFade(0f, 1f);
		// The burn-out clamps at 1 and breaks early, so the destroy comes no later than about 5 s.
		for (int vlr = 0; vlr < 100; vlr++)
		{
			VFXspawn.Destroyed += 0.01f;
			yield return new WaitForSeconds(0.05f);
			if (VFXspawn.Destroyed >= 1f)
			{
				VFXspawn.Destroyed = 1f;
				break;
			}
		}
		Object.Destroy(base.gameObject);
	}

	private IEnumerator comportamento()
	{
		yield return new WaitForEndOfFrame();
		eggCriarNovo();
	}

	public void eggMorreu()
	{
		eggCriarNovo();
	}

	private void eggCriarNovo()
	{
		// The egg is parented to the arm and gets its back-reference and side before it runs.
		eggAtual = Object.Instantiate(eggPrefab, base.transform);
		eggAtual.braco = this;
		eggAtual.gameObject.SetActive(true);
		eggAtual.ladoEsquerdo = ladoEsquerdo;
	}
}
