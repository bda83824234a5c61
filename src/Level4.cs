/*
 * Runs the fourth stage as one long coroutine. After the scene starts, spawn() plays the level
 * music and creates enemies and slow-field obstacles from the prefab fields on a fixed timeline.
 * Between spawns it pauses either for set times or until the inherited onHold flag turns false.
 * The timeline is split into blocks guarded by checkpointNum, and each block ends by calling
 * checkpoint with the next block's number. Whichever block the run starts in, it ends in the boss
 * section: a spawner, then the juggernaut, a switch to boss music, and endLevel once onHold clears
 * for the last time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stage script built on Level, which supplies checkpointNum, onHold, musica, instanciarInimigo,
/// checkpoint and iniciarBossFight. Everything here only decides what to spawn, where, with which
/// settings, and when.
/// </summary>
public class Level4 : Level
{
    /// <summary>
    /// Prefab references handed to instanciarInimigo. Each spawn reads the matching component back
    /// from the returned Inimigo with GetComponent so its mode, target or stats can be set right
    /// after creation.
    /// </summary>
    public InimigoViperWing viperWing;
    public InimigoViperClaw viperClaw;
    public InimigoViperFirefly viperFireFly;
    public InimigoViperShooter viperShooter;
    public ObstaculoSlowField slowField;
    public BossViperSpawner spawner;
    public BossViperJuggernaut juggernaut;

    /// <summary>
    /// Unity calls Start once, before the object's first Update; all level setup is left to the
    /// inherited initLevel.
    /// </summary>
    private void Start() {
        initLevel();
    }
    public override IEnumerator spawn() {
        // Nothing spawns during the first frame; the coroutine waits until that frame has finished
        // rendering.
        yield return new WaitForEndOfFrame();
        
        // Reused for every spawn, so it only ever holds the latest instance; earlier enemies are
        // not tracked by this method.
        Inimigo inimigoTemp;

        // Starts the inherited musica track before the first wave.
        SFX.instance.tocarMusica(musica, 0.6f, 3, 0, 0);

        //
        //CHECKPOINT 0 AQUI
        //
        if(checkpointNum <= 0) {
            //wave de WingViper
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(26, 0));
            // Three plain wings enter from the right, left and top. The WaitWhile after them
            // resumes the timeline only once onHold is false again.
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(-26, 0));
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(0, 20));
            yield return new WaitWhile( () => onHold);
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(26, 0));
            // alvoManual is set after spawning and overrides each wing's target. This right-side
            // trio aims at (20,2), (17,5) and (14,8), stepping inward and upward.
            inimigoTemp.GetComponent<InimigoViperWing>().alvoManual = new Vector2(20, 2);
            yield return new WaitForSeconds(0.5f);
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(26, 4));
            inimigoTemp.GetComponent<InimigoViperWing>().alvoManual = new Vector2(17, 5);
            yield return new WaitForSeconds(0.5f);
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(26, 8));
            inimigoTemp.GetComponent<InimigoViperWing>().alvoManual = new Vector2(14, 8);
            yield return new WaitForSeconds(0.5f);
            // Together with the half second before it, this leaves a 4.5 s gap between the right
            // trio and the mirrored left trio.
            yield return new WaitForSeconds(4);
            // Mirror of the right trio: same y values and targets, with x negated.
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(-26, 0));
            inimigoTemp.GetComponent<InimigoViperWing>().alvoManual = new Vector2(-20, 2);
            yield return new WaitForSeconds(0.5f);
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(-26, 4));
            inimigoTemp.GetComponent<InimigoViperWing>().alvoManual = new Vector2(-17, 5);
            yield return new WaitForSeconds(0.5f); 
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(-26, 8));
            inimigoTemp.GetComponent<InimigoViperWing>().alvoManual = new Vector2(-14, 8);
            yield return new WaitForSeconds(0.5f);

            yield return new WaitWhile( () => onHold);
            // The second double wave pushes targets further inward (x 20, 12, 4 on the right, then
            // -20, -12, -4 on the left), so the wings spread across the screen instead of crowding
            // the edges.
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(26, 0));
            inimigoTemp.GetComponent<InimigoViperWing>().alvoManual = new Vector2(20, 5);
            yield return new WaitForSeconds(0.5f);
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(26, 4));
            inimigoTemp.GetComponent<InimigoViperWing>().alvoManual = new Vector2(12, 6);
            yield return new WaitForSeconds(0.5f);
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(26, 8));
            inimigoTemp.GetComponent<InimigoViperWing>().alvoManual = new Vector2(4, 7);
            yield return new WaitForSeconds(0.5f);
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(-26, 0));
            inimigoTemp.GetComponent<InimigoViperWing>().alvoManual = new Vector2(-20, 5);
            yield return new WaitForSeconds(0.5f);
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(-26, 4));
            inimigoTemp.GetComponent<InimigoViperWing>().alvoManual = new Vector2(-12, 6);
            yield return new WaitForSeconds(0.5f);
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(-26, 8));
            inimigoTemp.GetComponent<InimigoViperWing>().alvoManual = new Vector2(-4, 7);
            yield return new WaitForSeconds(0.5f);
            yield return new WaitWhile( () => onHold);
            
            //wave de dash do viperWing
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(-25, UnityEngine.Random.Range(2, 10)));
            // Dash wave: eight wings alternate between x=-25 and x=25, four seconds apart.
            // Random.Range(2, 10) is the int overload, so each height is one of 2 to 9.
            // comportamento is an int, hence the cast from the enum.
            inimigoTemp.GetComponent<InimigoViperWing>().comportamento = (int)InimigoViperWing.Comportamento.Dash;
            yield return new WaitForSeconds(4);
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(25, UnityEngine.Random.Range(2, 10)));
            inimigoTemp.GetComponent<InimigoViperWing>().comportamento = (int)InimigoViperWing.Comportamento.Dash;
            yield return new WaitForSeconds(4);
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(-25, UnityEngine.Random.Range(2, 10)));
            inimigoTemp.GetComponent<InimigoViperWing>().comportamento = (int)InimigoViperWing.Comportamento.Dash;
            yield return new WaitForSeconds(4);
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(25, UnityEngine.Random.Range(2, 10)));
            inimigoTemp.GetComponent<InimigoViperWing>().comportamento = (int)InimigoViperWing.Comportamento.Dash;
            yield return new WaitForSeconds(4);

            inimigoTemp = instanciarInimigo(viperWing, new Vector2(-25, UnityEngine.Random.Range(2, 10)));
            inimigoTemp.GetComponent<InimigoViperWing>().comportamento = (int)InimigoViperWing.Comportamento.Dash;
            yield return new WaitForSeconds(4);
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(25, UnityEngine.Random.Range(2, 10)));
            inimigoTemp.GetComponent<InimigoViperWing>().comportamento = (int)InimigoViperWing.Comportamento.Dash;
            yield return new WaitForSeconds(4);
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(-25, UnityEngine.Random.Range(2, 10)));
            inimigoTemp.GetComponent<InimigoViperWing>().comportamento = (int)InimigoViperWing.Comportamento.Dash;
            yield return new WaitForSeconds(4);
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(25, UnityEngine.Random.Range(2, 10)));
            inimigoTemp.GetComponent<InimigoViperWing>().comportamento = (int)InimigoViperWing.Comportamento.Dash;
            // The eighth dasher gets no fixed wait; the timeline goes straight to waiting on
            // onHold.
            yield return new WaitWhile(() => onHold);

            //boss do viperShooter
            inimigoTemp = instanciarInimigo(viperShooter, new Vector2(0, 20));
            // A single shooter drops in from above in Descer mode, and the timeline holds until
            // onHold clears.
            inimigoTemp.GetComponent<InimigoViperShooter>().comportamento = (int)InimigoViperShooter.Comportamento.Descer;
            yield return new WaitWhile(() => onHold);

            //boss do viperClaw
            inimigoTemp = instanciarInimigo(viperClaw, new Vector2(0, 20));
            // Same pattern for a single claw.
            inimigoTemp.GetComponent<InimigoViperClaw>().comportamento = (int)InimigoViperClaw.Comportamento.Descer;
            yield return new WaitWhile(() => onHold);
            

            //todos os bosses ao mesmo tempo
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(25, UnityEngine.Random.Range(2, 10)));
            // Everything in this group is created in the same frame: three dashing wings plus two
            // descending claws at x=-10 and x=10.
            inimigoTemp.GetComponent<InimigoViperWing>().comportamento = (int)InimigoViperWing.Comportamento.Dash;
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(-25, UnityEngine.Random.Range(2, 10)));
            inimigoTemp.GetComponent<InimigoViperWing>().comportamento = (int)InimigoViperWing.Comportamento.Dash;
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(25, UnityEngine.Random.Range(2, 10)));
            inimigoTemp.GetComponent<InimigoViperWing>().comportamento = (int)InimigoViperWing.Comportamento.Dash;
            inimigoTemp = instanciarInimigo(viperClaw, new Vector2(-10, 20));
            inimigoTemp.GetComponent<InimigoViperClaw>().comportamento = (int)InimigoViperClaw.Comportamento.Descer;
            inimigoTemp = instanciarInimigo(viperClaw, new Vector2(10, 20));
            inimigoTemp.GetComponent<InimigoViperClaw>().comportamento = (int)InimigoViperClaw.Comportamento.Descer;

            // The first argument matches the bound on the next block (checkpointNum <= 1). The
            // other two numbers are passed as they stand.
            yield return checkpoint(1,500,2);

        }

        //
        //CHECKPOINT 1 AQUI
        //
        if(checkpointNum <= 1) {
            //spawna um slowfield no meio, e alguns dashes no viperWing
            inimigoTemp = instanciarInimigo(slowField, new Vector2(0, 24), false);
            // The third argument false is passed to instanciarInimigo as it stands. Motion comes
            // only from the velocity set here: starting at y=24 and moving down at 0.8 units per
            // second, it reaches y=0 after 30 s.
            inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -0.8f);
            inimigoTemp.transform.localScale = new Vector2(20,20);

            // Four dashers follow one second apart while the field drifts down, then there is a 15
            // s gap.
            yield return new WaitForSeconds(4);

            inimigoTemp = instanciarInimigo(viperWing, new Vector2(-25, UnityEngine.Random.Range(2, 10)));
            inimigoTemp.GetComponent<InimigoViperWing>().comportamento = (int)InimigoViperWing.Comportamento.Dash;
            yield return new WaitForSeconds(1);

            inimigoTemp = instanciarInimigo(viperWing, new Vector2(25, UnityEngine.Random.Range(2, 10)));
            inimigoTemp.GetComponent<InimigoViperWing>().comportamento = (int)InimigoViperWing.Comportamento.Dash;
            yield return new WaitForSeconds(1);

            inimigoTemp = instanciarInimigo(viperWing, new Vector2(-25, UnityEngine.Random.Range(2, 10)));
            inimigoTemp.GetComponent<InimigoViperWing>().comportamento = (int)InimigoViperWing.Comportamento.Dash;
            yield return new WaitForSeconds(1);

            inimigoTemp = instanciarInimigo(viperWing, new Vector2(25, UnityEngine.Random.Range(2, 10)));
            inimigoTemp.GetComponent<InimigoViperWing>().comportamento = (int)InimigoViperWing.Comportamento.Dash;
            yield return new WaitForSeconds(15);

            //spawna os viperWing mais perseguidores enquanto ainda há o slowfield no meio
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(25, UnityEngine.Random.Range(2, 10)));
            // A pair of Perseguir-mode wings, one from each side, spawned in the same frame while
            // the central field is still on screen.
            inimigoTemp.GetComponent<InimigoViperWing>().comportamento = (int)InimigoViperWing.Comportamento.Perseguir;
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(-25, UnityEngine.Random.Range(2, 10)));
            inimigoTemp.GetComponent<InimigoViperWing>().comportamento = (int)InimigoViperWing.Comportamento.Perseguir;
            yield return new WaitForSeconds(15);

            inimigoTemp = instanciarInimigo(viperWing, new Vector2(-25, UnityEngine.Random.Range(2, 10)));
            // This pair both come from the left: one Circular, one Perseguir.
            inimigoTemp.GetComponent<InimigoViperWing>().comportamento = (int)InimigoViperWing.Comportamento.Circular;
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(-25, UnityEngine.Random.Range(2, 10)));
            inimigoTemp.GetComponent<InimigoViperWing>().comportamento = (int)InimigoViperWing.Comportamento.Perseguir;
            yield return new WaitForSeconds(10);        

            //slowfields vindo pelos lados, depois os wings agressivos de novo
            inimigoTemp = instanciarInimigo(slowField, new Vector2(-30, 0), false);
            // Side fields start at x=-30 and x=30 and move toward each other at 0.8 units per
            // second. Each would reach x=0 after 37.5 s.
            inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(0.8f, 0);

            inimigoTemp = instanciarInimigo(slowField, new Vector2(30, 0), false);
            inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(-0.8f, 0);

            yield return new WaitForSeconds(3); 
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(25, UnityEngine.Random.Range(2, 10)));
            inimigoTemp.GetComponent<InimigoViperWing>().comportamento = (int)InimigoViperWing.Comportamento.Dash;
            yield return new WaitForSeconds(1);
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(25, UnityEngine.Random.Range(2, 10)));
            inimigoTemp.GetComponent<InimigoViperWing>().comportamento = (int)InimigoViperWing.Comportamento.Dash;
            yield return new WaitForSeconds(1);
            // With the second before it, this is a 16 s pause before the shooter.
            yield return new WaitForSeconds(15);


            //chamar viperShooter comportamento 1
            inimigoTemp = instanciarInimigo(viperShooter, new Vector2(0,20));
            // This shooter uses Lateral mode instead of the Descer mode used earlier.
            inimigoTemp.GetComponent<InimigoViperShooter>().comportamento = (int)InimigoViperShooter.Comportamento.Lateral;
            yield return new WaitWhile(() => onHold);

            //chamar um viperWing agressivo e 2 viperClaw descendo
            inimigoTemp = instanciarInimigo(viperWing, new Vector2(-25, UnityEngine.Random.Range(2, 10))); 
            // One Circular wing and two descending claws spawn together, and the next step waits
            // for onHold to clear.
            inimigoTemp.GetComponent<InimigoViperWing>().comportamento = (int)InimigoViperWing.Comportamento.Circular;
            inimigoTemp = instanciarInimigo(viperClaw, new Vector2(-10, 20));
            inimigoTemp.GetComponent<InimigoViperClaw>().comportamento = (int)InimigoViperClaw.Comportamento.Descer;
            inimigoTemp = instanciarInimigo(viperClaw, new Vector2(10, 20));
            inimigoTemp.GetComponent<InimigoViperClaw>().comportamento = (int)InimigoViperClaw.Comportamento.Descer;

            yield return new WaitWhile(() => onHold);

            //chamar o viperClaw em comportamento 1
            inimigoTemp = instanciarInimigo(viperClaw, new Vector2(0,15));
            // This claw spawns lower, at y=15, and chases in Perseguir mode.
            inimigoTemp.GetComponent<InimigoViperClaw>().comportamento = (int)InimigoViperClaw.Comportamento.Perseguir;
            // Both the maximum and the current value are set to 80, so the claw starts full at its
            // new maximum instead of keeping the prefab's current value.
            inimigoTemp.GetComponent<InimigoViperClaw>().vidaMaxima = 80f;
            inimigoTemp.GetComponent<InimigoViperClaw>().vida = 80f;
            yield return new WaitWhile(() => onHold);
            
            //chamar geral 

            //comecando com umas wavezinhas 
            yield return new WaitForSeconds(4);
            // Firefly groups at y=5 alternate between the two edges. No mode is set on them, so
            // they use whatever their prefab defaults to.
            inimigoTemp = instanciarInimigo(viperFireFly, new Vector2(26, 5));
            yield return new WaitForSeconds(0.5f);
            inimigoTemp = instanciarInimigo(viperFireFly, new Vector2(-26, 5));
            yield return new WaitForSeconds(0.5f);
            inimigoTemp = instanciarInimigo(viperFireFly, new Vector2(26, 5));
            yield return new WaitForSeconds(0.5f);
            yield return new WaitWhile(() => onHold);
            yield return new WaitForSeconds(3);
            inimigoTemp = instanciarInimigo(viperFireFly, new Vector2(26, 5));
            yield return new WaitForSeconds(0.5f);
            inimigoTemp = instanciarInimigo(viperFireFly, new Vector2(-26, 5));
            yield return new WaitForSeconds(0.5f);
            inimigoTemp = instanciarInimigo(viperFireFly, new Vector2(26, 5));
            yield return new WaitForSeconds(0.5f);
            inimigoTemp = instanciarInimigo(viperFireFly, new Vector2(26, 5));
            yield return new WaitForSeconds(0.5f);
            inimigoTemp = instanciarInimigo(viperFireFly, new Vector2(-26, 5));
            // An 8 s gap splits the second firefly group from the third.
            yield return new WaitForSeconds(8);
            inimigoTemp = instanciarInimigo(viperFireFly, new Vector2(-26, 5));
            yield return new WaitForSeconds(0.5f);
            inimigoTemp = instanciarInimigo(viperFireFly, new Vector2(26, 5));
            yield return new WaitForSeconds(0.5f);
            inimigoTemp = instanciarInimigo(viperFireFly, new Vector2(26, 5));
            yield return new WaitForSeconds(0.5f);
            inimigoTemp = instanciarInimigo(viperFireFly, new Vector2(-26, 5));
            yield return new WaitWhile(() => onHold);

            //marcas de aviso na parte de baixo
            VFX.instance.CautionMark(new Vector2(-20, -10), false);
            // Five caution marks sit along y=-10, ten units apart from x=-20 to x=20. The first
            // gets false and the other four get true. They appear three seconds before wings start
            // rising from y=-16 below them.
            VFX.instance.CautionMark(new Vector2(-10, -10), true);
            VFX.instance.CautionMark(new Vector2(0, -10), true);
            VFX.instance.CautionMark(new Vector2(10, -10), true);
            VFX.instance.CautionMark(new Vector2(20, -10), true);
            yield return new WaitForSeconds(3);

            //slowfields embaixo e em cima, apenas no hard
            if(GM.instance.dificuldade == 2) {
                inimigoTemp = instanciarInimigo(slowField, new Vector2(30, 20), false);
                inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(-0.8f, -0.4f);
                inimigoTemp.transform.localScale = new Vector3(15,15,15);
                inimigoTemp = instanciarInimigo(slowField, new Vector2(-30, -20), false);
                inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(0.8f, 0.4f);
                inimigoTemp.transform.localScale = new Vector3(15,15,15);
            }

            //passando uma wave de viperWing por meio minuto
            for(int vlr = 0; vlr < 75; vlr++) {
                yield return new WaitForSeconds(0.5f);
                inimigoTemp = instanciarInimigo(viperWing, new Vector2(UnityEngine.Random.Range(-22,22),-16));
                inimigoTemp.GetComponent<InimigoViperWing>().comportamento = (int)InimigoViperWing.Comportamento.SpawnRandom;
                // The float overload gives a scale from 0.8 to 4. Trail width is kept proportional
                // at 0.2 × scale, so a scale of 2.5 gives a 0.5 start width. This relies on the
                // first child of wingL and wingR carrying a TrailRenderer.
                float scaleNova = (UnityEngine.Random.Range(0.8f, 4));
                inimigoTemp.transform.localScale = new Vector3(scaleNova,scaleNova,scaleNova);
                inimigoTemp.GetComponent<InimigoViperWing>().wingL.transform.GetChild(0).GetComponent<TrailRenderer>().startWidth = scaleNova*0.2f;
                inimigoTemp.GetComponent<InimigoViperWing>().wingR.transform.GetChild(0).GetComponent<TrailRenderer>().startWidth = scaleNova*0.2f;
                // Every wing in this stream is given a dropDinheiroQtd of 80.
                inimigoTemp.GetComponent<InimigoViperWing>().dropDinheiroQtd = 80;
            }
            //outro checkpoint aqui - boss fight
            yield return checkpoint(2,2000,3);
        }

        // The boss section sits outside every checkpoint block, so it runs no matter which block
        // the run started in.
        yield return iniciarBossFight("Viper Juggernaut", true);

        //nosso SPAWNER
        inimigoTemp = instanciarInimigo(spawner, new Vector2(0, 18));   //spawner tem seus próprios waits dentro de si
        // The spawner is created, and the timeline only moves on once onHold clears.
        yield return new WaitWhile(() => onHold);

        // tocarMusica is given a null track here, before the juggernaut is created.
        SFX.instance.tocarMusica(null, 0, 3, 0, 0);

        //o juggernaut
        inimigoTemp = instanciarInimigo(juggernaut, new Vector2(0, 0));
        
        
        //final!
        yield return new WaitForSeconds(17);
        // The juggernaut is not awaited before this timer. The 17 s count runs while the fight is
        // already going, then the boss track is started from SFX.instance.musicaBoss.
        SFX.instance.tocarMusica(SFX.instance.musicaBoss, 0.5f, 0, 0, 0);

        yield return new WaitWhile(() => onHold);
        // The level is ended only after onHold clears once more following the juggernaut's spawn.
        GM.instance.endLevel(false, true);
    }

}
