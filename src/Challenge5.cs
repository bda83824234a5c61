/*
 * Sets up a challenge with money cleared and a fixed weapon loadout, then runs spinner, cannon and
 * boss waves and grades the run with a medal. Start writes the loadout and some level-table
 * entries into LevelUp. It also removes the first child of the first three equipped weapons and
 * fades three HUD images out. spawn places each wave and waits for onHold to be false between
 * them. Every enemy it creates has ignorarDrop set, and the medal thresholds match Challenge4.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Challenge5 : Challenge
{
    public InimigoTerranCannon cannon;
    public InimigoTerranSpinner spinner;
    public Boss1 boss1;
    public Boss1CoreInimigo core;
    
    void Start () 
    {
        initChallenge();
        GM.instance.dinheiro = 0;
        GM.instance.dinheiroTotal = 0;
        // The loadout array is written before equiparTodasArmas, so equipping reads these values.
        LevelUp.instance.armasEquipadas = new int[] { 0, 0, 0, -1, 2, -1 };
        LevelUp.instance.auxSelecionado = 1;
		LevelUp.instance.equiparTodasArmas();
        VFX.instance.upgradeMenu.initArcadeClassico();

        // These table entries are overridden after equipping, and atualizarLeveis runs only once
        // they and the drone reset are in place, so it sees the final values.
        LevelUp.instance.armasLevel[2][4][0] = 0;
        LevelUp.instance.armasLevel[4][2][0] = 1;
        LevelUp.instance.armasLevel[4][2][2] = 5;
        LevelUp.instance.upgradesValores[4][2][1][0] = 3;
        
        Energia.instance.drones = 0;
        // Unity's Destroy takes effect at the end of the frame, so these children still exist for
        // the rest of Start.
        Destroy(GM.instance.Nave.ArmasEquipadas[0].transform.GetChild(0).gameObject);
        Destroy(GM.instance.Nave.ArmasEquipadas[1].transform.GetChild(0).gameObject);
        Destroy(GM.instance.Nave.ArmasEquipadas[2].transform.GetChild(0).gameObject);

        Energia.instance.atualizarLeveis();

        // Each of the first three images under mascara fades to alpha 0 over 4 s after a 2 s
        // delay.
        VFX.instance.lifeEnergia.transform.Find("ArmaECooldown").Find("mascara").GetChild(0).GetComponent<Image>().DOFade(0,4).SetDelay(2);
        VFX.instance.lifeEnergia.transform.Find("ArmaECooldown").Find("mascara").GetChild(1).GetComponent<Image>().DOFade(0,4).SetDelay(2);
        VFX.instance.lifeEnergia.transform.Find("ArmaECooldown").Find("mascara").GetChild(2).GetComponent<Image>().DOFade(0,4).SetDelay(2);

        GM.instance.dificuldade = 2;
    }

    public override IEnumerator spawn()
    {   
        yield return new WaitForEndOfFrame();

        SFX.instance.tocarMusica(musica, 1f, 3f, 0,0);

        Inimigo inimigoTemp;
        for(int b=0;b<11;b++)
        {
            // x = -20 + 4b places eleven spinners at -20, -16, ..., 20 along y 10.
            inimigoTemp = instanciarInimigo(spinner, new Vector2(-20+(b*4),10), true);
            inimigoTemp.ignorarDrop = true;
        }
        yield return new WaitWhile(() => onHold == true);


        for(int vlr=0;vlr<6;vlr++)
        {
            // Pairs on both edges, x -20 and 20, stepping down in y through 10, 6, 2, -2, -6, -10,
            // half a second apart.
            inimigoTemp = instanciarInimigo(spinner, new Vector2(-20,10-(vlr*4)), true);
            inimigoTemp.ignorarDrop = true;
            inimigoTemp = instanciarInimigo(spinner, new Vector2(20,10-(vlr*4)), true);
            inimigoTemp.ignorarDrop = true;
            yield return new WaitForSeconds(0.5f);
        }
        yield return new WaitWhile(() => onHold == true);


        yield return new WaitForSeconds(1);
        inimigoTemp = instanciarInimigo(cannon, new Vector2(0,16), true);
        inimigoTemp.ignorarDrop = true;
        inimigoTemp.vida = 60;
        inimigoTemp = instanciarInimigo(cannon, new Vector2(0,16), true);
        inimigoTemp.ignorarDrop = true;
        inimigoTemp.vida = 60;
        inimigoTemp = instanciarInimigo(cannon, new Vector2(0,16), true);
        inimigoTemp.ignorarDrop = true;
        inimigoTemp.vida = 60;
        inimigoTemp = instanciarInimigo(cannon, new Vector2(0,16), true);
        inimigoTemp.ignorarDrop = true;
        inimigoTemp.vida = 60;
        inimigoTemp = instanciarInimigo(cannon, new Vector2(0,16), true);
        inimigoTemp.ignorarDrop = true;
        inimigoTemp.vida = 60;
        inimigoTemp = instanciarInimigo(cannon, new Vector2(0,16), true);
        inimigoTemp.ignorarDrop = true;
        inimigoTemp.vida = 60;
        yield return new WaitWhile(() => onHold == true);

        inimigoTemp = instanciarInimigo(cannon, new Vector2(0,16), true);
        inimigoTemp.ignorarDrop = true;
        // comportamento 0 and a yellow tint set these three cannons apart from the six above; the
        // single cannon after them uses comportamento 2, vida 200 and a green tint.
        inimigoTemp.GetComponent<InimigoTerranCannon>().comportamento = 0;
        inimigoTemp.vida = 60;
        inimigoTemp.spritePrincipal.color = Color.yellow;
        inimigoTemp = instanciarInimigo(cannon, new Vector2(0,16), true);
        inimigoTemp.ignorarDrop = true;
        inimigoTemp.GetComponent<InimigoTerranCannon>().comportamento = 0;
        inimigoTemp.vida = 60;
        inimigoTemp.spritePrincipal.color = Color.yellow;
        inimigoTemp = instanciarInimigo(cannon, new Vector2(0,16), true);
        inimigoTemp.ignorarDrop = true;
        inimigoTemp.GetComponent<InimigoTerranCannon>().comportamento = 0;
        inimigoTemp.vida = 60;
        inimigoTemp.spritePrincipal.color = Color.yellow;
        yield return new WaitWhile(() => onHold == true);

        inimigoTemp = instanciarInimigo(cannon, new Vector2(0,16), true);
        inimigoTemp.ignorarDrop = true;
        inimigoTemp.GetComponent<InimigoTerranCannon>().comportamento = 2;
        inimigoTemp.vida = 200;
        inimigoTemp.spritePrincipal.color = Color.green;
        yield return new WaitWhile(() => onHold == true);


        // The boss gets resistenciaPorcentagem 80, and its body and Boss1Core child get the same
        // green; Find returns null if that child is absent.
        inimigoTemp = instanciarInimigo(boss1, new Vector2(0,25), true);
        inimigoTemp.ignorarDrop = true;
        inimigoTemp.resistenciaPorcentagem = 80f;
        inimigoTemp.spritePrincipal.color = new Color(0.2f,0.7f,0.1f);
        inimigoTemp.transform.Find("Boss1Core").GetComponent<SpriteRenderer>().color = new Color(0.2f,0.7f,0.1f);

        yield return new WaitWhile(() => onHold == true);
        // Medal 2 at full life, 1 at half the maximum rounded up or more, 0 otherwise, written
        // before endLevel is called.
        if(GM.instance.Nave.life == GM.instance.Nave.lifeMaximo)
            GM.instance.challengeData.novoVlrMedalha = 2;
        else if(GM.instance.Nave.life >= Mathf.Ceil(GM.instance.Nave.lifeMaximo/2f))
            GM.instance.challengeData.novoVlrMedalha = 1;
        else
            GM.instance.challengeData.novoVlrMedalha = 0;

        GM.instance.endLevel(false,true);
    }
    
}
