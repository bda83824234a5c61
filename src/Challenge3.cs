/*
 * Runs a 90-second survival challenge against the serpent boss. Start strips the ship down: money
 * is zeroed, drones are removed, two upgrade values are changed, the first child of both equipped
 * weapons is destroyed and three HUD images fade out. spawn starts a one-second counter shown in
 * seg and launches the boss. Once tempo passes 90, spawn clears every enemy and ends with medal 2.
 * If the ship dies first, naveMorrer uses the same counter to pick the medal.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Challenge3: Challenge
{
	public InimigoBossSerpente	bossSerpente;

	public GameObject	canvas;
	public Text		seg;

	IEnumerator	R_contarTempo;

	int		tempo;

    void Start()
	{
		initChallenge();
		GM.instance.dinheiro = 0;
		GM.instance.dinheiroTotal = 0;
		VFX.instance.upgradeMenu.initArcadeClassico();
        GM.instance.Nave.callbackMorrer = naveMorrer;
        GM.instance.naoReiniciarGameAoMorrer = true;
		LevelUp.instance.upgradesValores[3][0][0][0] = 1;
		LevelUp.instance.upgradesValores[2][4][0][0] = 0;
		Energia.instance.drones = 0;
		Energia.instance.atualizarLeveis();
		Destroy(GM.instance.Nave.ArmasEquipadas[0].transform.GetChild(0).gameObject);
		Destroy(GM.instance.Nave.ArmasEquipadas[1].transform.GetChild(0).gameObject);
		Energia.instance.atualizarLeveis();
		VFX.instance.lifeEnergia.transform.Find("ArmaECooldown").Find("mascara").GetChild(0).GetComponent<Image>().DOFade(0, 4).SetDelay(2);
		VFX.instance.lifeEnergia.transform.Find("ArmaECooldown").Find("mascara").GetChild(1).GetComponent<Image>().DOFade(0, 4).SetDelay(2);
		VFX.instance.lifeEnergia.transform.Find("ArmaECooldown").Find("mascara").GetChild(2).GetComponent<Image>().DOFade(0, 4).SetDelay(2);
	}

	public override IEnumerator spawn()
	{
		yield return new WaitForEndOfFrame();
		SFX.instance.tocarMusica(musica, 1, 3, 0, 0);
		R_contarTempo = contarTempo();
		StartCoroutine(R_contarTempo);
		//lança aqui o boss serpente no canto de cima da tela
		Inimigo	bossTemp = instanciarInimigo(bossSerpente, new Vector2(0,16), true);
		bossTemp.GetComponent<Boss>().autoBossLifeBarra = false;
		//espere aqui até os 90 segundos acabarem
		yield return new WaitWhile(() => tempo <= 90);
		StopCoroutine(R_contarTempo);
		// Non-boss enemies are killed first. After two frames, everything left, including the
		// boss, is killed.
		for(int i = 0; i < GM.instance.ListaInimigos.Count; i ++)
		{
			if(GM.instance.ListaInimigos[i].GetComponent<Boss>())
			{
				continue;
			}
			GM.instance.ListaInimigos[i].Morrer(true);
		}
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		for(int i = 0; i < GM.instance.ListaInimigos.Count; i ++)
		{
			GM.instance.ListaInimigos[i].Morrer(true);
		}
        GM.instance.challengeData.novoVlrMedalha = 2;
        GM.instance.endLevel(true, true);

	}

	IEnumerator contarTempo()
	{
		while(true)
		{
			yield return new WaitForSeconds(1);
			tempo ++;
			seg.text = tempo + "s";
		}
	}

    /// <summary>
    /// Medals are 2 at 90 s or more, 1 at 60 s and 0 at 30 s. Under 30 s the callback is cleared,
    /// the normal death runs and the method returns without calling endLevel.
    /// </summary>
    public void naveMorrer()
    {
		StopCoroutine(R_contarTempo);
		if(tempo >= 90)
		{
        	GM.instance.challengeData.novoVlrMedalha = 2;
		}else
		if(tempo >= 60)
		{
        	GM.instance.challengeData.novoVlrMedalha = 1;
		}else
		if(tempo >= 30)
		{
        	GM.instance.challengeData.novoVlrMedalha = 0;
		}else{
			GM.instance.Nave.callbackMorrer = null;
			GM.instance.naoReiniciarGameAoMorrer = false;
			GM.instance.naveMorreu();
			return;
		}
        GM.instance.endLevel(true, false);
    }
}
