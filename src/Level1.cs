/*
 * Scripts the first stage as a single coroutine, spawn, which places enemy waves through the base
 * Level helpers instanciarInimigo and InstantiateRota and, between waves, waits on the inherited
 * onHold flag. That flag stays true while the base class's held-enemy list is non-empty, and
 * holdOuSec also clears it when its timer runs out. checkpointNum picks where the script starts.
 * At 0 or below it runs from the opening wave through phase two to the boss. At 1 it starts at
 * phase two. At 2 or more it goes straight to the boss. R_spawnMini runs beside spawn and shares
 * the spawnMiniContinuar flag with it.
 */
using Assets.Plugins.Smart2DWaypoints.Scripts;
using System.Collections;
using UnityEngine;

public class Level1 : Level
{
    /// <summary>
    /// Prefab references cloned by spawn; the Level1 enemy types are passed straight to the base
    /// helpers, which accept any Inimigo.
    /// </summary>
    public InimigoTerranMini inimigoMini;
    public InimigoTerranSpinner inimigoSpinner;
    public InimigoTerranLaserWall laserWall;
    public InimigoTerranCannon inimigoSpinnerCannon;
    public InimigoTerranBomb inimigoBomb;
    public ObstaculoBigCrystal bigCrystal;
    public Boss1 boss1;
    public Boss1CoreInimigo core;

    public BGPlataforma bgPlataforma;

    /// <summary>
    /// Shared stop flag between spawn and R_spawnMini: R_spawnMini sets it true on entry and spawn
    /// clears it to end the stream.
    /// </summary>
    bool spawnMiniContinuar;
    GameObject gTemp;
    /// <summary>
    /// Scratch reference to the most recently placed enemy, reused so each spawn can be tweaked
    /// right after creation.
    /// </summary>
    Inimigo inimigoTemp;
    /// <summary>
    /// Records whether the level music has started, so a run that skips phase one still starts it
    /// exactly once further down.
    /// </summary>
    bool musicaTocando;

    void Start()
    {
        // Only the background is set up here; the wave script in spawn is not started by this
        // method.
        initLevel();

    }

    /// <summary>
    /// Streams minis along a route, one per second, until spawnMiniContinuar is cleared. The flag
    /// is checked before the one-second wait, so clearing it mid-wait still lets one more mini
    /// appear before the loop exits.
    /// </summary>
    public IEnumerator R_spawnMini(int rota = 10, float velocidade = 10)
    {
        spawnMiniContinuar = true;
        while (true)
        {
            if (!spawnMiniContinuar)
                break;
            yield return new WaitForSeconds(1);
            // Passes colocarEmHold false, so streamed minis never hold the stage; the WaitWhile in
            // spawn waits only on the held enemy it is paired with.
            var terranMiniTemp = InstantiateRota(inimigoMini, rota, velocidade,false);
            // Stream minis get tiroCooldown 10 and drop no money.
            terranMiniTemp.GetComponent<InimigoTerranMini>().tiroCooldown = 10;
            terranMiniTemp.dropDinheiroQtd = 0;
        }
    }


