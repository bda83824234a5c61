/*
 * Egg that slides down from its arm, hatches small aliens after 3 s and then kills itself. Its
 * preMorte asks the arm for a new egg while the arm is still alive.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class InimigoAlienMotherEgg : Inimigo
{
	public InimigoAlienMotherBraco braco;

	public InimigoAlienPequeno alien;

	public ParticleSystem VFXMorte;

	public Transform MARCADOR;

	public bool ladoEsquerdo;

	private void Start()
	{
		initInimigo();
		StartCoroutine(comportamento());
	}

	private IEnumerator comportamento()
	{
		base.transform.localPosition = new Vector2(base.transform.localPosition.x, -1.59f);
		base.transform.DOLocalMoveY(-2.9f, Random.Range(4f, 5f));
		yield return new WaitForSeconds(3f);
		// Difficulty 2 hatches 5 aliens and any other difficulty hatches 2. None of them drop
		// money.
		for (int i = 0; i < ((GM.instance.dificuldade == 2) ? 5 : 2); i++)
		{
			InimigoAlienPequeno inimigoTemp = Object.Instantiate(alien, base.transform.position, Quaternion.identity);
			inimigoTemp.comportamentoSurgir = 5;
			inimigoTemp.dropDinheiroQtd = 0;
		}
		Morrer(true);
	}

	public override void preMorte()
	{
		Object.Instantiate(VFXMorte, base.transform.position, Quaternion.identity);
		// This check stops a dead arm from spawning a fresh egg when it kills its current egg.
		if (!braco.morto)
		{
			braco.eggMorreu();
		}
	}
}
