/*
 * Runs a scripted boss challenge. Start sets up the challenge, hooks the ship's death to
 * naveMorrer and turns off the automatic restart. spawn plays a timed intro of background effects,
 * fire particles and music, then spawns the boss. Once the boss is in, contarTempo updates the
 * on-screen elapsed seconds and boss health until the hold ends or the ship dies; it shares
 * R_contarTempo with naveMorrer, so either path can stop it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeEvvonix : Challenge
{
    public AudioClip musicaPt1, musicaPt2, musicaPt3;
    public BossVoidDragon voidDragon;
    public ParticleSystem fireSpawn;
    public ParticleSystem fireDraw;
    public ExplosaoVFX spawnWave;
    public Text seg, vida;

    IEnumerator R_contarTempo;
    private float tempo;

    private void Start()
    {
        initChallenge();

        GM.instance.Nave.callbackMorrer = naveMorrer;
        GM.instance.naoReiniciarGameAoMorrer = true;
    }

    public override IEnumerator spawn()
    {
        yield return new WaitForEndOfFrame();

        GM.instance.ganharDinheiro(100000, true);

        if (background.GetComponent<BGVoid>().twigs.isPlaying == false)
            background.GetComponent<BGVoid>().twigs.Play();
        if (background.GetComponent<BGVoid>().gas.isPlaying == true)
            background.GetComponent<BGVoid>().gas.Stop();

        yield return iniciarBossFight("Void Presence");

        SFX.instance.tocarMusica(musicaPt1, 0.5f);

        ParticleSystem fireTemp = Instantiate(fireSpawn, Vector2.zero, Quaternion.identity);

        // Realtime waits keep the intro on schedule whatever the time scale, while the timer below
        // uses scaled time.
        yield return new WaitForSecondsRealtime(4);

        fireTemp.Stop();

        ParticleSystem fireTemp2 = Instantiate(fireDraw, new Vector2(0, 18), Quaternion.identity);

        yield return new WaitForSecondsRealtime(6);

        fireTemp2.Stop();

        yield return new WaitForSecondsRealtime(1);

        Instantiate(spawnWave, new Vector2(0, 16), Quaternion.identity);

        Inimigo inimigoTemp = instanciarInimigo(voidDragon, new Vector2(0, 34), true);

        R_contarTempo = contarTempo(inimigoTemp);
        // The timer starts only if the ship is still alive when the boss spawns.
        if (!GM.instance.Nave.morto)
            StartCoroutine(R_contarTempo);

        yield return new WaitForSecondsRealtime(33.05f);

        Destroy(fireTemp.gameObject); Destroy(fireTemp2.gameObject);

        SFX.instance.tocarMusica(musicaPt2, 0.5f);

        // The timer runs until onHold clears; then the closing track plays, and the music stops 12
        // s later.
        yield return new WaitWhile (() => onHold);

        StopCoroutine(R_contarTempo);

        SFX.instance.tocarMusica(musicaPt3, 0.5f, 2f);

        yield return new WaitForSecondsRealtime(12);

        SFX.instance.tocarMusica(null, 1);
    }

    IEnumerator contarTempo(Inimigo alvo)
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            tempo += 0.1f;
            // Shows the elapsed time rounded up, e.g. 3.2 accumulated shows as 4s.
            seg.text = Mathf.Ceil(tempo) + "s";
            vida.text = alvo.vida.ToString();
        }
    }

    public void naveMorrer()
    {
        // R_contarTempo is null if the ship dies before the boss spawns; the timer then never
        // starts.
        if (R_contarTempo != null)
            StopCoroutine(R_contarTempo);
    }
}