   public override IEnumerator spawn()
    {
        // Opening section; a fresh run (checkpointNum 0) also satisfies the later checkpointNum <=
        // 1 test, so it flows on into phase two in the same pass.
        if (checkpointNum <= 0)//init level
        {
            // Yielding the R_animar enumerator makes spawn wait for the platform animation to
            // finish before music and enemies start.
            gTemp = Instantiate(bgPlataforma.gameObject, new Vector2(0, -6.5f), Quaternion.identity); yield return gTemp.GetComponent<BGPlataforma>().R_animar();
            SFX.instance.tocarMusica(musica, 1, 3);
            musicaTocando = true;
            // Minis placed at the UpOut marker are given a downward impulse of 3 so they drift
            // into view instead of staying off-screen.
            inimigoTemp = instanciarInimigo(inimigoMini, MARCADORES.instance.UpOut.position, true); inimigoTemp.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -3), ForceMode2D.Impulse);
            yield return new WaitForSeconds(1);
            inimigoTemp = instanciarInimigo(inimigoMini, new Vector2(-2, 0) + (Vector2)MARCADORES.instance.UpOut.position, true); inimigoTemp.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -3), ForceMode2D.Impulse);
            inimigoTemp = instanciarInimigo(inimigoMini, new Vector2(2, 0) + (Vector2)MARCADORES.instance.UpOut.position, true); inimigoTemp.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -3), ForceMode2D.Impulse);


            // Blocks until every held enemy has left the held list, which is the wave gate used
            // throughout this method.
            yield return new WaitWhile(() => onHold);

            for (int i = 0; i < 3; i++)
            {
                yield return new WaitForSeconds(0.5f);
                // Route indices select entries in GM.instance.rotas; InstantiateRota starts the
                // mini at the route's first child and moves it kinematically at speed 10.
                InstantiateRota(inimigoMini, 1, 10, true);
            }
            yield return new WaitForSeconds(2f);
            for (int i = 0; i < 3; i++)
            {
                yield return new WaitForSeconds(0.5f);
                InstantiateRota(inimigoMini, 2, 10, true);
            }
            yield return new WaitWhile(() => onHold);

            instanciarInimigo(inimigoSpinner, new Vector2(-10, 10), true);
            instanciarInimigo(inimigoSpinner, new Vector2(10, 10), true);
            // Continues when the held list empties or after 10 seconds, whichever comes first; on
            // timeout the list is cleared, so survivors stop blocking later waves.
            yield return holdOuSec(10f);


            for (int i = 0; i < 6; i++)
            {
                yield return new WaitForSeconds(0.3f);
                InstantiateRota(inimigoMini, 4, 10, true);
            }

            yield return new WaitWhile(() => onHold);

            instanciarInimigo(inimigoSpinnerCannon, new Vector2(0, 16), true);

            yield return new WaitWhile(() => onHold);
            yield return new WaitWhile(() => onHold);
            for (int i = 0; i < 6; i++)
            {
                yield return new WaitForSeconds(0.3f);
                InstantiateRota(inimigoMini, 0, 8, true);
            }
            yield return new WaitWhile(() => onHold);
            // The wait after this spinner is a fixed 5 seconds, not a hold, so the bombs arrive
            // even if the spinner is still alive.
            instanciarInimigo(inimigoSpinner, new Vector2(0, 10), true); yield return new WaitForSeconds(5f);
            instanciarInimigo(inimigoBomb, new Vector2(10, 14), true); instanciarInimigo(inimigoBomb, new Vector2(-10, 14), true);
            yield return holdOuSec(10f);
            // Five passes spawn two minis each, ten in total, on routes 1 and 2 at speed 6.
            for (int i = 0; i < 5; i++)
            {
                yield return new WaitForSeconds(0.7f);
                InstantiateRota(inimigoMini, 1, 6, true);
                InstantiateRota(inimigoMini, 2, 6, true);
            }
            instanciarInimigo(inimigoBomb, new Vector2(0, 14), true); yield return new WaitForSeconds(3f);
            instanciarInimigo(inimigoBomb, new Vector2(0, 14), true);
            yield return holdOuSec(10f);
            for (int i = 0; i < 3; i++)
            {
                yield return new WaitForSeconds(0.7f);
                InstantiateRota(inimigoMini, 4, 2, true);
                InstantiateRota(inimigoMini, 5, 2, true);
            }
            yield return new WaitForSeconds(6f);
            instanciarInimigo(inimigoBomb, new Vector2(-12, 14), true); instanciarInimigo(inimigoBomb, new Vector2(12, 14), true);
            yield return holdOuSec(10f);
            instanciarInimigo(inimigoSpinnerCannon, new Vector2(10, 16), true); instanciarInimigo(inimigoSpinnerCannon, new Vector2(-10, 16), true);
            yield return new WaitWhile(() => onHold);
         
            // The crystal starts at the RightUpOut marker with velocity (-10, -5), so it crosses
            // the screen down and to the left.
            inimigoTemp = instanciarInimigo(bigCrystal, MARCADORES.instance.RightUpOut.position, true); inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(-10, -5) ;
            yield return new WaitWhile(() => onHold);


            // Ten passes at 0.6-second spacing put twenty minis on routes 7 and 8.
            for (int i = 0; i < 10; i++)
            {
                yield return new WaitForSeconds(0.6f);
                InstantiateRota(inimigoMini, 7, 4, true);
                InstantiateRota(inimigoMini, 8, 4, true);
            }
            yield return new WaitWhile(() => onHold);
            instanciarInimigo(laserWall, new Vector2(0, 20), true); yield return new WaitWhile(() => onHold);
            for (int i = 0; i < 3; i++)
            {
                yield return new WaitForSeconds(0.6f);
                InstantiateRota(inimigoMini, 1, 4, true);
                InstantiateRota(inimigoMini, 2, 4, true);
            }
            for (int i = 0; i < 2; i++)
            {
                yield return new WaitForSeconds(0.6f);
                InstantiateRota(inimigoMini, 4, 4, true);
                InstantiateRota(inimigoMini, 5, 4, true);
            }
            // Six spinners in a triangle, with rows at y 9, 4 and 0, get the longest timeout in
            // the level, 40 seconds.
            yield return new WaitWhile(() => onHold); instanciarInimigo(inimigoSpinner, new Vector2(-20, 9), true);
            instanciarInimigo(inimigoSpinner, new Vector2(20, 9), true); instanciarInimigo(inimigoSpinner, new Vector2(0, 9), true);
            instanciarInimigo(inimigoSpinner, new Vector2(-10, 4), true); instanciarInimigo(inimigoSpinner, new Vector2(10, 4), true);
            instanciarInimigo(inimigoSpinner, new Vector2(0, 0), true);
            yield return holdOuSec(40f);
            // Three laser walls at 2-second spacing, all entering from y 20.
            instanciarInimigo(laserWall, new Vector2(0, 20), true);
            yield return new WaitForSeconds(2f);
            instanciarInimigo(laserWall, new Vector2(0, 20), true);
            yield return new WaitForSeconds(2f);
            instanciarInimigo(laserWall, new Vector2(0, 20), true);
            yield return new WaitWhile(() => onHold);
            yield return new WaitForSeconds(4f);
            // The checkpoint object is itself a held enemy, so spawn only reaches phase two after
            // it has been cleared; it carries checkpoint 1 with a drop of 250 money and 1 life.
            yield return checkpoint(1,250,1);
        }
        //phase2
        if (checkpointNum <= 1)
        {
            // Music starts here only when phase one was skipped by loading checkpoint 1.
            if (!musicaTocando)
            {
                SFX.instance.tocarMusica(musica, 1, 3);
                musicaTocando = true;
            }
           yield return new WaitForSeconds(2f);
            for (int i = 0; i < 8; i++)
            {
                // Eight rows step down by 3 from y 7: i = 0 gives y 7 and i = 7 gives y -14. Each
                // row places a pair at x ±25 moving inward and upward, with transform.up set to
                // the velocity so each sprite faces its direction of travel.
                inimigoTemp = instanciarInimigo(inimigoMini, new Vector2(-25, 7 - (i * 3)), true); inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(4, 2);
                inimigoTemp.transform.up = inimigoTemp.GetComponent<Rigidbody2D>().velocity;
                inimigoTemp = instanciarInimigo(inimigoMini, new Vector2(25, 7 - (i * 3)), true); inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(-4, 2);
                inimigoTemp.transform.up = inimigoTemp.GetComponent<Rigidbody2D>().velocity;
            }
            yield return new WaitWhile(() => onHold);
            // Seven bombs in this phase drop at velocity (0, -7) with comportamento 3,
            // comecarMovimentando false and vidaBarreira 20. They are released in four timed
            // groups: x ±15, then ±20 after 5 seconds, ±10 after 1 more, and 0 after 1 more.
            inimigoTemp = instanciarInimigo(inimigoBomb, new Vector3(15, 15), true); inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 3; inimigoTemp.GetComponent<InimigoTerranBomb>().comecarMovimentando = false;
            inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -7); inimigoTemp.GetComponent<InimigoTerranBomb>().vidaBarreira = 20;
            inimigoTemp = instanciarInimigo(inimigoBomb, new Vector3(-15, 15), true); inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 3; inimigoTemp.GetComponent<InimigoTerranBomb>().comecarMovimentando = false;
            inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -7); inimigoTemp.GetComponent<InimigoTerranBomb>().vidaBarreira = 20;
            instanciarInimigo(inimigoSpinner, new Vector2(-20, 10), true);
            instanciarInimigo(inimigoSpinner, new Vector2(-10, 10), true);
            instanciarInimigo(inimigoSpinner, new Vector2(0, 10), true);
            instanciarInimigo(inimigoSpinner, new Vector2(10, 10), true);
            instanciarInimigo(inimigoSpinner, new Vector2(20, 10), true);
            yield return new WaitForSeconds(5f);
            inimigoTemp = instanciarInimigo(inimigoBomb, new Vector3(-20, 15), true); inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 3; inimigoTemp.GetComponent<InimigoTerranBomb>().comecarMovimentando = false;
            inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -7); inimigoTemp.GetComponent<InimigoTerranBomb>().vidaBarreira = 20;
            inimigoTemp = instanciarInimigo(inimigoBomb, new Vector3(20, 15), true); inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 3; inimigoTemp.GetComponent<InimigoTerranBomb>().comecarMovimentando = false;
            inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -7); inimigoTemp.GetComponent<InimigoTerranBomb>().vidaBarreira = 20;
            yield return new WaitForSeconds(1);
            inimigoTemp = instanciarInimigo(inimigoBomb, new Vector3(-10, 15), true); inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 3; inimigoTemp.GetComponent<InimigoTerranBomb>().comecarMovimentando = false;
            inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -7); inimigoTemp.GetComponent<InimigoTerranBomb>().vidaBarreira = 20;
            inimigoTemp = instanciarInimigo(inimigoBomb, new Vector3(10, 15), true); inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 3; inimigoTemp.GetComponent<InimigoTerranBomb>().comecarMovimentando = false;
            inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -7); inimigoTemp.GetComponent<InimigoTerranBomb>().vidaBarreira = 20;
            yield return new WaitForSeconds(1);
            inimigoTemp = instanciarInimigo(inimigoBomb, new Vector3(0, 15), true); inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 3; inimigoTemp.GetComponent<InimigoTerranBomb>().comecarMovimentando = false;
            inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -7); inimigoTemp.GetComponent<InimigoTerranBomb>().vidaBarreira = 20;
            yield return new WaitWhile(() => onHold);
            // Green-tinted cannon with 50 vida, a 400 money drop and comportamento 2; it is the
            // only held spawn while the unheld mini stream on route 10 runs.
            inimigoTemp = instanciarInimigo(inimigoSpinnerCannon, new Vector2(0, 16), true); inimigoTemp.GetComponent<SpriteRenderer>().color = Color.green;
            inimigoTemp.vida = 50; inimigoTemp.dropDinheiroQtd = 400;
            inimigoTemp.GetComponent<InimigoTerranCannon>().comportamento = 2;
            StartCoroutine(R_spawnMini(10, 10));
            yield return new WaitWhile(() => onHold);
            // Stops the route-10 stream once the cannon wave is cleared; at most one more mini can
            // still appear.
            spawnMiniContinuar = false;
            instanciarInimigo(inimigoSpinner, new Vector2(-21, 0), true);
            instanciarInimigo(inimigoSpinner, new Vector2(21, 0), true);
            yield return new WaitForSeconds(2);
            instanciarInimigo(laserWall, new Vector2(0, 20), true); yield return new WaitForSeconds(3);
            // No colocarEmHold argument is given, so the default of true applies and this wall is
            // held like the one before it.
            instanciarInimigo(laserWall, new Vector2(0, 20));
            yield return holdOuSec(15f);
            // Bombs are placed relative to the marker transforms, offset 10 units inward from the
            // left and right upper spawn points.
            instanciarInimigo(inimigoBomb, MARCADORES.instance.LeftUpOut.position + new Vector3(10, 0),true); instanciarInimigo(inimigoBomb, MARCADORES.instance.RightUpOut.position + new Vector3(-10, 0), true);
            yield return new WaitForSeconds(3);
            inimigoTemp = instanciarInimigo(inimigoBomb, MARCADORES.instance.UpOut.position, true); inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 1;
            yield return holdOuSec(10f);
            inimigoTemp = instanciarInimigo(inimigoBomb, MARCADORES.instance.LeftUpOut.position + new Vector3(8, 0), true); inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 1;
            inimigoTemp = instanciarInimigo(inimigoBomb, MARCADORES.instance.RightUpOut.position + new Vector3(-8, 0), true); inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 1;
            yield return new WaitForSeconds(1);
            inimigoTemp = instanciarInimigo(inimigoBomb, MARCADORES.instance.LeftUpOut.position + new Vector3(15, 0), true); inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 1;
            inimigoTemp = instanciarInimigo(inimigoBomb, MARCADORES.instance.RightUpOut.position + new Vector3(-15, 0), true); inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 1;
            yield return new WaitForSeconds(1);
            inimigoTemp = instanciarInimigo(inimigoBomb, MARCADORES.instance.UpOut.position, true); inimigoTemp.GetComponent<InimigoTerranBomb>().comportamento = 1;
            for (int i = 0; i < 10; i++)
            {
                yield return new WaitForSeconds(1);
                // Uses the default colocarEmHold of true, so each of these ten minis must also be
                // cleared before the next wait ends.
                InstantiateRota(inimigoMini, 4, 5);
            }
            yield return new WaitWhile(() => onHold);
            // Spinner set to comportamento 1 with 25 vida and a 190 money drop; a faster unheld
            // mini stream on route 11 at speed 15 runs while it lives.
            inimigoTemp = instanciarInimigo(inimigoSpinner, new Vector2(0, 5f), true); inimigoTemp.GetComponent<InimigoTerranSpinner>().comportamento = 1;
            inimigoTemp.GetComponent<InimigoTerranSpinner>().vida = 25; inimigoTemp.dropDinheiroQtd = 190;
            StartCoroutine(R_spawnMini(11, 15));
            yield return new WaitWhile(() => onHold);
            spawnMiniContinuar = false;
            yield return new WaitForSeconds(4);
            // Second checkpoint, numbered 2, with a drop of 500 money and 2 lives; loading it
            // skips both sections above.
            yield return checkpoint(2, 500, 2);
        }

        // Covers a start from checkpoint 2 or higher, where neither section above ran and no music
        // has started.
        if (!musicaTocando)
        {
            SFX.instance.tocarMusica(musica, 1, 3);
            musicaTocando = true;
        }

        //boss fight
        yield return iniciarBossFight("Nucleus");
        // The boss and then the core are each held, so the core appears only after the boss has
        // been cleared.
        inimigoTemp = instanciarInimigo(boss1, new Vector2(0, 22), true);
        yield return new WaitWhile(() => onHold);

        inimigoTemp = instanciarInimigo(core, new Vector2(0, 5), true);
        yield return new WaitWhile(() => onHold);

        // Reached only after the core is cleared, which ends the level.
        GM.instance.endLevel(false, true);
    }
}
