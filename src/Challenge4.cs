/*
 * Runs a fixed sequence of enemy waves over an overlay object, then turns the ship's remaining
 * life into a medal and ends the level. Start sets up the challenge and clones the overlay. spawn
 * is a coroutine that places each wave and usually waits for onHold to be false between waves. It
 * also launches flashBlink, which keeps recoloring the overlay for the whole run.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Challenge4 : Challenge
{
    public Escuridao escuridaoPrefab;
    private Escuridao escuridao;
    public InimigoTerranSpinner spinner;
    public InimigoTerranMini mini;
    public InimigoTerranSatelite satelite;
    public InimigoTerranShielder shielder;
    public InimigoTerranLaserWall laserWall;
    public InimigoViperFirefly firefly;
    public Boss1 boss1;

    void Start () 
    {
        initChallenge();
        // The overlay is placed at this challenge's position; flashBlink tints its first child, so
        // the prefab needs a first child with a SpriteRenderer.
        escuridao = Instantiate(escuridaoPrefab, transform.position, Quaternion.identity);   
        // Transform.Find returns null for a missing child, so this chain requires ArmaECooldown
        // and Escotilha to exist under lifeEnergia.
        VFX.instance.lifeEnergia.transform.Find("ArmaECooldown").Find("Escotilha").gameObject.SetActive(false);
    }

    public override IEnumerator spawn()
    {   
        yield return new WaitForEndOfFrame();
        
        GM.instance.ganharDinheiro(50000, true);

        SFX.instance.tocarMusica(musica, 1f, 3f, 0,0);
        yield return new WaitForSeconds(2f);
        // Started once; its loop never exits on its own, so it runs alongside every wave until
        // Unity stops this object's coroutines.
        StartCoroutine(flashBlink());
        
        //SPINNERS
        Inimigo inimigoTemp = instanciarInimigo(spinner, new Vector2(0,10), true);
        inimigoTemp.dificuldade = 2;
        inimigoTemp.vida = 45;
        inimigoTemp.dropDinheiroQtd = 200;
        
        yield return holdOuSec(10);
        inimigoTemp = instanciarInimigo(spinner, new Vector2(Random.Range(-20,20),Random.Range(10,0)), true);
        inimigoTemp.dificuldade = 2;
        inimigoTemp.vida = 45;
        inimigoTemp.dropDinheiroQtd = 200;
        inimigoTemp = instanciarInimigo(spinner, new Vector2(Random.Range(-20,20),Random.Range(10,0)), true);
        inimigoTemp.dificuldade = 2;
        inimigoTemp.vida = 45;
        inimigoTemp.dropDinheiroQtd = 200;

        // Blocks until onHold is false; most waves below are separated this way, followed by a
        // fixed pause.
        yield return new WaitWhile(() => onHold == true);
        yield return new WaitForSeconds(4);
        
        //ROTAS DOS MINI
        int pathAleatorio = Random.Range(0,12);
        // pathAleatorio is an index in 0..11 picked once per wave, so all ten minis share one
        // route; at 0.2 s apart the wave takes about 2 s to emit.
        for (int vlr = 0; vlr < 10; vlr++)
        {
            inimigoTemp = InstantiateRota(mini, pathAleatorio, 15f, true);
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitWhile(() => onHold == true);
        yield return new WaitForSeconds(3);
        
        // The next four waves repeat this with 25 minis each (about 5 s of spawning), pass 10f
        // instead of 15f, and draw a fresh route each time.
        pathAleatorio = Random.Range(0,12);
        for (int vlr = 0; vlr < 25; vlr++)
        {
            inimigoTemp = InstantiateRota(mini, pathAleatorio, 10f, true);
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitWhile(() => onHold == true);
        yield return new WaitForSeconds(3);

        pathAleatorio = Random.Range(0,12);
        for (int vlr = 0; vlr < 25; vlr++)
        {
            inimigoTemp = InstantiateRota(mini, pathAleatorio, 10f, true);
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitWhile(() => onHold == true);
        yield return new WaitForSeconds(3);

        pathAleatorio = Random.Range(0,12);
        for (int vlr = 0; vlr < 25; vlr++)
        {
            inimigoTemp = InstantiateRota(mini, pathAleatorio, 10f, true);
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitWhile(() => onHold == true);
        yield return new WaitForSeconds(3);

        pathAleatorio = Random.Range(0,12);
        for (int vlr = 0; vlr < 25; vlr++)
        {
            inimigoTemp = InstantiateRota(mini, pathAleatorio, 10f, true);
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitWhile(() => onHold == true);
        yield return new WaitForSeconds(4);

        //LASER WALLS
        for (int vlr = 0; vlr < 6; vlr++)
        {
            inimigoTemp = instanciarInimigo(laserWall, new Vector2(0,15), true);
            inimigoTemp.dificuldade = 2;
            inimigoTemp.vida = 10;
            yield return new WaitForSeconds(1);
        }
        yield return new WaitWhile(() => onHold == true);
        yield return new WaitForSeconds(4);
        // The shielder gets no wait of its own; the minis spawned two seconds later share the
        // screen with it, and the onHold wait after them covers both.
        inimigoTemp = instanciarInimigo(shielder, new Vector2(0,16), false);

        //MINIS + SHIELDER
        yield return new WaitForSeconds(2);
        pathAleatorio = Random.Range(0,12);
        for (int vlr = 0; vlr < 10; vlr++)
        {
            // Two minis per step on the same route, ten steps one second apart, so 20 minis in
            // all.
            inimigoTemp = InstantiateRota(mini, pathAleatorio, 10f, true);
            inimigoTemp = InstantiateRota(mini, pathAleatorio, 10f, true);
            yield return new WaitForSeconds(1f);
        }
        yield return new WaitWhile(() => onHold == true);


        //SATELITES
        inimigoTemp = instanciarInimigo(satelite, new Vector2(-20,10), true);
        // The first satellite, with vida 300, is fought alone; the next two, with vida 50 each,
        // appear together at the same point.
        inimigoTemp.vida = 300;
        yield return new WaitWhile(() => onHold == true);
        inimigoTemp = instanciarInimigo(satelite, new Vector2(-20,10), true);
        inimigoTemp.vida = 50;
        inimigoTemp = instanciarInimigo(satelite, new Vector2(-20,10), true);
        inimigoTemp.vida = 50;
        yield return new WaitWhile(() => onHold == true);


        //SPINNER + SHIELDER
        yield return new WaitForSeconds(3);
        // These four spinners come six seconds apart with no onHold wait between them, so they can
        // overlap; the wait comes only after the fourth.
        inimigoTemp = instanciarInimigo(spinner, new Vector2(Random.Range(-20,20),Random.Range(10,0)), true);
        inimigoTemp.dificuldade = 2;
        inimigoTemp.vida = 45;
        inimigoTemp.dropDinheiroQtd = 200;
        yield return new WaitForSeconds(6);
        inimigoTemp = instanciarInimigo(spinner, new Vector2(Random.Range(-20,20),Random.Range(10,0)), true);
        inimigoTemp.dificuldade = 2;
        inimigoTemp.vida = 45;
        inimigoTemp.dropDinheiroQtd = 200;
        yield return new WaitForSeconds(6);
        inimigoTemp = instanciarInimigo(spinner, new Vector2(Random.Range(-20,20),Random.Range(10,0)), true);
        inimigoTemp.dificuldade = 2;
        inimigoTemp.vida = 45;
        inimigoTemp.dropDinheiroQtd = 200;
        yield return new WaitForSeconds(6);
        inimigoTemp = instanciarInimigo(spinner, new Vector2(Random.Range(-20,20),Random.Range(10,0)), true);
        inimigoTemp.dificuldade = 2;
        inimigoTemp.vida = 45;
        inimigoTemp.dropDinheiroQtd = 200;

        //VIPERS
        yield return new WaitWhile(() => onHold == true);
        yield return new WaitForSeconds(4);
        // Power-up drops are switched off on every firefly here; the viper waves grow from one to
        // two to four.
        inimigoTemp = instanciarInimigo(firefly, new Vector2(0,16), true); inimigoTemp.GetComponent<InimigoViperFirefly>().soltarPowerUpAoMorrer = false;
        yield return new WaitWhile(() => onHold == true);
        yield return new WaitForSeconds(2);
        inimigoTemp = instanciarInimigo(firefly, new Vector2(0,16), true); inimigoTemp.GetComponent<InimigoViperFirefly>().soltarPowerUpAoMorrer = false;
        inimigoTemp = instanciarInimigo(firefly, new Vector2(0,16), true); inimigoTemp.GetComponent<InimigoViperFirefly>().soltarPowerUpAoMorrer = false;
        yield return new WaitWhile(() => onHold == true);

        //VIPERS 2
        yield return new WaitForSeconds(4);
        inimigoTemp = instanciarInimigo(firefly, new Vector2(0,16), true); inimigoTemp.GetComponent<InimigoViperFirefly>().soltarPowerUpAoMorrer = false;
        inimigoTemp = instanciarInimigo(firefly, new Vector2(0,16), true); inimigoTemp.GetComponent<InimigoViperFirefly>().soltarPowerUpAoMorrer = false;
        inimigoTemp = instanciarInimigo(firefly, new Vector2(0,16), true); inimigoTemp.GetComponent<InimigoViperFirefly>().soltarPowerUpAoMorrer = false;
        inimigoTemp = instanciarInimigo(firefly, new Vector2(0,16), true); inimigoTemp.GetComponent<InimigoViperFirefly>().soltarPowerUpAoMorrer = false;
        yield return new WaitWhile(() => onHold == true);
        
        // Full life gives medal 2, life of at least half the maximum rounded up gives 1, else 0.
        // With lifeMaximo 5, Ceil(2.5) is 3, so life 3 or 4 earns 1.
        if(GM.instance.Nave.life == GM.instance.Nave.lifeMaximo)
            GM.instance.challengeData.novoVlrMedalha = 2;
        else if(GM.instance.Nave.life >= Mathf.Ceil(GM.instance.Nave.lifeMaximo/2f))
            GM.instance.challengeData.novoVlrMedalha = 1;
        else
            GM.instance.challengeData.novoVlrMedalha = 0;

        GM.instance.endLevel(false,true);

    }

    
	/// <summary>
	/// Every 10 to 19 seconds (integer Random.Range excludes 20) the overlay sprite briefly
	/// brightens and then returns to opaque black.
	/// </summary>
	private IEnumerator flashBlink()
	{
		while(true)
		{
			yield return new WaitForSeconds(Random.Range(10,20));
			// DOColor starts a tween and returns at once; the 0.5 s wait after it lets this
			// brighten finish before the 1 s darken begins.
			escuridao.transform.GetChild(0).GetComponent<SpriteRenderer>().DOColor(new Color(1,1,1,0.1f), 0.5f);
			yield return new WaitForSeconds(0.5f);
			escuridao.transform.GetChild(0).GetComponent<SpriteRenderer>().DOColor(new Color(0,0,0,1), 1f);
		}
	}
}
