/*
 * Scripts one stage as a single timed coroutine: spawn yields through waits and calls to the
 * inherited spawning helpers to release enemy waves, then finishes with a two-part boss encounter.
 * The stage is split into three checkpoint blocks followed by the boss section, each guarded by
 * checkpointNum, so a run resumed at checkpoint N skips every earlier block and falls through all
 * later ones in order. The lateraisJaSpawnadas flag is shared across the blocks so the
 * background's preWarm runs at most once, and only when the run did not begin at checkpoint 0.
 * paredeComTurrets builds the recurring four-slot wall of blocks with optional turrets or hives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Level5 : Level
{
    /// <summary>
    /// Prefab references handed to instanciarInimigo and InstantiateRota; each spawned instance is
    /// then configured through GetComponent on the returned Inimigo.
    /// </summary>
    public InimigoTerranTurret turret;
    public ObstaculoTerranBloco bloco;
    public InimigoTerranShielder shielder;
    public InimigoTerranSatelite satelite;
    public InimigoTerranDestroyer destroyer;
    public InimigoTerraArmor armor;
    public ObstaculoTerranHive hive;
    public InimigoTerranBomb bomb;
    public InimigoTerranMini mini;
    public InimigoTerranSpinner spinner;
    public BossDOSContainer DOSContainer;
    public BossDarkOldSun darkOldSun;
    /// <summary>
    /// Set true by whichever block runs first; later blocks test it so preWarm is never repeated
    /// and never runs after a start at checkpoint 0.
    /// </summary>
    private bool lateraisJaSpawnadas;

    private void Start()
    {
        // Start only calls the inherited initLevel; spawn is an override and is not started from
        // this file.
        initLevel();
    }

    public override IEnumerator spawn()
    {
        // Nothing is spawned until the end of the first frame the coroutine runs in.
        yield return new WaitForEndOfFrame();

        SFX.instance.tocarMusica(musica, musicaVolume, 3f);

        //checkpoint 0
        if (checkpointNum <= 0)
        {
            // Raises all three background images by 40 units and turns off backgroundMovelInf; the
            // flag stays off until it is switched back on just before the first hive wall further
            // down this block.
            background.imagem1.transform.position = new Vector2(background.imagem1.transform.position.x, background.imagem1.transform.position.y + 40f);
            background.imagem2.transform.position = new Vector2(background.imagem2.transform.position.x, background.imagem2.transform.position.y + 40f);
            background.imagem3.transform.position = new Vector2(background.imagem3.transform.position.x, background.imagem3.transform.position.y + 40f);
            background.GetComponent<BGMotherBase>().backgroundMovelInf = false;

            // Marked as done here without calling preWarm, so a run from checkpoint 0 never
            // prewarms the background.
            lateraisJaSpawnadas = true;

            yield return new WaitForSeconds(1f);

            // Twenty minis on route 4, one every 0.1 s, so the stream lasts about 2 s.
            for (int x = 0; x < 20; x++)
            {
                yield return new WaitForSeconds(0.1f);
                InstantiateRota(mini, 4, 14f, true);
            }

            // A value of -1 in every slot gives four bare blocks with no turret or hive.
            paredeComTurrets(new int[] { -1, -1, -1, -1 });
            yield return new WaitForSeconds(10f);
            paredeComTurrets(new int[] { -1, 0, -1, -1 });
            yield return new WaitForSeconds(10f);
            paredeComTurrets(new int[] { -1, -1, 1, -1 });
            yield return new WaitForSeconds(10f);
            paredeComTurrets(new int[] { 1, -1, -1, 0 });
            yield return new WaitForSeconds(8f);
            // Alternates routes 1 and 2 every 0.3 s, ten minis on each, so this burst takes about
            // 6 s.
            for (int x = 0; x < 10; x++)
            {
                yield return new WaitForSeconds(0.3f);
                InstantiateRota(mini, 1, 15f, true);
                yield return new WaitForSeconds(0.3f);
                InstantiateRota(mini, 2, 15f, true);
            }

            yield return new WaitForSeconds(2f);
            paredeComTurrets(new int[] { -1, 0, 0, -1 });
            yield return new WaitForSeconds(7f);
            for (int x = 0; x < 20; x++)
            {
                yield return new WaitForSeconds(0.1f);
                InstantiateRota(mini, 6, 10f, true);
            }
            yield return new WaitForSeconds(4f);
            // Slots 0, 2 and 3 get hives and slot 1 stays a bare block.
            paredeComTurrets(new int[] { -2, -1, -2, -2 });
            yield return new WaitForSeconds(7f);
            paredeComTurrets(new int[] { 1, -2, -2, 1 });
            yield return new WaitForSeconds(12f);
            // Three satellites are created at the same point with movement and attack behaviours
            // both set to 0.
            for (int x = 0; x < 3; x++)
            {
                Inimigo inimigoTemp = instanciarInimigo(satelite, new Vector2(0f, 16f), true);
                inimigoTemp.GetComponent<InimigoTerranSatelite>().comportamentoMovimento = 0;
                inimigoTemp.GetComponent<InimigoTerranSatelite>().comportamentoAtaque = 0;
            }
            // WaitWhile polls onHold every frame, so the script stalls here until it reads false;
            // this gates each wave on the state kept by the base Level.
            yield return new WaitWhile(() => onHold);
            for (int x = 0; x < 2; x++)
            {
                Inimigo inimigoTemp = instanciarInimigo(satelite, new Vector2(0f, 16f), true);
                inimigoTemp.GetComponent<InimigoTerranSatelite>().comportamentoMovimento = 0;
                inimigoTemp.GetComponent<InimigoTerranSatelite>().comportamentoAtaque = 0;
            }
            for (int x = 0; x < 10; x++)
            {
                yield return new WaitForSeconds(0.3f);
                InstantiateRota(mini, 1, 15f, true);
                yield return new WaitForSeconds(0.3f);
                InstantiateRota(mini, 2, 15f, true);
            }
            yield return new WaitWhile(() => onHold);
            paredeComTurrets(new int[] { 1, 1, 1, 1 });
            yield return new WaitForSeconds(12f);
            // x runs 0 to 18, so x * 2 - 18 places 19 bombs from -18 to 18 in steps of 2 along y =
            // 16.
            for (int x = 0; x < 19; x++)
            {
                instanciarInimigo(bomb, new Vector2((x * 2) - 18, 16f), false);
            }
            yield return new WaitForSeconds(6f);
            // Opens from the centre: one bomb at 0, then a mirrored pair every second at plus and
            // minus 2, 4 and so on up to 16.
            instanciarInimigo(bomb, new Vector2(0f, 16f), false);
            yield return new WaitForSeconds(1f);
            instanciarInimigo(bomb, new Vector2(-2f, 16f), false);
            instanciarInimigo(bomb, new Vector2(2f, 16f), false);
            yield return new WaitForSeconds(1f);
            instanciarInimigo(bomb, new Vector2(-4f, 16f), false);
            instanciarInimigo(bomb, new Vector2(4f, 16f), false);
            yield return new WaitForSeconds(1f);
            instanciarInimigo(bomb, new Vector2(-6f, 16f), false);
            instanciarInimigo(bomb, new Vector2(6f, 16f), false);
            yield return new WaitForSeconds(1f);
            instanciarInimigo(bomb, new Vector2(-8f, 16f), false);
            instanciarInimigo(bomb, new Vector2(8f, 16f), false);
            yield return new WaitForSeconds(1f);
            instanciarInimigo(bomb, new Vector2(-10f, 16f), false);
            instanciarInimigo(bomb, new Vector2(10f, 16f), false);
            yield return new WaitForSeconds(1f);
            instanciarInimigo(bomb, new Vector2(-12f, 16f), false);
            instanciarInimigo(bomb, new Vector2(12f, 16f), false);
            yield return new WaitForSeconds(1f);
            instanciarInimigo(bomb, new Vector2(-14f, 16f), false);
            instanciarInimigo(bomb, new Vector2(14f, 16f), false);
            yield return new WaitForSeconds(1f);
            instanciarInimigo(bomb, new Vector2(-16f, 16f), false);
            instanciarInimigo(bomb, new Vector2(16f, 16f), false);
            yield return new WaitForSeconds(7f);
            {
                // Paired bombs at x = -14 and 14 switched to comportamento 2; the same pair is
                // repeated twice more below.
                Inimigo inimigoTemp = instanciarInimigo(bomb, new Vector2(-14f, 16f), false);
                inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 2;
                inimigoTemp = instanciarInimigo(bomb, new Vector2(14f, 16f), false);
                inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 2;
            }
            yield return new WaitForSeconds(2f);
            for (int x = 0; x < 2; x++)
            {
                // Two satellites with attack behaviour 1, released together with a shielder set to
                // comportamento 1 and a third bomb pair.
                Inimigo inimigoTemp = instanciarInimigo(satelite, new Vector2(0f, 16f), true);
                inimigoTemp.GetComponent<InimigoTerranSatelite>().comportamentoMovimento = 0;
                inimigoTemp.GetComponent<InimigoTerranSatelite>().comportamentoAtaque = 1;
            }
            {
                Inimigo inimigoTemp = instanciarInimigo(shielder, new Vector2(0f, 16f), true);
                inimigoTemp.GetComponent<InimigoTerranShielder>().comportamento = 1;
            }
            {
                Inimigo inimigoTemp = instanciarInimigo(bomb, new Vector2(-14f, 16f), false);
                inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 2;
                inimigoTemp = instanciarInimigo(bomb, new Vector2(14f, 16f), false);
                inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 2;
            }
            yield return new WaitForSeconds(2f);
            {
                Inimigo inimigoTemp = instanciarInimigo(bomb, new Vector2(-14f, 16f), false);
                inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 2;
                inimigoTemp = instanciarInimigo(bomb, new Vector2(14f, 16f), false);
                inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 2;
            }
            yield return new WaitWhile(() => onHold);
            {
                // The destroyer spawns at (14, -28), a y well below the y = 16 used by the other
                // spawns here.
                Inimigo inimigoTemp = instanciarInimigo(destroyer, new Vector2(14f, -28f), true);
            }
            yield return new WaitWhile(() => onHold);
            {
                Inimigo inimigoTemp = instanciarInimigo(armor, new Vector2(0f, 16f), true);
            }
            yield return new WaitWhile(() => onHold);
            // Turns backgroundMovelInf back on, then immediately sends a wall with hives in all
            // four slots.
            background.GetComponent<BGMotherBase>().backgroundMovelInf = true;
            paredeComTurrets(new int[] { -2, -2, -2, -2 });
            yield return new WaitForSeconds(8f);
            // Six spinners in two columns at x = -4 and 4, placed at y = 10, 6 and 2 in pairs half
            // a second apart.
            instanciarInimigo(spinner, new Vector2(-4f, 10f), true);
            instanciarInimigo(spinner, new Vector2(4f, 10f), true);
            yield return new WaitForSeconds(0.5f);
            instanciarInimigo(spinner, new Vector2(-4f, 6f), true);
            instanciarInimigo(spinner, new Vector2(4f, 6f), true);
            yield return new WaitForSeconds(0.5f);
            instanciarInimigo(spinner, new Vector2(-4f, 2f), true);
            instanciarInimigo(spinner, new Vector2(4f, 2f), true);

            {
                // These bombs use comportamento 3 with comecarMovimentando off, and are given a
                // torque of 100 and a straight downward velocity of 4 directly on their
                // Rigidbody2D.
                Inimigo inimigoTemp = instanciarInimigo(bomb, new Vector2(-8f, 20f), true);
                inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 3;
                inimigoTemp.GetComponent<InimigoTerranBomb>().comecarMovimentando = false;
                inimigoTemp.GetComponent<Rigidbody2D>().AddTorque(100f);
                inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -4f);
                inimigoTemp = instanciarInimigo(bomb, new Vector2(8f, 20f), true);
                inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 3;
                inimigoTemp.GetComponent<InimigoTerranBomb>().comecarMovimentando = false;
                inimigoTemp.GetComponent<Rigidbody2D>().AddTorque(100f);
                inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -4f);
                yield return new WaitForSeconds(2f);
                inimigoTemp = instanciarInimigo(bomb, new Vector2(0f, 20f), true);
                inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 3;
                inimigoTemp.GetComponent<InimigoTerranBomb>().comecarMovimentando = false;
                inimigoTemp.GetComponent<Rigidbody2D>().AddTorque(100f);
                inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -4f);
                yield return new WaitForSeconds(1f);
                inimigoTemp = instanciarInimigo(bomb, new Vector2(0f, 20f), true);
                inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 3;
                inimigoTemp.GetComponent<InimigoTerranBomb>().comecarMovimentando = false;
                inimigoTemp.GetComponent<Rigidbody2D>().AddTorque(100f);
                inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -4f);
            }
            yield return new WaitForSeconds(2f);
            for (int x = 0; x < 5; x++)
            {
                yield return new WaitForSeconds(0.3f);
                InstantiateRota(mini, 1, 15f, true);
                yield return new WaitForSeconds(0.3f);
                InstantiateRota(mini, 2, 15f, true);
            }
            // The arguments passed to checkpoint differ per block (1, 4000, 3 here); its return
            // value is yielded, so this coroutine resumes only once the runtime finishes with it.
            yield return checkpoint(1, 4000, 3);
        }

        //checkpoint 1
        if (checkpointNum <= 1)
        {
            // Only true when the run started here, skipping checkpoint 0; preWarm is then called
            // once and the flag set.
            if (lateraisJaSpawnadas == false)
            {
                background.GetComponent<BGMotherBase>().preWarm();
                lateraisJaSpawnadas = true;
            }

            yield return new WaitForSeconds(2f);
            {
                // A shielder with comportamento 0 and four satellites all appear at (0, 16); the
                // two armors follow only after onHold clears.
                Inimigo inimigoTemp = instanciarInimigo(shielder, new Vector2(0f, 16f), true);
                inimigoTemp.GetComponent<InimigoTerranShielder>().comportamento = 0;
                for (int x = 0; x < 4; x++)
                {
                    inimigoTemp = instanciarInimigo(satelite, new Vector2(0f, 16f), true);
                    inimigoTemp.GetComponent<InimigoTerranSatelite>().comportamentoMovimento = 0;
                    inimigoTemp.GetComponent<InimigoTerranSatelite>().comportamentoAtaque = 0;
                }
                yield return new WaitWhile(() => onHold);
                inimigoTemp = instanciarInimigo(armor, new Vector2(0f, 16f), true);
                inimigoTemp = instanciarInimigo(armor, new Vector2(0f, 16f), true);
            }
            yield return new WaitWhile(() => onHold);
            yield return new WaitForSeconds(2f);
            // Each satellite here waits for onHold to clear plus one second before the next, so
            // they arrive one at a time; the loop after it spawns three more every 0.5 s without
            // waiting.
            for (int x = 0; x < 3; x++)
            {
                Inimigo inimigoTemp = instanciarInimigo(satelite, new Vector2(0f, 16f), true);
                inimigoTemp.GetComponent<InimigoTerranSatelite>().comportamentoMovimento = 2;
                inimigoTemp.GetComponent<InimigoTerranSatelite>().comportamentoAtaque = 2;
                yield return new WaitWhile(() => onHold);
                yield return new WaitForSeconds(1f);
            }
            yield return new WaitForSeconds(1f);
            for (int x = 0; x < 3; x++)
            {
                Inimigo inimigoTemp = instanciarInimigo(satelite, new Vector2(0f, 16f), true);
                inimigoTemp.GetComponent<InimigoTerranSatelite>().comportamentoMovimento = 2;
                inimigoTemp.GetComponent<InimigoTerranSatelite>().comportamentoAtaque = 2;
                yield return new WaitForSeconds(0.5f);
            }
            yield return new WaitWhile(() => onHold);
            {
                // Same spawn point as the earlier destroyer, at (14, -28).
                Inimigo inimigoTemp = instanciarInimigo(destroyer, new Vector2(14f, -28f), true);
            }
            yield return new WaitForSeconds(4f);
            paredeComTurrets(new int[] { -1, -1, -1, -1 });
            yield return new WaitForSeconds(9f);
            paredeComTurrets(new int[] { -1, -1, -1, -1 });
            yield return new WaitWhile(() => onHold);
            {
                // These bombs fall at 1.5 units per second with obstacle collision and
                // comecarMovimentando off, while DOMoveX sweeps them to x = 17 over 3 s and back
                // forever (SetLoops -1 with Yoyo), eased in and out on a sine curve.
                Inimigo inimigoTemp = instanciarInimigo(bomb, new Vector2(-17f, 16f), true);
                inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 4;
                inimigoTemp.GetComponent<InimigoTerranBomb>().comecarMovimentando = false;
                inimigoTemp.GetComponent<InimigoTerranBomb>().colisaoComObstaculos = false;
                inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -1.5f);
                inimigoTemp.transform.DOMoveX(17f, 3f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
            }
            yield return new WaitForSeconds(4f);
            {
                Inimigo inimigoTemp = instanciarInimigo(bomb, new Vector2(-17f, 16f), true);
                inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 4;
                inimigoTemp.GetComponent<InimigoTerranBomb>().comecarMovimentando = false;
                inimigoTemp.GetComponent<InimigoTerranBomb>().colisaoComObstaculos = false;
                inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -1.5f);
                inimigoTemp.transform.DOMoveX(17f, 3f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
            }
            yield return new WaitForSeconds(4f);
            {
                Inimigo inimigoTemp = instanciarInimigo(bomb, new Vector2(-17f, 16f), true);
                inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 4;
                inimigoTemp.GetComponent<InimigoTerranBomb>().comecarMovimentando = false;
                inimigoTemp.GetComponent<InimigoTerranBomb>().colisaoComObstaculos = false;
                inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -1.5f);
                inimigoTemp.transform.DOMoveX(17f, 3f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
            }
            yield return new WaitForSeconds(4f);
            {
                Inimigo inimigoTemp = instanciarInimigo(bomb, new Vector2(-17f, 16f), true);
                inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 4;
                inimigoTemp.GetComponent<InimigoTerranBomb>().comecarMovimentando = false;
                inimigoTemp.GetComponent<InimigoTerranBomb>().colisaoComObstaculos = false;
                inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -1.5f);
                inimigoTemp.transform.DOMoveX(17f, 3f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);

                // Mirror of the bomb above: it starts at x = 17 and sweeps to -17, so the two
                // cross while falling.
                inimigoTemp = instanciarInimigo(bomb, new Vector2(17f, 16f), true);
                inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 4;
                inimigoTemp.GetComponent<InimigoTerranBomb>().comecarMovimentando = false;
                inimigoTemp.GetComponent<InimigoTerranBomb>().colisaoComObstaculos = false;
                inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -1.5f);
                inimigoTemp.transform.DOMoveX(-17f, 3f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
            }
            yield return new WaitForSeconds(8f);
            {
                Inimigo inimigoTemp = instanciarInimigo(shielder, new Vector2(0f, 16f), true);
                inimigoTemp.GetComponent<InimigoTerranShielder>().comportamento = 1;
            }
            yield return new WaitForSeconds(2f);
            // Each of the 20 rounds sends three minis at once on routes 1, 2 and 6, then waits 0.3
            // s, for 60 minis over about 6 s.
            for (int x = 0; x < 20; x++)
            {
                InstantiateRota(mini, 1, 15f, true);
                InstantiateRota(mini, 2, 15f, true);
                InstantiateRota(mini, 6, 13f, true);
                yield return new WaitForSeconds(0.3f);
            }
            yield return new WaitWhile(() => onHold);
            yield return new WaitForSeconds(2f);
            // Five single-turret walls three seconds apart with the turret in varying slots and
            // attack behaviours, then a wall of one turret with attack 2 and three hives.
            paredeComTurrets(new int[] { -1, 0, -1, -1 });
            yield return new WaitForSeconds(3f);
            paredeComTurrets(new int[] { 1, -1, -1, -1 });
            yield return new WaitForSeconds(3f);
            paredeComTurrets(new int[] { -1, 2, -1, -1 });
            yield return new WaitForSeconds(3f);
            paredeComTurrets(new int[] { -1, -1, -1, 1 });
            yield return new WaitForSeconds(3f);
            paredeComTurrets(new int[] { -1, -1, -1, 2 });
            yield return new WaitForSeconds(3f);
            paredeComTurrets(new int[] { 2, -2, -2, -2 });
            yield return new WaitForSeconds(10f);
            yield return checkpoint(2, 6000, 4);
        }

        //checkpoint 2
        if (checkpointNum <= 2)
        {
            if (lateraisJaSpawnadas == false)
            {
                background.GetComponent<BGMotherBase>().preWarm();
                lateraisJaSpawnadas = true;
            }
            // Ten caution marks from x = -18 to 18 in steps of 4 at y = 11, one every 0.2 s,
            // before the bomb field starts.
            for (int x = 0; x < 10; x++)
            {
                VFX.instance.CautionMark(new Vector2((x * 4) - 18, 11f));
                yield return new WaitForSeconds(0.2f);
            }
            yield return new WaitForSeconds(1f);
            // Twenty-four rows, one every 3 s, of 13 bombs each at x = -18 to 18 in steps of 3,
            // for 312 bombs in total.
            for (int x = 0; x < 24; x++)
            {
                for (int y = 0; y < 13; y++)
                {
                    Inimigo inimigoTemp = instanciarInimigo(bomb, new Vector2((y * 3) - 18, 16f), false);
                    // Each bomb gets the extended arena bounds and never-destroy-at-bounds flags
                    // and has obstacle collision and comecarMovimentando turned off, so only the
                    // velocity and torque set below move it.
                    inimigoTemp.extenderLimitesDeArena = true;
                    inimigoTemp.limitesDeArenaNuncaDestruir = true;
                    inimigoTemp.colisaoComObstaculos = false;
                    inimigoTemp.GetComponent<InimigoTerranBomb>().comecarMovimentando = false;
                    // Each branch draws a new random number: comportamento 2 with chance 1/20,
                    // otherwise 3 with chance 1/20 (0.95 x 0.05, about 4.75 % overall), otherwise
                    // 4 with chance 1/40 (about 2.3 % overall); the rest keep the prefab's value.
                    if (UnityEngine.Random.Range(0, 20) == 0)
                    {
                        inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 2;
                    }
                    else if (UnityEngine.Random.Range(0, 20) == 0)
                    {
                        inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 3;
                    }
                    else if (UnityEngine.Random.Range(0, 40) == 0)
                    {
                        inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 4;
                    }
                    // A slow fall of 0.9 units per second plus a random spin impulse between -1
                    // and 1.
                    inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -0.9f);
                    inimigoTemp.GetComponent<Rigidbody2D>().AddTorque(UnityEngine.Random.Range(-1f, 1f), ForceMode2D.Impulse);
                }
                yield return new WaitForSeconds(3f);
            }
            yield return new WaitForSeconds(6f);
            // Halts every listed enemy on layer 14 that has a Rigidbody2D; ones without one are
            // skipped by the component check.
            for (int x = 0; x < GM.instance.ListaInimigos.Count; x++)
            {
                if (GM.instance.ListaInimigos[x].gameObject.layer == 14)
                {
                    if (GM.instance.ListaInimigos[x].GetComponent<Rigidbody2D>())
                    {
                        GM.instance.ListaInimigos[x].GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
                    }
                }
            }
            yield return new WaitForSeconds(3f);
            // Three seconds after the halt, the same set is sent upward at 4 units per second.
            for (int x = 0; x < GM.instance.ListaInimigos.Count; x++)
            {
                if (GM.instance.ListaInimigos[x].gameObject.layer == 14)
                {
                    if (GM.instance.ListaInimigos[x].GetComponent<Rigidbody2D>())
                    {
                        GM.instance.ListaInimigos[x].GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 4f);
                    }
                }
            }
            yield return new WaitForSeconds(22f);
            // After 22 more seconds every listed enemy still on layer 14 is destroyed before the
            // checkpoint is reached.
            for (int x = 0; x < GM.instance.ListaInimigos.Count; x++)
            {
                if (GM.instance.ListaInimigos[x].gameObject.layer == 14)
                {
                    Destroy(GM.instance.ListaInimigos[x].gameObject);
                }
            }
            yield return checkpoint(3, 3500, 2);
        }

        // A run that starts directly at the boss still gets the single preWarm call.
        if (lateraisJaSpawnadas == false)
        {
            background.GetComponent<BGMotherBase>().preWarm();
            lateraisJaSpawnadas = true;
        }
        yield return new WaitWhile(() => onHold);
        // Yields on iniciarBossFight with the boss title before any boss object is spawned.
        yield return iniciarBossFight("The Dark Old Sun");
        // The container spawns at y = 25 and DOMoveY glides it down to 8.6 over 6 s; the script
        // then waits on onHold before the second phase.
        Inimigo bossTemp = instanciarInimigo(DOSContainer, new Vector2(0f, 25f), true);
        bossTemp.transform.DOMoveY(8.6f, 6f);
        yield return new WaitWhile(() => onHold);
        // Second phase: boss music at volume 0.5, the background's side pieces are stopped and
        // destroyed, and the main boss appears at (0, 11).
        SFX.instance.tocarMusica(SFX.instance.musicaBoss, 0.5f, 0f, 0f);
        background.GetComponent<BGMotherBase>().pararEDestruirLaterais();
        instanciarInimigo(darkOldSun, new Vector2(0f, 11f), true);
        yield return new WaitWhile(() => onHold);
    }

    /// <summary>
    /// Expects at least four entries, one per slot; a shorter array throws IndexOutOfRangeException
    /// in the loop.
    /// </summary>
    void paredeComTurrets(int[] comportamentoTurrets)
    {
        // Four fixed x positions across the top at y = 17, indexed in the same order as
        // comportamentoTurrets.
        Vector2[] posicoes =
            { new Vector2(-16.9f, 17f), new Vector2(-5.56f, 17f), new Vector2(5.89f, 17f), new Vector2(16.98f, 17f) };

        for (int x = 0; x < 4; x++)
        {
            // Every slot always gets a block, whatever its value.
            Inimigo blocoTemp = instanciarInimigo(bloco, posicoes[x], false);
            // A value of 0 or more adds a turret whose comportamentoAtaque is that value; -2 adds
            // a hive; -1 or any other negative leaves a bare block. For example {1, -2, -2, 1}
            // gives turrets with attack 1 at both ends and hives in the two middle slots.
            if (comportamentoTurrets[x] >= 0)
            {
                Inimigo turretTemp = instanciarInimigo(turret, posicoes[x], false);
                // The turret is linked to its block, and destruirVinculoAoMorrer is set false on
                // that link.
                turretTemp.GetComponent<InimigoTerranTurret>().criarVinculo(blocoTemp);
                turretTemp.GetComponent<InimigoTerranTurret>().comportamentoAtaque = comportamentoTurrets[x];
                turretTemp.GetComponent<InimigoTerranTurret>().destruirVinculoAoMorrer = false;
            }
            else if (comportamentoTurrets[x] == -2)
            {
                Inimigo hiveTemp = instanciarInimigo(hive, posicoes[x], false);
                // The hive is linked to its block the same way, also with destruirVinculoAoMorrer
                // set false.
                hiveTemp.GetComponent<ObstaculoTerranHive>().criarVinculo(blocoTemp);
                hiveTemp.GetComponent<ObstaculoTerranHive>().destruirVinculoAoMorrer = false;
            }
        }
    }
}
