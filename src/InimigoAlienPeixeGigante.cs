/*
 * Giant fish that throws a steady stream of small fish while it moves. With comportamentoSurgir 0
 * it leaps back and forth forever from a fixed height, and with 1 it travels vertically toward y =
 * 0. Other values leave it still apart from its wings. Update keeps its up axis along its
 * velocity, and dispararPeixes reads that rotation and direcao to aim each throw. On difficulty 2
 * it also fires arcing acid volleys.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class InimigoAlienPeixeGigante : Inimigo
{
	public float velocidade = 4f;

	private bool movimentando;

	public bool direcao;

	public int comportamentoSurgir;

	public GameObject nebulaSplash;

	public GameObject bloodSpill;

	public GameObject peixe;

	public GameObject superEmitter;

	public Transform asaL;

	public Transform asaR;

	public AudioClip somAparecer;

	public AudioClip somMorrer;

	public TiroInimigoMissilAcido tiroAcido;

	private float alturaInicial;

	private GameObject sprite;

	private void Start()
	{
		initInimigo();
		// Saved so that each mode-0 leap restarts from the same height.
		alturaInicial = base.transform.position.y;
		sprite = base.transform.Find("sprite").gameObject;
		danoFlashAlvoAlternativo = sprite;
		StartCoroutine(surgir());
		asaL.DOLocalRotate(new Vector3(0f, 0f, -10f), 2f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
		asaR.DOLocalRotate(new Vector3(0f, 0f, 10f), 2f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
		if (GM.instance.dificuldade == 2)
		{
			StartCoroutine(dispararAcido());
		}
	}

	private void Update()
	{
		base.transform.up = GetComponent<Rigidbody2D>().velocity.normalized;
	}

	private IEnumerator dispararAcido()
	{
		while (true)
		{
			yield return new WaitForSeconds(1.5f);
			// Each volley fires three shots at 20°, 0° and -20° with speed 6, every 1.5 s. Dynamic
			// bodies with gravity 0.25 and no guidance make them arc and fall.
			for (int j = 0; j < 3; j++)
			{
				TiroInimigoMissilAcido tiro = HyperEmitter.instance.disparar(tiroAcido.gameObject, 20 + j * -20, 6f, base.transform.position).GetComponent<TiroInimigoMissilAcido>();
				tiro.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
				tiro.GetComponent<Rigidbody2D>().gravityScale = 0.25f;
				tiro.guiado = false;
			}
		}
	}

	private IEnumerator surgir()
	{
		// Waits until the end of the first frame before reading comportamentoSurgir.
		yield return new WaitForEndOfFrame();
		switch (comportamentoSurgir)
		{
		// Mode 0 never leaves its loop, so the code after the switch runs only in mode 1.
		case 0:
			StartCoroutine(dispararPeixes(2f));
			while (true)
			{
				direcao = !direcao;
				// Two large splashes, the second 4 units higher, go 6 units to the side the fish
				// is about to move toward.
				GameObject splash = Object.Instantiate(nebulaSplash, base.transform.position - new Vector3((direcao ? 6 : (-6)), 0f, 0f), Quaternion.identity);
				splash.transform.rotation = Quaternion.Euler(0f, 0f, (!direcao) ? (-25) : 140);
				splash.transform.localScale = new Vector3(3f, 3f, 3f);
				splash = Object.Instantiate(nebulaSplash, base.transform.position - new Vector3((direcao ? 6 : (-6)), -4f, 0f), Quaternion.identity);
				splash.transform.rotation = Quaternion.Euler(0f, 0f, (!direcao) ? (-25) : 140);
				splash.transform.localScale = new Vector3(3f, 3f, 3f);
				base.transform.position = new Vector2(base.transform.position.x, alturaInicial);
				GetComponent<Rigidbody2D>().isKinematic = false;
				// Each leap lasts 0.1 + 2 + 5.5 = 7.6 s in flight, then the fish freezes for 1.5
				// s, so one cycle takes 9.1 s.
				GetComponent<Rigidbody2D>().velocity = new Vector2((!direcao) ? 7.5f : (-7.5f), 4f);
				yield return new WaitForSeconds(0.1f);
				SFX.instance.tocarSFXAltaPrioridade(somAparecer, Random.Range(0.7f, 1.3f), 2f);
				yield return new WaitForSeconds(2f);
				yield return new WaitForSeconds(5.5f);
				GetComponent<Rigidbody2D>().isKinematic = true;
				GetComponent<Rigidbody2D>().velocity = Vector2.zero;
				yield return new WaitForSeconds(1.5f);
			}
		case 1:
			break;
		default:
			yield break;
		}
		// direcao flips once for y > 0 and once for x > 0. For example, (5, -3) gives true and (5,
		// 3) gives false.
		direcao = false;
		direcao = ((base.transform.position.y > 0f) ? (!direcao) : direcao);
		direcao = ((base.transform.position.x > 0f) ? (!direcao) : direcao);
		StartCoroutine(dispararPeixes(12f));
		SFX.instance.tocarSFXAltaPrioridade(somAparecer, Random.Range(0.7f, 1.3f), 2f);
		GameObject splashVertical = Object.Instantiate(nebulaSplash, base.transform.position - new Vector3(0f, -3f, 0f), Quaternion.identity);
		splashVertical.transform.rotation = Quaternion.Euler(0f, 0f, (base.transform.position.y > 0f) ? (-120) : 59);
		splashVertical.transform.localScale = new Vector3(3f, 3f, 3f);
		// The fish moves at speed 6 toward y = 0 from whichever half it starts in, with gravity
		// off.
		GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 6 * ((base.transform.position.y > 0f) ? (-1) : 1));
		GetComponent<Rigidbody2D>().gravityScale = 0f;
		yield return new WaitForSeconds(3f);
	}

	private IEnumerator dispararPeixes(float forca)
	{
		while (true)
		{
			// Each small fish spawns 0 to 4 units along the facing direction. It is thrown at 90°
			// plus the fish's z rotation, with 180° added when direcao is false. Throws come every
			// 0.1 to 0.4 s, and the small fish drop no money.
			Vector2 localSpawn = base.transform.position + base.transform.up * Random.Range(0f, 4f);
			GameObject peixeInimigo = HyperEmitter.instance.disparar(peixe, 90f + base.transform.rotation.eulerAngles.z + (direcao ? 0 : 180), forca, localSpawn);
			peixeInimigo.GetComponent<InimigoAlienPeixe>().surgirScale(1f);
			peixeInimigo.GetComponent<InimigoAlienPeixe>().dropDinheiroQtd = 0;
			Object.Instantiate(bloodSpill, localSpawn, peixeInimigo.transform.rotation);
			yield return new WaitForSeconds(Random.Range(0.1f, 0.4f));
		}
	}

	private void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.layer == 11 && col.transform.GetComponent<ObstaculoBlob>() != null)
		{
			col.GetComponent<ObstaculoBlob>().Morrer(true);
		}
	}

	public override void preMorte()
	{
		SFX.instance.tocarSFXAltaPrioridade(somMorrer, 1f, 1f);
	}
}
