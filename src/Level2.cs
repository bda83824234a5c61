/*
 * Scripts this level's enemy waves as one long Unity coroutine, then runs two boss encounters in
 * turn and ends the level. The main spawn sequence starts its two helper coroutines without
 * waiting for them, so their hazards overlap whatever spawn sends next. One helper fires two big
 * asteroids at each other along a row and scatters fragments from the impact point. The other
 * rains fragments from above the screen. The wave script only runs when checkpointNum is 0 or
 * less, and it finishes by recording checkpoint 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using DG.Tweening;

public class Level2 : Level {

    //DECLARAR INIMIGOS
    public InimigoTerranMini inimigoMini;
    public InimigoTerranBomb inimigoBomba;
    public InimigoAsteroidFragmento miniAsteroid;
    public InimigoAsteroid asteroid;
    public BigAsteroid bigAsteroid;
    public ExplosaoVFX explosao;
    /// <summary>
    /// Effect prefab used for the three bursts at each big-asteroid impact point; each copy has
    /// tocarNoStart cleared right after it is created.
    /// </summary>
    public ExplosaoVFX rockExplosion;
    public ObstaculoBigCrystal bigCrystal;

    public InimigoVoidShip voidShip;
    public InimigoBlackHole blackHole;

    /// <summary>
    /// Played at high priority once the fragments of a big-asteroid impact have spawned.
    /// </summary>
    public AudioClip SFXBigsteroideColisao;

    void Start() {
        initLevel();
    }

    public override IEnumerator spawn() {
        //CHAMAR CHECKPOINT, INICIAR BOSSFIGHT, ENCERRAR LEVEL
        SFX.instance.tocarMusica(musica,1,3,0,0);

        Inimigo inimigoTemp;
        // At checkpoint 0 or below the whole wave script plays. Any higher number skips it and
        // goes straight to the boss fight.
        if(checkpointNum <= 0) {
            yield return new WaitForSeconds(2);
            // Spawns 50 large asteroids, one every 0.4 s, so about 20 s in all. Each gets a random
            // x in -12..12, a random size from 3 to 5, and a downward speed of 2 to 4. Their
            // colliders become triggers, so they pass through without physical contact.
            for(int vlr = 0 ; vlr < 50 ; vlr++){
                inimigoTemp = Instantiate(asteroid,new Vector2(UnityEngine.Random.Range(-12f,12f),24),Quaternion.identity);
                inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(UnityEngine.Random.Range(-2f,2f),UnityEngine.Random.Range(-2f,-4f));

                float tamanhoRand = UnityEngine.Random.Range(3f,5f);
                inimigoTemp.transform.localScale = new Vector2(tamanhoRand,tamanhoRand);
                inimigoTemp.GetComponent<Collider2D>().isTrigger = true;
                yield return new WaitForSeconds(0.4f);
            }
            yield return new WaitForSeconds(14);
            // Not awaited. The impact happens 6 s after this call (a 2 s warning plus 4 s of
            // travel), while the waits below keep running.
            StartCoroutine(R_chocarAsteroides(0));            
            yield return new WaitForSeconds(5);
            for(int vlr = 0 ; vlr < 6 ; vlr++){
                yield return new WaitForSeconds(.3f);
                InstantiateRota(inimigoMini,2,10,true);
            }

            for(int vlr = 0 ; vlr < 15 ; vlr++){
                yield return new WaitForSeconds(1.5f);
                inimigoTemp = Instantiate(miniAsteroid,new Vector2(UnityEngine.Random.Range(-12f,12f),16),Quaternion.identity);
                inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(UnityEngine.Random.Range(-1f,1f),-4);
                // Every fragment in this falling wave is forced to type 3.
                inimigoTemp.GetComponent<InimigoAsteroidFragmento>().forcarTipo = 3;
            }


            for(int vlr = 0 ; vlr < 10 ; vlr++){
                yield return new WaitForSeconds(.2f);
                InstantiateRota(inimigoMini,2,6,true);
            }

            StartCoroutine(R_chocarAsteroides(-8));
            yield return new WaitForSeconds(6);
            for(int vlr = 0 ; vlr < 5 ; vlr++){
                yield return new WaitForSeconds(1);
                // InstantiateRota returns the spawned enemy, so the fragment's type can still be
                // forced afterwards.
                inimigoTemp = InstantiateRota(miniAsteroid,1,3,true);
                inimigoTemp.GetComponent<InimigoAsteroidFragmento>().forcarTipo = 3;
            }            

            yield return new WaitForSeconds(6);

            for(int vlr = 0 ; vlr < 20 ; vlr++){
                yield return new WaitForSeconds(.2f);
                InstantiateRota(inimigoMini,4,4,true);
                // On the 11th spawn (vlr 10), a 300-fragment rain starts alongside. It lasts at
                // least 3 + 300 × 0.05 = 18 s.
                if(vlr == 10) StartCoroutine(R_asteroidRain(.05f,300));
            }
            
            yield return new WaitForSeconds(10);
            // The crystal enters from the top-right off-screen marker, moving left and down.
            inimigoTemp = instanciarInimigo(bigCrystal,MARCADORES.instance.RightUpOut.position);
            inimigoTemp.GetComponent<Rigidbody2D>().velocity = new Vector2(-5,-2.5f);
            yield return new WaitForSeconds(10);
            StartCoroutine(R_chocarAsteroides(-10));
            StartCoroutine(R_chocarAsteroides(10));
            yield return new WaitForSeconds(5);
            
            for(int vlr = 0 ; vlr < 8 ; vlr++){
                yield return new WaitForSeconds(.7f);
                InstantiateRota(inimigoMini,6,6,true);
            }

            yield return new WaitForSeconds(8);
            
            // Spawns 60 fragments every 0.3 s (18 s) across a wider band, -22..22, pushed down by
            // an impulse between 3 and 4. When vlr is 0, 10, …, 50, an extra type-2 fragment also
            // spawns, giving 66 in total.
            for(int vlr = 0 ; vlr < 60 ; vlr++){
                inimigoTemp = Instantiate(miniAsteroid,new Vector2(UnityEngine.Random.Range(-22f,22f),16),Quaternion.identity);
                inimigoTemp.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-1f,1f),UnityEngine.Random.Range(0f,-1f)-3),ForceMode2D.Impulse);
                inimigoTemp.GetComponent<InimigoAsteroidFragmento>().forcarTipo = 3;
                if(vlr%10==0) {
                    inimigoTemp = Instantiate(miniAsteroid,new Vector2(UnityEngine.Random.Range(-22f,22f),16),Quaternion.identity);
                    inimigoTemp.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-1f,1f),UnityEngine.Random.Range(0f,-1f)-3),ForceMode2D.Impulse);
                    inimigoTemp.GetComponent<InimigoAsteroidFragmento>().forcarTipo = 2;
                }
                yield return new WaitForSeconds(.3f);
            }

            yield return new WaitForSeconds(5);
            StartCoroutine(R_asteroidRain(.05f,300));
            yield return new WaitForSeconds(5);
            // Five back-to-back impacts, 3 s apart, at rows y = 0, 10, -10, 5 and -5. Each
            // overlaps the warning or travel time of the next.
            StartCoroutine(R_chocarAsteroides(0));
            yield return new WaitForSeconds(15);
            StartCoroutine(R_chocarAsteroides(0));
            yield return new WaitForSeconds(3);
            StartCoroutine(R_chocarAsteroides(10));
            yield return new WaitForSeconds(3);
            StartCoroutine(R_chocarAsteroides(-10));
            yield return new WaitForSeconds(3);
            StartCoroutine(R_chocarAsteroides(5));
            yield return new WaitForSeconds(3);
            StartCoroutine(R_chocarAsteroides(-5));
            yield return new WaitForSeconds(12);
                        
            // Awaited, so the boss fight starts only after the checkpoint has been handled.
            yield return checkpoint(1,1500,3);
        }

        yield return iniciarBossFight("Void Ship");
        Inimigo inimigo = instanciarInimigo(voidShip, new Vector2(0,0),true);
        // Waits while onHold is true before the black hole is spawned.
        yield return new WaitWhile(() => onHold);

        SFX.instance.tocarMusica(SFX.instance.musicaBoss,.5f);


        inimigo = instanciarInimigo(blackHole, new Vector2(0,0),true);

        yield return new WaitWhile(() => onHold);
        // Ends the level only after the second boss encounter has stopped holding.
        GM.instance.endLevel();

    }
    
 

    /// <summary>
    /// Warns at x = ±22, then launches big asteroids from x = ±33 toward each other at 6 units/s.
    /// After 4 s each has moved 24 units, to x = ±9, and the impact is staged at x = 0. The two
    /// rocks then reverse to drift outward at 2 with a random vertical speed and spin.
    /// </summary>
    IEnumerator R_chocarAsteroides(float posicaoY) {
        VFX.instance.CautionMark(new Vector2(-22,posicaoY));
        VFX.instance.CautionMark(new Vector2(22,posicaoY),true);
        yield return new WaitForSeconds(2);
        Inimigo asteroideDireita = Instantiate(bigAsteroid,new Vector2(33,posicaoY),Quaternion.identity);
        asteroideDireita.GetComponent<Rigidbody2D>().velocity = new Vector2(-6,0);
        Inimigo asteroideEsquerda = Instantiate(bigAsteroid,new Vector2(-33,posicaoY),Quaternion.identity);
        asteroideEsquerda.GetComponent<Rigidbody2D>().velocity = new Vector2(6,0);
        yield return new WaitForSeconds(4);
        ExplosaoVFX ex = Instantiate(rockExplosion,new Vector2(0,posicaoY+2),Quaternion.identity);
        ex.tocarNoStart = false;
        ex = Instantiate(rockExplosion,new Vector2(0,posicaoY),Quaternion.identity);
        ex.tocarNoStart = false;
        ex = Instantiate(rockExplosion,new Vector2(0,posicaoY-1),Quaternion.identity);
        ex.tocarNoStart = false;
        asteroideDireita.GetComponent<Rigidbody2D>().velocity = new Vector2(2,UnityEngine.Random.Range(-2f,2f));
        asteroideDireita.GetComponent<Rigidbody2D>().AddTorque(UnityEngine.Random.Range(-.5f,.5f),ForceMode2D.Impulse);
        asteroideEsquerda.GetComponent<Rigidbody2D>().velocity = new Vector2(-2,UnityEngine.Random.Range(-2f,2f));
        asteroideEsquerda.GetComponent<Rigidbody2D>().AddTorque(UnityEngine.Random.Range(-.5f,.5f),ForceMode2D.Impulse);
        

        // Spawns 8 fragments on dificuldade 2 and 4 otherwise. Their forced types run 2, 1, 3, 0,
        // 0, 0, 0, 0 on difficulty 2, and 2, 1, 0, 0 otherwise.
        for(int b = 0 ; b < (GM.instance.dificuldade == 2 ? 8 : 4) ; b++){
            Inimigo fragmento = Instantiate(miniAsteroid,new Vector2(0,posicaoY+UnityEngine.Random.Range(-3f,3f)),Quaternion.identity);
            // Fragments spawn with their obstacle-collision flag cleared.
            fragmento.GetComponent<InimigoAsteroidFragmento>().colisaoComObstaculos = false;
            fragmento.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-1f,1f),UnityEngine.Random.Range(-3f,3f)),ForceMode2D.Impulse);
            
            if(b == 0) fragmento.GetComponent<InimigoAsteroidFragmento>().forcarTipo = 2;
            else if(b == 1) fragmento.GetComponent<InimigoAsteroidFragmento>().forcarTipo = 1;
            else if(GM.instance.dificuldade == 2 && b == 2) fragmento.GetComponent<InimigoAsteroidFragmento>().forcarTipo = 3;
            else fragmento.GetComponent<InimigoAsteroidFragmento>().forcarTipo = 0;
        }

        SFX.instance.tocarSFXAltaPrioridade(SFXBigsteroideColisao,.5f,2);
    }
    /// <summary>
    /// Shows three warnings along the top, waits 3 s, then drops qtd fragments one every cadencia
    /// seconds. Each lands at a random x in -31..31 with vida 0.1 and a downward speed of 2 to 15.
    /// </summary>
    IEnumerator R_asteroidRain(float cadencia,int qtd) {
        VFX.instance.CautionMark(new Vector2(22,12));
        VFX.instance.CautionMark(new Vector2(0,12));
        VFX.instance.CautionMark(new Vector2(-22,12));
        yield return new WaitForSeconds(3);
        for(int vlr = 0 ; vlr < qtd ; vlr++){
            yield return new WaitForSeconds(cadencia);
            Inimigo fragmento = Instantiate(miniAsteroid,new Vector2(UnityEngine.Random.Range(-31f,31f),15),Quaternion.identity);
            fragmento.GetComponent<InimigoAsteroidFragmento>().vida = .1f;
            // Random.Range(1,3) on ints returns 1 or 2, so multiples of 30 get type 1 or 2 with
            // equal odds. Multiples of both 30 and 50 (0, 150) take this first branch. With qtd
            // 300 that leaves 50, 100, 200 and 250 as type 3 on difficulty 2.
            if(vlr%30 == 0) fragmento.GetComponent<InimigoAsteroidFragmento>().forcarTipo = UnityEngine.Random.Range(1,3)==1?1:2;
            else if(vlr%50 == 0 && GM.instance.dificuldade == 2) fragmento.GetComponent<InimigoAsteroidFragmento>().forcarTipo = 3;
            else fragmento.GetComponent<InimigoAsteroidFragmento>().forcarTipo = 0;
            fragmento.GetComponent<Rigidbody2D>().velocity = new Vector2(UnityEngine.Random.Range(-3f,3f),UnityEngine.Random.Range(-15f,-2f));
        }
    }
}
