/*
 * Runs the third level as one long coroutine. spawn, inherited from Level, steps through timed
 * enemy waves and waits on onHold between stages. It calls checkpoint after the first and second
 * sections, so a run that resumes with a higher checkpointNum skips the earlier sections. Helper
 * coroutines run alongside it: R_ondaDePeixes streams fish until peixesON is cleared, ondaAliens
 * fires pairs of sine-path aliens after an edge warning, acidoAleatorio launches acid missiles,
 * and alienArena with invocarArena keeps four 75-slot groups of arena aliens stocked and lets them
 * go. Difficulty 2 in GM.instance.dificuldade raises counts, shortens gaps and adds the acid
 * missiles, and the level ends with two boss enemies followed by GM.instance.endLevel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Level supplies initLevel, instanciarInimigo, onHold, checkpoint, checkpointNum and the
/// boss-fight helpers used here; this class decides what spawns, where and when.
/// </summary>
public class Level3 : Level
{
    /// <summary>
    /// Enemy prefabs cloned by the spawn routines, mostly through instanciarInimigo; alienPequeno
    /// is also cloned with Instantiate directly, in the alien rain of the fish section and in
    /// ondaAliens.
    /// </summary>
    public InimigoAlienPequeno alienPequeno;
    public InimigoAlienMedio alienMedio;
    public InimigoAlienGrande alienGrande;
    public ObstaculoBlob blob;
    public InimigoAlienMother alienMother;
    public InimigoAlienPeixe peixe;
    public InimigoAlienPeixeGigante peixeGigante;
    /// <summary>
    /// Keeps R_ondaDePeixes running: that coroutine sets it true when it starts, and spawn clears
    /// it after the first giant fish, which ends the stream at the next check.
    /// </summary>
    private bool peixesON;

    //boss
    public InimigoBossSerpente serpente;
    /// <summary>
    /// The bosses are spawned one after the other once both earlier sections are done; tiroAcido is
    /// the missile prefab that acidoAleatorio clones.
    /// </summary>
    public InimigoBossCelula celula;
    public TiroInimigoMissilAcido tiroAcido;

    /// <summary>
    /// The two x positions, just past the left and right edges, that fish spawn from; indexed with
    /// Random.Range(0, 2), whose integer upper bound is exclusive, so each side has an equal
    /// chance.
    /// </summary>
    private int[] direcoes = { -24, 24 };

    /// <summary>
    /// Slot arrays for the four arena groups, filled by invocarArena and read by alienArena. A slot
    /// counts as free when it compares equal to null, which with Unity's overloaded equality
    /// includes a destroyed alien, so up to 300 arena aliens can exist at once.
    /// </summary>
    private InimigoAlienPequeno[] grupoArena1 = new InimigoAlienPequeno[75];
    private InimigoAlienPequeno[] grupoArena2 = new InimigoAlienPequeno[75];
    private InimigoAlienPequeno[] grupoArena3 = new InimigoAlienPequeno[75];
    private InimigoAlienPequeno[] grupoArena4 = new InimigoAlienPequeno[75];

    /// <summary>
    /// Holds the same enumerator that was passed to StartCoroutine, so it can be passed to
    /// StopCoroutine later; it is assigned only on difficulty 2, and the stop call is guarded by
    /// the same check.
    /// </summary>
    private IEnumerator R_acidoAleatorio;

    /// <summary>
    /// All setup is left to the inherited initLevel.
    /// </summary>
    void Start()
    {
        initLevel();
    }

    /// <summary>
    /// Main level script. Each stage is a burst of spawns separated by fixed waits or by WaitWhile
    /// on onHold, which blocks until the flag is false. The first section runs only when
    /// checkpointNum &lt;= 0 and the fish section only when it is &lt;= 1, so resuming at
    /// checkpoint 1 starts with the fish and resuming at 2 or later goes straight to the boss
    /// fight.
    /// </summary>
    public override IEnumerator spawn()
    {
        // Defers the first step to the end of the frame in which the coroutine started.
        yield return new WaitForEndOfFrame();

        SFX.instance.tocarMusica(musica, 0.6f, 3f);

        Inimigo inimigoTemp;

        // First section: small aliens entering from the sides, falling blobs, three alien rains,
        // blobs from the sides and finally an alien mother.
        if (checkpointNum <= 0)
        {

            yield return new WaitForSeconds(6);

            //grupos de surgir da tela lentamente
            inimigoTemp = instanciarInimigo(alienPequeno, new Vector2(23, 11), true);
            // comportamentoSurgir selects the alien's entry mode: 1 is used for these side entries
            // at x = ±23, 0 for the rains dropped from y = 17, 2 for the sine waves and 4 for the
            // arena.
            inimigoTemp.GetComponent<InimigoAlienPequeno>().comportamentoSurgir = 1;
            // Holds the sequence until onHold is false, so the pacing depends on that flag as well
            // as on the timers.
            yield return new WaitWhile(() => onHold);

            inimigoTemp = instanciarInimigo(alienPequeno, new Vector2(-23, 11), true);
            inimigoTemp.GetComponent<InimigoAlienPequeno>().comportamentoSurgir = 1;
            yield return new WaitForSeconds(0.5f);

            inimigoTemp = instanciarInimigo(alienPequeno, new Vector2(-23, 9), true);
            inimigoTemp.GetComponent<InimigoAlienPequeno>().comportamentoSurgir = 1;
            yield return new WaitForSeconds(0.5f);

            inimigoTemp = instanciarInimigo(alienPequeno, new Vector2(-23, 7), true);
            inimigoTemp.GetComponent<InimigoAlienPequeno>().comportamentoSurgir = 1;
            yield return new WaitWhile(() => onHold);

            inimigoTemp = instanciarInimigo(alienPequeno, new Vector2(-23, 11), true);
            inimigoTemp.GetComponent<InimigoAlienPequeno>().comportamentoSurgir = 1;
            yield return new WaitForSeconds(0.5f);

            inimigoTemp = instanciarInimigo(alienPequeno, new Vector2(-23, 9), true);
            inimigoTemp.GetComponent<InimigoAlienPequeno>().comportamentoSurgir = 1;
            yield return new WaitForSeconds(0.5f);

            inimigoTemp = instanciarInimigo(alienPequeno, new Vector2(-23, 7), true);
            inimigoTemp.GetComponent<InimigoAlienPequeno>().comportamentoSurgir = 1;
            yield return new WaitForSeconds(0.5f);

            inimigoTemp = instanciarInimigo(alienPequeno, new Vector2(23, 11), true);
            inimigoTemp.GetComponent<InimigoAlienPequeno>().comportamentoSurgir = 1;
            yield return new WaitForSeconds(0.5f);

            inimigoTemp = instanciarInimigo(alienPequeno, new Vector2(23, 9), true);
            inimigoTemp.GetComponent<InimigoAlienPequeno>().comportamentoSurgir = 1;
            yield return new WaitForSeconds(0.5f);

            inimigoTemp = instanciarInimigo(alienPequeno, new Vector2(23, 7), true);
            inimigoTemp.GetComponent<InimigoAlienPequeno>().comportamentoSurgir = 1;
            yield return new WaitWhile(() => onHold);

            //4 blobs
            inimigoTemp = instanciarInimigo(blob, new Vector2(0, 15), true);
            // Blobs fall at 3 units per second with a random horizontal speed between -1 and 1;
            // negating the random value leaves that range unchanged.
            inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(-Random.Range(-1f, 1f), -3f);
            yield return new WaitWhile(() => onHold);

            inimigoTemp = instanciarInimigo(blob, new Vector2(-6, 15), true);
            inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(-Random.Range(-1f, 1f), -3f);
            inimigoTemp = instanciarInimigo(blob, new Vector2(0, 15), true);
            inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(-Random.Range(-1f, 1f), -3f);
            inimigoTemp = instanciarInimigo(blob, new Vector2(6, 15), true);
            inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(-Random.Range(-1f, 1f), -3f);
            // The second trio starts 3 seconds later, and its outer two fall at 2 instead of 3, so
            // the blobs spread out vertically.
            yield return new WaitForSeconds(3f);
            inimigoTemp = instanciarInimigo(blob, new Vector2(-6, 15), true);
            inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(-Random.Range(-1f, 1f), -2f);
            inimigoTemp = instanciarInimigo(blob, new Vector2(0, 15), true);
            inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(-Random.Range(-1f, 1f), -3f);
            inimigoTemp = instanciarInimigo(blob, new Vector2(6, 15), true);
            inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(-Random.Range(-1f, 1f), -2f);

            // These side aliens follow the second blob trio with no wait between them, so they
            // share the screen with those blobs.
            inimigoTemp = instanciarInimigo(alienPequeno, new Vector2(-23, 11), true);
            inimigoTemp.GetComponent<InimigoAlienPequeno>().comportamentoSurgir = 1;
            yield return new WaitForSeconds(0.5f);

            inimigoTemp = instanciarInimigo(alienPequeno, new Vector2(-23, 9), true);
            inimigoTemp.GetComponent<InimigoAlienPequeno>().comportamentoSurgir = 1;
            yield return new WaitForSeconds(0.5f);

            inimigoTemp = instanciarInimigo(alienPequeno, new Vector2(-23, 7), true);
            inimigoTemp.GetComponent<InimigoAlienPequeno>().comportamentoSurgir = 1;
            yield return new WaitForSeconds(0.5f);

            inimigoTemp = instanciarInimigo(alienPequeno, new Vector2(23, 11), true);
            inimigoTemp.GetComponent<InimigoAlienPequeno>().comportamentoSurgir = 1;
            yield return new WaitForSeconds(0.5f);

            inimigoTemp = instanciarInimigo(alienPequeno, new Vector2(23, 9), true);
            inimigoTemp.GetComponent<InimigoAlienPequeno>().comportamentoSurgir = 1;
            yield return new WaitForSeconds(0.5f);

            inimigoTemp = instanciarInimigo(alienPequeno, new Vector2(23, 7), true);
            inimigoTemp.GetComponent<InimigoAlienPequeno>().comportamentoSurgir = 1;
            yield return new WaitWhile(() => onHold);

            // A column of 14 aliens on the right edge: y = 13 - 2*vlr gives 13, 11, ..., -13, one
            // every half second for about 7 seconds. The next loop repeats it on the left.
            for (int vlr = 0; vlr < (14); vlr += 1)
            {
                inimigoTemp = instanciarInimigo(alienPequeno, new Vector2(23, 13 - (2 * vlr)), true);
                inimigoTemp.GetComponent<InimigoAlienPequeno>().comportamentoSurgir = 1;
                yield return new WaitForSeconds(0.5f);
            }

            for (int vlr = 0; vlr < (14); vlr += 1)
            {
                inimigoTemp = instanciarInimigo(alienPequeno, new Vector2(-23, 13 - (2 * vlr)), true);
                inimigoTemp.GetComponent<InimigoAlienPequeno>().comportamentoSurgir = 1;
                yield return new WaitForSeconds(0.5f);
            }
            yield return new WaitForSeconds(2f);
            yield return new WaitWhile(() => onHold);

            //chuva alien
            for (int vlr = 0; vlr < (50); vlr += 1)
            {
                // Random.Range with ints excludes the upper bound, so x falls in -27..26. 50
                // aliens 0.1 s apart take about 5 seconds; the two later rains use 0.25 s and take
                // about 12.5 seconds.
                inimigoTemp = instanciarInimigo(alienPequeno, new Vector2(Random.Range(-27, 27), 17), true);
                inimigoTemp.GetComponent<InimigoAlienPequeno>().comportamentoSurgir = 0;
                yield return new WaitForSeconds(0.1f);
            }
            yield return new WaitForSeconds(8f);
            //2 blobs
            for (int vlr = 0; vlr < 6; vlr += 1)
            {
                // Six pairs of blobs, one from each side edge, at y = -6, -3, 0, 3, 6 and 9,
                // moving inwards at 1.5 with a random vertical speed between -1 and 1.
                inimigoTemp = instanciarInimigo(blob, new Vector2(-27, -6 + (vlr * 3)), true);
                inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(1.5f, Random.Range(-1f, 1f));
                inimigoTemp = instanciarInimigo(blob, new Vector2(27, -6 + (vlr * 3)), true);
                inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(-1.5f, Random.Range(-1f, 1f));
                yield return new WaitForSeconds(0.1f);
            }
            yield return new WaitForSeconds(6f);

            //chuva alien 2
            for (int vlr = 0; vlr < (50); vlr += 1)
            {
                inimigoTemp = instanciarInimigo(alienPequeno, new Vector2(Random.Range(-27, 27), 17), true);
                inimigoTemp.GetComponent<InimigoAlienPequeno>().comportamentoSurgir = 0;
                yield return new WaitForSeconds(0.25f);
            }

            //2 blobs
            for (int vlr = 0; vlr < 2; vlr += 1)
            {
                // Only two pairs this time, at y = -6 and -3.
                inimigoTemp = instanciarInimigo(blob, new Vector2(-27, -6 + (vlr * 3)), true);
                inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(1.5f, Random.Range(-1f, 1f));
                inimigoTemp = instanciarInimigo(blob, new Vector2(27, -6 + (vlr * 3)), true);
                inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(-1.5f, Random.Range(-1f, 1f));
                yield return new WaitForSeconds(0.1f);
            }

            //chuva alien 3
            for (int vlr = 0; vlr < (50); vlr += 1)
            {
                inimigoTemp = instanciarInimigo(alienPequeno, new Vector2(Random.Range(-27, 27), 17), true);
                inimigoTemp.GetComponent<InimigoAlienPequeno>().comportamentoSurgir = 0;
                yield return new WaitForSeconds(0.25f);
            }
            yield return new WaitWhile(() => onHold);

            //alien mother
            inimigoTemp = instanciarInimigo(alienMother, new Vector2(0, 28), true);
            // checkpoint is yielded on, so the fish section starts only after it has finished.
            yield return checkpoint(1, 500, 2);
        }


        //fase dos peixes
        if (checkpointNum <= 1)
        {
            // peixinhos iniciais
            inimigoTemp = instanciarInimigo(peixe, new Vector2(27, Random.Range(8f, 0f)), true);
            // Fish section, where a resume at checkpoint 1 begins. Random.Range(8f, 0f) has its
            // bounds reversed but still gives a height between 0 and 8.
            inimigoTemp.GetComponent<InimigoAlienPeixe>().comportamentoSurgir = 1;

            yield return new WaitForSeconds(3f);
            inimigoTemp = instanciarInimigo(peixe, new Vector2(27, Random.Range(8f, 0f)), true);
            inimigoTemp.GetComponent<InimigoAlienPeixe>().comportamentoSurgir = 1;

            yield return new WaitForSeconds(0.5f);
            inimigoTemp = instanciarInimigo(peixe, new Vector2(27, Random.Range(8f, 0f)), true);
            inimigoTemp.GetComponent<InimigoAlienPeixe>().comportamentoSurgir = 1;

            yield return new WaitForSeconds(3f);
            inimigoTemp = instanciarInimigo(peixe, new Vector2(27, Random.Range(8f, 0f)), true);
            inimigoTemp.GetComponent<InimigoAlienPeixe>().comportamentoSurgir = 1;

            yield return new WaitForSeconds(0.5f);
            inimigoTemp = instanciarInimigo(peixe, new Vector2(27, Random.Range(8f, 0f)), true);
            inimigoTemp.GetComponent<InimigoAlienPeixe>().comportamentoSurgir = 1;

            // This fish and the next enter from the left, after four from the right.
            inimigoTemp = instanciarInimigo(peixe, new Vector2(-27, Random.Range(8f, 0f)), true);
            inimigoTemp.GetComponent<InimigoAlienPeixe>().comportamentoSurgir = 1;

            yield return new WaitForSeconds(0.5f);
            inimigoTemp = instanciarInimigo(peixe, new Vector2(-27, Random.Range(8f, 0f)), true);
            inimigoTemp.GetComponent<InimigoAlienPeixe>().comportamentoSurgir = 1;

            yield
            return new WaitForSeconds(6f);


            //loop de peixes
            if (GM.instance.dificuldade == 2)
            {
                // The fish stream is started but not awaited: on difficulty 2 it spawns a fish
                // every 0.2 to 1 s, otherwise every 0.8 to 1.5 s, the defaults. The count of 9999
                // is only a ceiling; the stream actually ends when peixesON is cleared further
                // down.
                StartCoroutine(R_ondaDePeixes(9999, 0.2f, 1f));
            }
            else
            {
                StartCoroutine(R_ondaDePeixes(9999));
            }


            // While the fish stream runs, 70 aliens rain from the top 0.3 s apart, for about 21
            // seconds; these are created with Instantiate directly rather than through
            // instanciarInimigo.
            for (int vlr = 0; vlr < (70); vlr += 1)
            {
                inimigoTemp = Instantiate(alienPequeno, new Vector2(Random.Range(-27, 27), 17), Quaternion.identity);
                inimigoTemp.GetComponent<InimigoAlienPequeno>().comportamentoSurgir = 0;
                yield return new WaitForSeconds(0.3f);
            }
            yield return new WaitForSeconds(5f);


            //chega o peixe gigante
            inimigoTemp = instanciarInimigo(peixeGigante, new Vector2(32.6f, -1), true);
            // The giant fish enters from the right at x = 32.6 in entry mode 0.
            inimigoTemp.GetComponent<InimigoAlienPeixeGigante>().comportamentoSurgir = 0;
            HoldInimigos(inimigoTemp, true);
            yield
            return new WaitWhile(() => onHold);
            // Cleared only after the onHold wait, so the fish stream keeps spawning through the
            // giant fish encounter and stops at its next iteration.
            peixesON = false;

            yield
            return new WaitForSeconds(3f);

            //chuva de peixeSOSO
            for (int vlr = 1; vlr < (80); vlr += 1)
            {
                // vlr runs from 1 to 79, giving 79 fish 0.05 s apart from a random side. vlr % 40
                // == 0 is true only at 40, which adds one 3-second pause halfway through.
                inimigoTemp = instanciarInimigo(peixe, new Vector2(direcoes[Random.Range(0, 2)], Random.Range(8f, -8f)), true);
                inimigoTemp.GetComponent<InimigoAlienPeixe>().comportamentoSurgir = 1;
                yield return new WaitForSeconds(0.05f);
                if (vlr % 40 == 0)
                {
                    yield return new WaitForSeconds(3f);
                }
            }
            yield return new WaitWhile(() => onHold);

            //chuva de peixes
            for (int vlr = 1; vlr < (GM.instance.dificuldade == 2 ? 120 : 60); vlr += 1)
            {
                // On difficulty 2 the loop gives 119 fish 0.05 s apart, with 4-second pauses at
                // vlr 40 and 80; otherwise it gives 59 fish 0.1 s apart, with pauses at 20 and 40.
                // These fish use entry mode 2 and heights from -8 to 10.
                inimigoTemp = instanciarInimigo(peixe, new Vector2(direcoes[Random.Range(0, 2)], Random.Range(10f, -8f)), true);
                inimigoTemp.GetComponent<InimigoAlienPeixe>().comportamentoSurgir = 2;
                yield return new WaitForSeconds(GM.instance.dificuldade == 2 ? 0.05f : 0.1f);
                if (vlr % (GM.instance.dificuldade == 2 ? 40 : 20) == 0)
                {
                    yield return new WaitForSeconds(4f);
                }
            }
            yield return new WaitWhile(() => onHold);

            //interim
            VFX.instance.CautionMark(new Vector2(-17, 0), false);

            // Six warning marks at x = ±17 and y = -11, 0 and 11. The first mark passes false as
            // its second argument and the others pass true. They appear 2 seconds before the
            // double rain.
            VFX.instance.CautionMark(new Vector2(-17, 11), true);
            VFX.instance.CautionMark(new Vector2(-17, -11), true);

            VFX.instance.CautionMark(new Vector2(17, 0), true); ;
            VFX.instance.CautionMark(new Vector2(17, -11), true);
            VFX.instance.CautionMark(new Vector2(17, 11), true);
            yield return new WaitForSeconds(2f);


            //chuva de peixes X2
            for (int vlr = 1; vlr < (GM.instance.dificuldade == 2 ? 300 : 200); vlr += 1)
            {
                // 299 fish on difficulty 2 (0.075 s apart, about 22 s) or 199 otherwise (0.1 s
                // apart, about 20 s), with no pauses. After spawning, each fish has vida and
                // vidaMaxima set to 2.
                inimigoTemp = instanciarInimigo(peixe, new Vector2(direcoes[Random.Range(0, 2)], Random.Range(10f, -8f)), true);
                inimigoTemp.GetComponent<InimigoAlienPeixe>().comportamentoSurgir = 2;
                inimigoTemp.GetComponent<InimigoAlienPeixe>().vida = 2;
                inimigoTemp.GetComponent<InimigoAlienPeixe>().vidaMaxima = 2;
                yield return new WaitForSeconds(GM.instance.dificuldade == 2 ? 0.075f : 0.1f);
            }
            yield return new WaitWhile(() => onHold);

            //peixe gigante intermediario
            inimigoTemp = instanciarInimigo(peixeGigante, new Vector2(-16, 20), true);
            // Two giant fish in entry mode 1, from above-left and then below-right, 6 seconds
            // apart, followed by two in mode 0 from the right and left edges.
            inimigoTemp.GetComponent<InimigoAlienPeixeGigante>().comportamentoSurgir = 1;
            yield return new WaitForSeconds(6f);

            inimigoTemp = instanciarInimigo(peixeGigante, new Vector2(16, -20), true);
            inimigoTemp.GetComponent<InimigoAlienPeixeGigante>().comportamentoSurgir = 1;
            yield return new WaitForSeconds(8f);

            inimigoTemp = instanciarInimigo(peixeGigante, new Vector2(32.6f, -1), true);
            inimigoTemp.GetComponent<InimigoAlienPeixeGigante>().comportamentoSurgir = 0;
            yield return new WaitForSeconds(3f);

            inimigoTemp = instanciarInimigo(peixeGigante, new Vector2(-32.6f, -1), true);
            inimigoTemp.GetComponent<InimigoAlienPeixeGigante>().comportamentoSurgir = 0;
            // Inverts direcao only on the copy at the left edge, mirroring the one spawned at x =
            // 32.6 three seconds earlier.
            inimigoTemp.GetComponent<InimigoAlienPeixeGigante>().direcao = !inimigoTemp.GetComponent<InimigoAlienPeixeGigante>().direcao;
            yield return new WaitWhile(() => onHold);

            yield return new WaitForSeconds(2f);

            //aliens rodeio
            yield return ondaAliens(new Vector2(-25, 0), 1, 100);
            // The wave before this line is yielded on, so this 2-second gap begins only after all
            // 100 pairs have spawned, roughly 10.5 to 11 seconds. The later waves are started with
            // StartCoroutine and overlap.
            yield return new WaitForSeconds(2);

            //ondas + acidoAleatorio
            if (GM.instance.dificuldade == 2)
            {
                // Acid missiles run only on difficulty 2, alongside the waves below, until the
                // StopCoroutine after the last rodeo wave.
                R_acidoAleatorio = acidoAleatorio();
                StartCoroutine(R_acidoAleatorio);
            }
            // From here each ondaAliens call is started without waiting, so a wave of 100 pairs
            // (about 10 s of spawning) overlaps the waves started after it; the yields in between
            // only stagger their starts.
            StartCoroutine(ondaAliens(new Vector2(0, 15), 2, 100));

            yield return new WaitForSeconds(1f);
            StartCoroutine(ondaAliens(new Vector2(15, 15), 2, 100));

            yield return new WaitForSeconds(1f);
            StartCoroutine(ondaAliens(new Vector2(-15, 15), 2, 100));

            yield return new WaitForSeconds(2f);
            StartCoroutine(ondaAliens(new Vector2(25, 12), 3, 100));
            StartCoroutine(ondaAliens(new Vector2(25, -12), 3, 100));

            yield return new WaitForSeconds(2f);
            StartCoroutine(ondaAliens(new Vector2(-25, 7), 1, 100));
            StartCoroutine(ondaAliens(new Vector2(-25, -7), 1, 100));

            yield return new WaitForSeconds(8f);
            StartCoroutine(ondaAliens(new Vector2(20, -15), 0, 100));

            yield return new WaitForSeconds(1f);
            StartCoroutine(ondaAliens(new Vector2(16, 15), 2, 100));

            yield return new WaitForSeconds(1f);
            StartCoroutine(ondaAliens(new Vector2(12, -15), 0, 100));

            yield return new WaitForSeconds(1f);
            StartCoroutine(ondaAliens(new Vector2(8, 15), 2, 100));

            yield return new WaitForSeconds(1f);
            StartCoroutine(ondaAliens(new Vector2(4, -15), 0, 100));

            yield return new WaitForSeconds(1f);
            StartCoroutine(ondaAliens(new Vector2(0, 15), 2, 100));

            yield return new WaitForSeconds(1f);
            StartCoroutine(ondaAliens(new Vector2(-4, -15), 0, 100));

            yield return new WaitForSeconds(1f);
            StartCoroutine(ondaAliens(new Vector2(-16, -15), 0, 100));

            yield return new WaitForSeconds(1f);
            StartCoroutine(ondaAliens(new Vector2(-20, 15), 2, 100));

            yield return new WaitForSeconds(3f);


            //cima > baixo
            StartCoroutine(ondaAliens(new Vector2(25, -11), 3, 50));
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(ondaAliens(new Vector2(25, -9), 3, 50));
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(ondaAliens(new Vector2(25, -3), 3, 50));
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(ondaAliens(new Vector2(25, 1), 3, 50));
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(ondaAliens(new Vector2(25, 5), 3, 50));
            yield return new WaitForSeconds(0.5f);


            //esquerda > direita
            yield return new WaitForSeconds(3f);
            // Nine direction-0 waves of 50 pairs, with origins stepping across x from -21 to 13
            // every half second.
            StartCoroutine(ondaAliens(new Vector2(-21, -15), 0, 50));
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(ondaAliens(new Vector2(-17, -15), 0, 50));
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(ondaAliens(new Vector2(-13, -15), 0, 50));
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(ondaAliens(new Vector2(-9, -15), 0, 50));
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(ondaAliens(new Vector2(-5, -15), 0, 50));
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(ondaAliens(new Vector2(-1, -15), 0, 50));
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(ondaAliens(new Vector2(5, -15), 0, 50));
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(ondaAliens(new Vector2(9, -15), 0, 50));
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(ondaAliens(new Vector2(13, -15), 0, 50));
            yield return new WaitForSeconds(0.5f);


            //aliens rodeio 2
            yield return new WaitForSeconds(4f);
            // Second rodeo: one wave every 2 seconds, cycling through directions 1, 2, 3 and 0,
            // with the pair count dropping by 20 each time from 200 to 40; the last two waves
            // start together.
            StartCoroutine(ondaAliens(new Vector2(-25, -11), 1, 200));

            yield return new WaitForSeconds(2f);
            StartCoroutine(ondaAliens(new Vector2(-19, 15), 2, 180));

            yield
            return new WaitForSeconds(2f);
            StartCoroutine(ondaAliens(new Vector2(25, 11), 3, 160));

            yield
            return new WaitForSeconds(2f);
            StartCoroutine(ondaAliens(new Vector2(19, -15), 0, 140));

            yield
            return new WaitForSeconds(2f);
            StartCoroutine(ondaAliens(new Vector2(-25, -6), 1, 120));

            yield
            return new WaitForSeconds(2f);
            StartCoroutine(ondaAliens(new Vector2(-12, 15), 2, 100));

            yield
            return new WaitForSeconds(2f);
            StartCoroutine(ondaAliens(new Vector2(25, 6), 3, 80));

            yield
            return new WaitForSeconds(2f);
            StartCoroutine(ondaAliens(new Vector2(12, -15), 0, 60));

            yield
            return new WaitForSeconds(2f);
            StartCoroutine(ondaAliens(new Vector2(8, -15), 0, 40));
            StartCoroutine(ondaAliens(new Vector2(2, 15), 2, 40));


            // Uses the same difficulty check as the start, so R_acidoAleatorio is always set when
            // it is stopped here. Alien waves still spawning keep running after this.
            if (GM.instance.dificuldade == 2) StopCoroutine(R_acidoAleatorio);


            //alien arena
            yield return new WaitForSeconds(8f);
            //holder
            yield return alienArena();
            // alienArena is yielded on, so this wait begins only after its final release.
            yield return new WaitWhile(() => onHold);

            //mother para carregar
            yield return new WaitForSeconds(3f);
            // An alien mother and one alienGrande at (-20, 20), plus a second alienGrande at (20,
            // 20) on difficulty 2 only, all before the second checkpoint.
            instanciarInimigo(alienMother, new Vector2(0, 20), true);
            if (GM.instance.dificuldade == 2) instanciarInimigo(alienGrande, new Vector2(20f, 20f), true);
            instanciarInimigo(alienGrande, new Vector2(-20f, 20f), true);

            // Second checkpoint; a resume at checkpoint 2 or later starts at the boss fight below.
            yield return checkpoint(2, 2000, 3);
        }

        //inicio BOSS FIGHT
        yield return iniciarBossFight("Legion Alpha", true);

        // The bosses come one at a time: the cell is created only after the onHold wait that
        // follows the serpent, and endLevel is called only after the wait that follows the cell.
        inimigoTemp = instanciarInimigo(serpente, new Vector2(0, 15), true);
        yield return new WaitWhile(() => onHold);
        inimigoTemp = instanciarInimigo(celula, new Vector2(0, 0), true);

        yield return new WaitWhile(() => onHold);
        GM.instance.endLevel(false, true);
    }

    /// <summary>
    /// Arena stage. Shows eight warning marks around the screen, waits 3 seconds, then starts
    /// invocarArena to keep the four groups stocked. Each loop iteration may release aliens at
    /// random and then waits 2 s for iterations 0 to 5, 1 s for 6 to 14 and 0.5 s for 15 to 44,
    /// about 36 seconds in all. Iteration 45 takes the last branch: it stops the refills, releases
    /// every alien still held, one group every 4 seconds, and exits.
    /// </summary>
    IEnumerator alienArena()
    {
        VFX.instance.CautionMark(new Vector2(-18, 11), false);

        VFX.instance.CautionMark(new Vector2(0, 11), true);
        VFX.instance.CautionMark(new Vector2(18, 11), true);

        VFX.instance.CautionMark(new Vector2(-18, 0), true);
        VFX.instance.CautionMark(new Vector2(-18, -11), true);

        VFX.instance.CautionMark(new Vector2(0, -11), true); ;
        VFX.instance.CautionMark(new Vector2(18, -11), true);
        VFX.instance.CautionMark(new Vector2(18, 0), true);
        yield return new WaitForSeconds(3f);

        var R_invocarArena = invocarArena();
        StartCoroutine(R_invocarArena);

        // The for header has no exit condition; the only way out is the break in the last branch.
        for (int loops = 0; ; loops++)
        {
            //laços do buraco negro barra epica
            if (loops % (GM.instance.dificuldade == 2 ? 1 : 2) == 0)
            {
                // Releases happen on every iteration on difficulty 2 and on even iterations
                // otherwise, which is 46 or 23 rounds over iterations 0 to 45. Each round makes
                // two picks, so there are 92 or 46 picks in all.
                for (int j = 0; j < 2; j += 1)
                {
                    // Each pick chooses one of the four groups at random; if that group has no
                    // held alien, the pick releases nothing.
                    switch (Random.Range(0, 4))
                    {
                        case 0:
                            // Looks for the first alien still held (usarAlvoVector true) and
                            // releases only that one: the inner break leaves the for loop, and the
                            // break after it leaves the switch case.
                            for (int i = 0; i < grupoArena1.Length; i += 1)
                            {
                                if (grupoArena1[i] != null)
                                {
                                    if (grupoArena1[i].usarAlvoVector)
                                    {
                                        // Release: usarAlvoVector turned off, red tint,
                                        // ignorarDrop cleared, random steering started and speed
                                        // set to 5. With usarAlvoVector false the alien is skipped
                                        // by later scans but keeps its slot until it is destroyed.
                                        grupoArena1[i].usarAlvoVector = false;
                                        grupoArena1[i].sprite.color = Color.red;
                                        grupoArena1[i].ignorarDrop = false;
                                        grupoArena1[i].iniciarSteerAleatorio();
                                        grupoArena1[i].velocidade = 5f;
                                        break;
                                    }
                                }
                            }
                            break;
                        case 1:
                            for (int i = 0; i < grupoArena2.Length; i += 1)
                            {
                                if (grupoArena2[i] != null)
                                {
                                    if (grupoArena2[i].usarAlvoVector)
                                    {
                                        grupoArena2[i].usarAlvoVector = false;
                                        grupoArena2[i].sprite.color = Color.red;
                                        grupoArena2[i].ignorarDrop = false;
                                        grupoArena2[i].iniciarSteerAleatorio();
                                        grupoArena2[i].velocidade = 5f;
                                        break;
                                    }
                                }
                            }
                            break;
                        case 2:
                            for (int i = 0; i < grupoArena3.Length; i += 1)
                            {
                                if (grupoArena3[i] != null)
                                {
                                    if (grupoArena3[i].usarAlvoVector)
                                    {
                                        grupoArena3[i].usarAlvoVector = false;
                                        grupoArena3[i].sprite.color = Color.red;
                                        grupoArena3[i].ignorarDrop = false;
                                        grupoArena3[i].iniciarSteerAleatorio();
                                        grupoArena3[i].velocidade = 5f;
                                        break;
                                    }
                                }
                            }
                            break;
                        case 3:
                            for (int i = 0; i < grupoArena4.Length; i += 1)
                            {
                                if (grupoArena4[i] != null)
                                {
                                    if (grupoArena4[i].usarAlvoVector)
                                    {
                                        grupoArena4[i].usarAlvoVector = false;
                                        grupoArena4[i].sprite.color = Color.red;
                                        grupoArena4[i].ignorarDrop = false;
                                        grupoArena4[i].iniciarSteerAleatorio();
                                        grupoArena4[i].velocidade = 5f;
                                        break;
                                    }
                                }
                            }
                            break;
                    }
                }
            }

            // Pacing schedule: 6 waits of 2 s, then 9 of 1 s, then 30 of 0.5 s.
            if (loops < 6)
            {
                yield return new WaitForSeconds(2f);
            }
            else
            if (loops < 15)
            {
                yield return new WaitForSeconds(1f);
            }
            else
            if (loops < 45)
            {
                yield return new WaitForSeconds(0.5f);
            }
            else
            if (loops < 50)
            {
                //modo buraco negro
                StopCoroutine(R_invocarArena);
                // The refills have just been stopped, so no new held aliens appear while the
                // groups are let go.
                yield return new WaitForSeconds(4f);
                // Unlike the random picks, this loop has no break and releases every held alien in
                // group 1; groups 2, 3 and 4 follow at 4-second intervals.
                for (int i = 0; i < grupoArena1.Length; i += 1)
                {
                    if (grupoArena1[i] != null)
                    {
                        if (grupoArena1[i].usarAlvoVector)
                        {
                            grupoArena1[i].usarAlvoVector = false;
                            grupoArena1[i].sprite.color = Color.red;
                            grupoArena1[i].ignorarDrop = false;
                            grupoArena1[i].iniciarSteerAleatorio();
                            grupoArena1[i].velocidade = 5f;
                        }
                    }
                }

                yield return new WaitForSeconds(4f);
                for (int i = 0; i < grupoArena2.Length; i += 1)
                {
                    if (grupoArena2[i] != null)
                    {
                        if (grupoArena2[i].usarAlvoVector)
                        {
                            grupoArena2[i].usarAlvoVector = false;
                            grupoArena2[i].sprite.color = Color.red;
                            grupoArena2[i].ignorarDrop = false;
                            grupoArena2[i].iniciarSteerAleatorio();
                            grupoArena2[i].velocidade = 5f;
                        }
                    }
                }

                yield return new WaitForSeconds(4f);
                for (int i = 0; i < grupoArena3.Length; i += 1)
                {
                    if (grupoArena3[i] != null)
                    {
                        if (grupoArena3[i].usarAlvoVector)
                        {
                            grupoArena3[i].usarAlvoVector = false;
                            grupoArena3[i].sprite.color = Color.red;
                            grupoArena3[i].ignorarDrop = false;
                            grupoArena3[i].iniciarSteerAleatorio();
                            grupoArena3[i].velocidade = 5f;
                        }
                    }
                }

                yield return new WaitForSeconds(4f);
                for (int i = 0; i < grupoArena4.Length; i += 1)
                {
                    if (grupoArena4[i] != null)
                    {
                        if (grupoArena4[i].usarAlvoVector)
                        {
                            grupoArena4[i].usarAlvoVector = false;
                            grupoArena4[i].sprite.color = Color.red;
                            grupoArena4[i].ignorarDrop = false;
                            grupoArena4[i].iniciarSteerAleatorio();
                            grupoArena4[i].velocidade = 5f;
                        }
                    }
                }
                // Leaves the endless for loop, ending the coroutine about 16 seconds after
                // iteration 45 began.
                break;
            }
        }
    }

    /// <summary>
    /// Refill loop for the arena, running until alienArena stops it. Every 2 seconds it fills each
    /// empty or destroyed slot in the four groups with a new alien in entry mode 4. Each group
    /// spawns off a different edge and gets its own rectangle: top strip (-20..20, 9..13), right
    /// strip (16..20, -13..13), bottom strip (-20..20, -13..-9) and left strip (-20..-16, -13..13).
    /// The first pass creates all 300 aliens at once.
    /// </summary>
    IEnumerator invocarArena()
    {
        while (true)
        {
            for (int i = 0; i < grupoArena1.Length; i += 1)
            {
                if (grupoArena1[i] == null)
                {
                    // ignorarDrop is set on every held alien and cleared only when alienArena
                    // releases it.
                    grupoArena1[i] = instanciarInimigo(alienPequeno, new Vector2(0, 20), true).GetComponent<InimigoAlienPequeno>();
                    grupoArena1[i].comportamentoSurgir = 4;
                    grupoArena1[i].maxVectorArena = new Vector2(20, 13);
                    grupoArena1[i].minVectorArena = new Vector2(-20, 9);
                    grupoArena1[i].ignorarDrop = true;
                }
            }
            for (int i = 0; i < grupoArena2.Length; i += 1)
            {
                if (grupoArena2[i] == null)
                {
                    grupoArena2[i] = instanciarInimigo(alienPequeno, new Vector2(30, 0), true).GetComponent<InimigoAlienPequeno>();
                    grupoArena2[i].comportamentoSurgir = 4;
                    grupoArena2[i].maxVectorArena = new Vector2(20, 13);
                    grupoArena2[i].minVectorArena = new Vector2(16, -13);
                    grupoArena2[i].ignorarDrop = true;
                }
            }
            for (int i = 0; i < grupoArena3.Length; i += 1)
            {
                if (grupoArena3[i] == null)
                {
                    grupoArena3[i] = instanciarInimigo(alienPequeno, new Vector2(0, -20), true).GetComponent<InimigoAlienPequeno>();
                    grupoArena3[i].comportamentoSurgir = 4;
                    grupoArena3[i].maxVectorArena = new Vector2(20, -9);
                    grupoArena3[i].minVectorArena = new Vector2(-20, -13);
                    grupoArena3[i].ignorarDrop = true;
                }
            }
            for (int i = 0; i < grupoArena4.Length; i += 1)
            {
                if (grupoArena4[i] == null)
                {
                    grupoArena4[i] = instanciarInimigo(alienPequeno, new Vector2(-30, 0), true).GetComponent<InimigoAlienPequeno>();
                    grupoArena4[i].comportamentoSurgir = 4;
                    grupoArena4[i].maxVectorArena = new Vector2(-16, 13);
                    grupoArena4[i].minVectorArena = new Vector2(-20, -13);
                    grupoArena4[i].ignorarDrop = true;
                }
            }
            yield return new WaitForSeconds(2f);
        }
    }

    /// <summary>
    /// Fish stream. It sets peixesON itself, so clearing the flag before this coroutine starts has
    /// no effect. It spawns up to qtd fish from a random side at heights -8 to 8, with a random gap
    /// between taxaMin and taxaMax seconds, using entry mode 3 on difficulty 2 and 1 otherwise, and
    /// sets ignorarDrop on each. Unlike the other spawns, it passes false as the third argument to
    /// instanciarInimigo.
    /// </summary>
    IEnumerator R_ondaDePeixes(int qtd, float taxaMin = 0.8f, float taxaMax = 1.5f)
    {
        peixesON = true;
        for (int vlr = 0; vlr < (qtd); vlr += 1)
        {
            // Checked before each spawn, so once peixesON is cleared, at most the current wait
            // finishes and no further fish appear.
            if (!peixesON) break;
            Inimigo peixeTemp = instanciarInimigo(peixe, new Vector2(direcoes[Random.Range(0, 2)], Random.Range(8f, -8f)), false);
            if (GM.instance.dificuldade == 2)
            {
                peixeTemp.GetComponent<InimigoAlienPeixe>().comportamentoSurgir = 3;
            }
            else
            {
                peixeTemp.GetComponent<InimigoAlienPeixe>().comportamentoSurgir = 1;
            }
            peixeTemp.GetComponent<InimigoAlienPeixe>().ignorarDrop = true;
            yield return new WaitForSeconds(Random.Range(taxaMin, taxaMax));
        }
    }

    /// <summary>
    /// Direcoes: 0 = esquerda > direita | 1 =  cima > baixo | 2 = direita > esquerda | 3 = baixo > direita
    /// </summary>
    IEnumerator ondaAliens(Vector2 origem, int direcao, int qtd = 100)
    {
        // Places one warning mark at the screen edge that matches direcao: case 0 at (origem.x,
        // -11), case 1 at (-19, origem.y), case 2 at (origem.x, 11) and case 3 at (19, origem.y).
        // Any other value shows no mark but still spawns the wave.
        switch (direcao)
        {
            case 0:
                VFX.instance.CautionMark(new Vector2(origem.x, -11), false);
                break;
            case 1:
                VFX.instance.CautionMark(new Vector2(-19, origem.y), false);
                break;
            case 2:
                VFX.instance.CautionMark(new Vector2(origem.x, 11), false);
                break;
            case 3:
                VFX.instance.CautionMark(new Vector2(19, origem.y), false);
                break;
        }

        // Warning lead time: 0.5 s on difficulty 2, 1 s otherwise.
        yield return new WaitForSeconds(GM.instance.dificuldade == 2 ? 0.5f : 1f);

        // qtd rounds of two aliens each, 0.1 s apart; for example, qtd = 100 gives 200 aliens over
        // about 10 seconds.
        for (int vlr = 0; vlr < qtd; vlr += 1)
        {
            for (int i = 0; i < 2; i += 1)
            {
                // Both aliens of a pair start at origem with the same sineDirecao, so they differ
                // only in their random sine intensity (2 to 4) and frequency (2 to 6).
                InimigoAlienPequeno gTemp = Instantiate(alienPequeno.GetComponent<InimigoAlienPequeno>(), origem, Quaternion.identity);
                gTemp.comportamentoSurgir = 2;
                gTemp.sineDirecao = direcao;
                gTemp.sineIntensidade = Random.Range(2f, 4f);
                gTemp.sineFrequencia = Random.Range(2f, 6f);
                if (GM.instance.dificuldade == 2)
                {
                    // sineDirecaoVelocidade is 22 on difficulty 2 and 14 otherwise.
                    gTemp.sineDirecaoVelocidade = 22f;
                }
                else
                {
                    gTemp.sineDirecaoVelocidade = 14f;
                }
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Acid missile loop with no end of its own; spawn stops it with StopCoroutine. It waits 4
    /// seconds before each missile, so the first one appears 4 s after the start, and each missile
    /// gets a steer of 0.02.
    /// </summary>
    IEnumerator acidoAleatorio()
    {
        // Eight launch points: the top and bottom centres at y = ±14, and the left and right edges
        // at x = ±24 for y = 14, 0 and -14. Random.Range(0, pontos.Length) covers indices 0 to 7.
        Vector2[] pontos = new Vector2[] { new Vector2(0, 14), new Vector2(-24, 14), new Vector2(24, 14), new Vector2(-24, 0), new Vector2(24, 0), new Vector2(-24, -14), new Vector2(24, -14), new Vector2(0, -14) };

        while (true)
        {
            yield return new WaitForSeconds(4f);
            var tiro = Instantiate(tiroAcido, pontos[Random.Range(0, pontos.Length)], Quaternion.identity);
            tiro.steer = 0.02f;
        }
    }
}
