/*
 * Runs a boss fight as a chain of phases. Start precomputes eight spawn points and sets the boss
 * bobbing, and R_comportamento runs one phase per value of comportamento: fireball rain, flame
 * bombs at the ship, a dense bomb stream, timed bomb walls, then a death sequence. The shared
 * intervalo field lets phase 1 slow phase 0's loop. On Level5 the boss then becomes a small
 * trigger, and touching it with a layer-12 collider runs animEndLevel, which ends the level and
 * kills the boss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class BossDarkOldSun : Boss {
    public float intervaloAlienSpawn = 8f;
    public GameObject anelDeFogoContainer, bolaDeFogo, inimigoSolAlien, blackHole;
    public TiroInimigoFlameBomb flameBomb;
    public ParticleSystem chamaNegraSaindo;
    public ParticleSystem animMorte;
    public ParticleSystem DOSBlackHole;
    public GameObject esfera;
    public AudioClip SFXBurnLoop, SFXBurst, SFXVoid, SFXFall;
    public ParticleSystem animMorteParte1, animMorteParte2, animMorteParte3, animMorteBigSplash;

    /// <summary>
    /// Filled in Start with exactly eight points, matching the 0..7 indices drawn in phase 0.
    /// </summary>
    private Vector3[] posicoesDeSpawn = new Vector3[8];
    private GameObject emitter;
    /// <summary>
    /// Read on every pass of phase 0's loop, so phase 1 setting it to 0.5 slows an already running
    /// phase 0.
    /// </summary>
    private float intervalo = 0.1f;
    private bool blackHoleOn, animandoEndLevel;

    void Start() {
        initBoss();
        emitter = transform.Find("SuperEmitter").gameObject;

        // The boss is not removed when its life runs out, so phase 4 and animEndLevel can play out
        // first.
        morrerAoAcabarVida = false;

        int saida = 0;
        // Angles 200 to 340 in steps of 20 give eight points on a radius-24 arc, raised by 16. For
        // example, 200 degrees gives about (-22.6, 7.8) and 260 gives about (-4.2, -7.6).
        for(int i = 200; i <= 340; i += 20) {
            float xPos = 24 * Mathf.Cos(Mathf.Deg2Rad * i);
            float yPos = 24 * Mathf.Sin(Mathf.Deg2Rad * i);
            posicoesDeSpawn[saida] = new Vector3(xPos, yPos + 16, 0);
            saida++;
        }

        // An endless yoyo: the boss eases toward y 13 over 8 seconds, then back again.
        transform.DOMoveY(13f, 8f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
    }

    public override IEnumerator R_comportamento() {
        yield return new WaitForEndOfFrame();
        //Spawna bomba da morte
        if(comportamento == 0) {
            int saida = 0;
            yield return new WaitForSeconds(4f);
            while(true) {
                // This is the only phase whose loop checks for an exit, ending on death or once
                // comportamento passes 1.
                if(vidaAcabou) //Se estiver morrendo, termina a rotina aqui
                    yield break;
                if(comportamento > 1) //Se o comportamento mudar, termina a rotina aqui
                    yield break;
                yield return new WaitForSeconds(intervalo);
                // The int overload excludes its maximum, so the index stays within the eight spawn
                // points.
                saida = Random.Range(0, 8);
                emitter.GetComponent<SuperEmitter>().disparar(bolaDeFogo, Random.Range(210, 150),Random.Range(6, 11), posicoesDeSpawn[saida] + transform.position);
            }
        }
        //Atira Flame Bombs
        else if(comportamento == 1) {
            intervalo = 0.5f;
            // This loop has no exit and runs until a later phase stops it.
            while(true) {
                var bombTemp = Instantiate(flameBomb, GM.instance.Nave.transform.position, Quaternion.identity);
                bombTemp.GetComponent<TiroInimigoFlameBomb>().tempo = GM.instance.dificuldade == 2 ? 16 : 10;
                yield return new WaitForSeconds(2f);
            }
        }
        //Segunda fase, mata todos e começa a nuvem de bombas
        else if(comportamento == 2) {
            // Stops the entry second from the end of R_comportamentos. Phases 3 and 4 do the same.
            StopCoroutine(R_comportamentos[R_comportamentos.Count - 2]);
            chamaNegraSaindo.Play();
            for(int i = 0; i < GM.instance.ListaInimigos.Count; i++) {
                if(GM.instance.ListaInimigos[i].GetComponent<ObstaculoBolaDeFogo>()) {
                    // Only enemies with an ObstaculoBolaDeFogo component are killed, which clears
                    // the phase-0 fireballs before the bomb stream starts.
                    GM.instance.ListaInimigos[i].Morrer(true);
                }
            }

            yield return new WaitForSeconds(3f);

            int vlr = 0;
            while(true) {
                var flameTemp = Instantiate(flameBomb, GM.instance.Nave.transform.position, Quaternion.identity);
                // The counter gives each bomb's two particle systems a new seed, so consecutive
                // bombs look different.
                flameTemp.flame.randomSeed = (uint)vlr;
                flameTemp.darkFlame.randomSeed = (uint)vlr;
                if(GM.instance.dificuldade == 2) {
                    flameTemp.tempo = 14;
                } else {
                    flameTemp.tempo = 6;
                }
                yield return new WaitForSeconds(0.25f);
                vlr++;
            }
        }
        //Terceira fase, nuvem de bombas + murado
        else if(comportamento == 3) {
            StopCoroutine(R_comportamentos[R_comportamentos.Count - 2]);

            //Matar todos os tiros inimigos
            for(int i = 0; i < GM.instance.ListaTirosInimigos.Count; i++) {
                // Skips shots already flagged morto so none dies twice.
                if(!GM.instance.ListaTirosInimigos[i].morto)
                    GM.instance.ListaTirosInimigos[i].Morrer();
            }

            yield return new WaitForSeconds(3f);

            //Matar todos os obstáculos de bola de fogo
            for(int i = 0; i < GM.instance.ListaTirosInimigos.Count; i++) {
                // A second pass after the delay, with no morto check, for fireball obstacles still
                // in the shot list.
                if(GM.instance.ListaTirosInimigos[i].GetComponent<ObstaculoBolaDeFogo>()) {
                    GM.instance.ListaTirosInimigos[i].Morrer();
                }
            }

            while(true) {
                SFX.instance.tocarSFXLoop(SFXBurnLoop, 14f, 1f, 0.5f);

                // Fades the life bar almost out while the bomb walls play.
                VFX.instance.lifeEnergia.GetComponent<CanvasGroup>().DOFade(0.05f, 1f);
                float linha = 0;
                // Starts at -1 so the first increment lands on column 0.
                float coluna = -1;
                // Columns 2..14 and rows 1..5 keep the gap, and its left and lower neighbours,
                // inside the 16-column grid.
                int ignorarFlame = Random.Range(2, 15);
                int ignorarFlameLinha = Random.Range(1, 6);

                // 150 cells fill rows 0..8 completely (144 bombs), plus columns 0..5 of row 9.
                // Positions run from x -22 to 23 and y -12 to 15 in steps of 3.
                for(int vlr = 0; vlr < 150; vlr++) {
                    coluna++;
                    if(coluna > 15) {
                        coluna = 0;
                        linha++;
                    }

                    //Ignorar uma bomba
                    if(coluna == ignorarFlame && linha == ignorarFlameLinha)
                        continue;

                    //Modo normal, 3 blocos vazios
                    if(GM.instance.dificuldade != 2) {
                        // On other difficulties the gap grows to 2x2. For example, ignorarFlame 5
                        // and ignorarFlameLinha 3 skip columns 4..5 on rows 2..3.
                        if(coluna == ignorarFlame && linha == ignorarFlameLinha - 1)
                            continue;
                        if(coluna == ignorarFlame - 1 && linha == ignorarFlameLinha)
                            continue;
                        if(coluna == ignorarFlame - 1 && linha == ignorarFlameLinha - 1)
                            continue;
                    }

                    // Because vlr is the cell index, the same cell gets the same seed in every
                    // wave.
                    var flameTemp = Instantiate(flameBomb, new Vector2(-22 + (coluna * 3), -12 + (linha * 3)), Quaternion.identity);
                    flameTemp.flame.randomSeed = (uint)vlr;
                    flameTemp.darkFlame.randomSeed = (uint)vlr;

                    // One bomb per physics step, so a wave builds up over about 150 steps before
                    // the 7-second pause.
                    yield return new WaitForFixedUpdate();
                }

                yield return new WaitForSeconds(7f);
            }

        }
        //Quarta fase, toda roxa
        else if(comportamento == 4) {
            StopCoroutine(R_comportamentos[R_comportamentos.Count - 2]);

            SFX.instance.tocarMusica(null, 1f, 3f);

            Energia.instance.startBossLifeBar();
            VFX.instance.lifeEnergia.GetComponent<CanvasGroup>().DOFade(1f, 0.2f);

            StopCoroutine(R_comportamentos[R_comportamentos.Count - 2]);

            for(int i = 0; i < GM.instance.ListaTirosInimigos.Count; i++) {
                if(!GM.instance.ListaTirosInimigos[i].morto) {
                    GM.instance.ListaTirosInimigos[i].Morrer();
                }
            }

            //Animação de morte
            var particleTemp1 = Instantiate(animMorteParte1, transform.position, Quaternion.identity);
            // The prefab's rotation and position override the boss position used in Instantiate,
            // so the effect plays where the prefab was placed.
            particleTemp1.transform.rotation = animMorteParte1.transform.rotation;
            particleTemp1.transform.position = animMorteParte1.transform.position;
            particleTemp1.Play();
            // Moves the boss to the disabled layer during the animation. It is restored only on
            // Level5.
            gameObject.layer = GM.instance.layerDesativados;
            SFX.instance.tocarSFXAltaPrioridade(SFXBurst, 0.3f, 1f);
            // The bursts are spaced 3, 1, 2 and 2 seconds apart, about 8 seconds in all before
            // cleanup.
            yield return new WaitForSeconds(3f);
            var particleTemp2 = Instantiate(animMorteParte2, transform.position, Quaternion.identity);
            particleTemp2.transform.rotation = animMorteParte2.transform.rotation;
            particleTemp2.transform.position = animMorteParte2.transform.position;
            particleTemp2.Play();
            SFX.instance.tocarSFXAltaPrioridade(SFXBurst, 0.3f, 1f);
            yield return new WaitForSeconds(1f);

            var particleTemp3 = Instantiate(animMorteParte3, transform.position, Quaternion.identity);
            particleTemp3.transform.rotation = animMorteParte3.transform.rotation;
            particleTemp3.transform.position = animMorteParte3.transform.position;
            particleTemp3.Play();
            SFX.instance.tocarSFXAltaPrioridade(SFXBurst, 0.3f, 1f);
            yield return new WaitForSeconds(2f);

            var particleTempSplash = Instantiate(animMorteBigSplash, transform.position, Quaternion.identity);
            particleTempSplash.transform.rotation = animMorteBigSplash.transform.rotation;
            particleTempSplash.transform.position = animMorteBigSplash.transform.position;
            particleTempSplash.Play();
            SFX.instance.tocarSFXAltaPrioridade(SFXBurst, 0.2f, 1f);

            yield return new WaitForSeconds(2f);
            anelDeFogoContainer.SetActive(false);
            esfera.SetActive(false);
            particleTemp1.Stop();
            particleTemp2.Stop();
            particleTemp3.Stop();
            particleTempSplash.Stop();
            // Places the ship at (0, -10) before any black hole appears.
            GM.instance.Nave.transform.position = new Vector2(0, -10);

            if(GM.instance.levelAtual.GetComponent<Level5>()) {
                SFX.instance.tocarSFXLoop(SFXVoid, 1000f, 0.5f, 0.5f);
                blackHoleOn = true;
                // Restoring the original layer keeps the boss able to register OnTriggerEnter2D.
                gameObject.layer = layerOriginal;
                colidirComTiro = false;

                // Shrinks the collider to a 0.1 radius at the centre, so only contact with the
                // middle counts.
                GetComponent<CircleCollider2D>().radius = 0.1f;
                GetComponent<CircleCollider2D>().offset = new Vector2(0, 0);
                DOSBlackHole.gameObject.SetActive(true);
                DOSBlackHole.Play();
                // With colidirComTiro and colidirComNave off, contact is handled only by
                // OnTriggerEnter2D.
                colidirComNave = false;
            }
        }
    }

    public void OnTriggerEnter2D(Collider2D col) {
        // Does nothing until phase 4 has turned on the black hole.
        if(blackHoleOn) {
            if(col.gameObject.layer == 12) {
                StartCoroutine(animEndLevel());
            }
        }
    }

    IEnumerator animEndLevel() {
        // The flag is set and never cleared, so repeated trigger contacts start the ending only
        // once.
        if(animandoEndLevel)
            yield break;

        animandoEndLevel = true;
        GM.instance.Nave.DesativarControles(2);

        GM.instance.Nave.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
        GM.instance.Nave.transform.DOScale(new Vector2(0f, 0f), 2f);
        // FastBeyond360 lets the ship spin a full 1080 degrees, three turns, instead of taking the
        // shortest rotation.
        GM.instance.Nave.transform.DORotate(new Vector3(0f, 0f, 360 * 3), 2f, RotateMode.FastBeyond360);
        GM.instance.cam.GetComponent<CameraControl>().balancarTela(5,-10);

        VFX.instance.lifeEnergia.GetComponent<CanvasGroup>().DOFade(0f, 1f);

        SFX.instance.tocarSFXAltaPrioridade(SFXFall, 0.2f, 1f);

        yield return new WaitForSeconds(2f);

        GM.instance.Nave.Desativar();
        // Resets the scale that the tween drove to zero.
        GM.instance.Nave.transform.localScale = new Vector2(1, 1);

        VFX.instance.mudarCorTela(new Color(0, 0, 0, 1), true, 3);
        yield return new WaitForSeconds(2f);
        // Also stops the long SFXVoid loop started in phase 4 before a short one replaces it.
        SFX.instance.pararTodosSFXLoop();
        SFX.instance.tocarSFXLoop(SFXVoid,1f,0.5f, 0.5f);
        yield return new WaitForSeconds(1f);
        GM.instance.endLevel();
        // The boss dies only after endLevel, about 5 seconds after contact.
        Morrer(true);
    }
}
