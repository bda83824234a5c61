/*
 * Fish enemy that leaps into play in one of three ways chosen by comportamentoSurgir and then
 * keeps its up axis along its velocity while movimentando. Modes 1 to 3 each spawn a tilted splash
 * and, if moving, an impulse toward the centre line x = 0. Mode 3 also spins before aiming at the
 * player ship. Any other value spawns no splash and applies no push. Touching a blob obstacle
 * destroys that blob.
 */
using DG.Tweening;
using UnityEngine;

public class InimigoAlienPeixe : Inimigo
{
	public bool movimentando = true;

	public int comportamentoSurgir;

	public float velocidade = 4f;

	public GameObject nebulaSplash;

	public AudioClip morteSom;

	private GameObject sprite;

	private void Start()
	{
		initInimigo();
		// The child named "sprite" takes the damage flash in place of the root object.
		sprite = base.transform.Find("sprite").gameObject;
		danoFlashAlvoAlternativo = sprite;
		surgir();
	}

	private void FixedUpdate()
	{
		if (movimentando)
		{
			base.transform.up = GetComponent<Rigidbody2D>().velocity.normalized;
		}
	}

	private void surgir()
	{
		switch (comportamentoSurgir)
		{
		case 1:
		{
			GameObject splash = Object.Instantiate(nebulaSplash, base.transform.position, Quaternion.identity);
			// Fish left of x = 0 get a -25° splash and the others get 140°. A fish at x = -3 is
			// pushed by (15, 5), toward the centre.
			splash.transform.rotation = Quaternion.Euler(0f, 0f, (base.transform.position.x < 0f) ? (-25) : 140);
			if (movimentando)
			{
				GetComponent<Rigidbody2D>().AddForce(new Vector2((base.transform.position.x < 0f) ? 15 : (-15), 5f), ForceMode2D.Impulse);
			}
			break;
		}
		case 2:
		{
			GameObject splash = Object.Instantiate(nebulaSplash, base.transform.position, Quaternion.identity);
			splash.transform.rotation = Quaternion.Euler(0f, 0f, (base.transform.position.x < 0f) ? (-25) : 140);
			if (movimentando)
			{
				// The horizontal push has a random size from 2 to 10, always pointing toward x =
				// 0.
				GetComponent<Rigidbody2D>().AddForce(new Vector2((base.transform.position.x < 0f) ? Random.Range(2f, 10f) : Random.Range(-2f, -10f), 5f), ForceMode2D.Impulse);
			}
			break;
		}
		case 3:
		{
			GameObject splash = Object.Instantiate(nebulaSplash, base.transform.position, Quaternion.identity);
			splash.transform.rotation = Quaternion.Euler(0f, 0f, (base.transform.position.x < 0f) ? (-25) : 140);
			if (movimentando)
			{
				GetComponent<Rigidbody2D>().AddForce(new Vector2((base.transform.position.x < 0f) ? Random.Range(2f, 10f) : Random.Range(-2f, -10f), 5f), ForceMode2D.Impulse);
			}
			// Three full turns in 2 s, then the fish flies straight at the ship at speed 10,
			// facing that way.
			base.transform.DORotate(new Vector3(0f, 0f, 1080f), 2f, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(delegate
			{
				GetComponent<Rigidbody2D>().velocity = (GM.instance.Nave.transform.position - base.transform.position).normalized * 10f;
				base.transform.up = GetComponent<Rigidbody2D>().velocity;
			});
			break;
		}
		}
	}

	private void OnTriggerEnter2D(Collider2D col)
	{
		// Only objects on layer 11 that carry an ObstaculoBlob are destroyed.
		if (col.gameObject.layer == 11 && col.transform.GetComponent<ObstaculoBlob>() != null)
		{
			col.GetComponent<ObstaculoBlob>().Morrer(true);
		}
	}

	public override void preMorte()
	{
		SFX.instance.tocarSFX(morteSom, Random.Range(0.75f, 1.25f), 0.5f, 5);
	}

	/// <summary>
	/// Scales in over tempo seconds. The giant fish calls this on each fish it throws.
	/// </summary>
	public void surgirScale(float tempo)
	{
		base.transform.surgirComScale(tempo);
	}
}
