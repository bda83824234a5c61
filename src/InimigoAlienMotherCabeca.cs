/*
 * Boss head that sinks a little on every physics step and is pushed back up by each hit it takes.
 * A loop snaps its two fangs every few seconds. Its death triggers the mother's death through
 * mortePorOsmose.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class InimigoAlienMotherCabeca : Inimigo
{
	public InimigoAlienMother mother;

	public _2dxFX_BurnFX VFXspawn;

	public GameObject presaL;

	public GameObject presaR;

	private void Start()
	{
		initInimigo();
		StartCoroutine(animPresas());
	}

	private IEnumerator animPresas()
	{
		while (true)
		{
			// Six 0.3 s yoyo loops last 1.8 s, and the 3 s wait leaves the fangs still for about
			// 1.2 s.
			presaL.transform.DOLocalRotate(new Vector3(0f, 0f, 30f), 0.3f).SetEase(Ease.InSine).SetLoops(6, LoopType.Yoyo);
			presaR.transform.DOLocalRotate(new Vector3(0f, 0f, -30f), 0.3f).SetEase(Ease.InSine).SetLoops(6, LoopType.Yoyo);
			yield return new WaitForSeconds(3f);
		}
	}

	private void FixedUpdate()
	{
		// The head sinks 0.01 per step while at or above -1.72, so it settles just under that
		// height.
		if (base.transform.localPosition.y >= -1.72f)
		{
			base.transform.localPosition = new Vector2(base.transform.localPosition.x, base.transform.localPosition.y - 0.01f);
		}
	}

	public override void aposReceberDano()
	{
		// Each hit lifts it 0.2 only while y ≤ 0, so hits can push it up to about 0.2 at most.
		if (base.transform.localPosition.y <= 0f)
		{
			base.transform.localPosition = new Vector2(base.transform.localPosition.x, base.transform.localPosition.y + 0.2f);
		}
	}

	public override void triggerVidaAcabou()
	{
		if (!morto)
		{
			morto = true;
			base.gameObject.layer = GM.instance.layerDesativados;
			mother.mortePorOsmose();
			StartCoroutine(animMorte());
		}
	}

	/// <summary>
	/// The fangs fade for 1 s first, then the body burns out and is destroyed.
	/// </summary>
	private IEnumerator animMorte()
	{
		presaL.GetComponent<SpriteRenderer>().DOFade(0f, 1f);
		presaR.GetComponent<SpriteRenderer>().DOFade(0f, 1f);
		yield return new WaitForSeconds(1f);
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
}
