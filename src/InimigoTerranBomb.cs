/*
 * Runs one of five bomb enemy variants, picked by comportamento, which chooses both the sprite
 * shown and what happens when its health runs out. Start sets up the body and the per-variant
 * settings. The triggerVidaAcabou override then fires ring patterns through the SuperEmitter on
 * the first child, spawns a barrier, or spawns missiles. The heavier branches run when the
 * resolved difficulty equals 2. Only the black hole and antimatter variants call Morrer from here,
 * and the black hole keeps its ring in bullets so a delayed tween callback can clear it.
 */
using UnityEngine;
using DG.Tweening;

public class InimigoTerranBomb : Inimigo
{

    public GameObject tiro;
    public Sprite[] sprites;
    /// <summary>
    /// Index into sprites and the selector for the switch in both methods; values 0 to 4 have
    /// cases, and it must be a valid sprites index or Start throws.
    /// </summary>
    public int comportamento;
    public bool comecarMovimentando = true;
    /// <summary>
    /// Negative means GM.instance.dificuldade is read at death; a value of 0 or more overrides it,
    /// and 2 selects the heavier patterns.
    /// </summary>
    public int forcarDificuldade = -1;
    public GameObject FXvoidPuxando;
    public GameObject explosaoMina;
    public ParticleSystem impactWave;
    public TiroInimigoMissil missil;

    public ObstaculoBarreira barreira;
    public float vidaBarreira = 100;

    /// <summary>
    /// A field rather than a local so the black hole's ten-second callback can still reach the
    /// bullets it spawned.
    /// </summary>
    TiroInimigoGenerico[] bullets;

    

    void Start()
    {
        initInimigo();
        if (comecarMovimentando)
        {
            // A downward impulse of 3 plus a small spin, applied once and only when
            // comecarMovimentando is set.
            GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -3), ForceMode2D.Impulse);
            GetComponent<Rigidbody2D>().AddTorque(0.5f, ForceMode2D.Impulse);
        }
        GetComponent<SpriteRenderer>().sprite = sprites[comportamento];

        switch (comportamento)
        {
            case 0: //Fireworks
                break;
            case 1: //Black hole
                // Black hole and antimatter turn this off on the Inimigo component, and each ends
                // with its own Morrer call in triggerVidaAcabou.
                GetComponent<Inimigo>().morrerAoAcabarVida = false;
                break;
            case 2: //antimatter
                GetComponent<Inimigo>().morrerAoAcabarVida = false;
                break;
            case 3: //leaving barrier
                break;
            case 4: //Homing bomb
                // The homing bomb gets a fixed health of 4, replacing whatever initInimigo set,
                // because this runs after it.
                vida = 4;
                vidaMaxima = 4;
                break;
        }
    }

    public override void triggerVidaAcabou()
    {
        // Resolved once; after this the field holds the real difficulty, so a later call reuses
        // it.
        if(forcarDificuldade < 0)
        {
            forcarDificuldade = GM.instance.dificuldade;
        }

        GameObject objParticula;
        switch (comportamento)
        {
            case 0: //Fireworks
                if (forcarDificuldade == 2)
                {
                    // On hard, each even index of the returned ring gets comportamento 0 and
                    // executarComportamento(4, 15, 0, 0). With six bullets that is indices 0, 2
                    // and 4, and the odd ones keep their default behavior.
                    TiroInimigoGenerico[] tiros = transform.GetChild(0).GetComponent<SuperEmitter>().dispararTiroInimigoEmCirculo(1, 0, 6, transform.position, 0.1f, 40, null, true, false);
                    for (int t = 0; t < tiros.Length; t++)
                    {
                        if (t % 2 == 0)
                        {
                            tiros[t].comportamento = 0;
                            tiros[t].executarComportamento(4, 15, 0, 0);
                        }
                    }
                }
                else
                {
                    
                    // The normal ring passes a random integer from 16 to 20 as the sixth argument,
                    // since the integer Random.Range excludes 21.
                    transform.GetChild(0).GetComponent<SuperEmitter>().dispararTiroInimigoEmCirculo(1, 0, 9, transform.position, 0.1f, Random.Range(16,21), null, true, false);
                }
                break;
            case 1: //Black hole
                if (forcarDificuldade == 2)
                {
                    // On hard, the same even-index change as Fireworks is applied to a ring built
                    // with 30; on normal the ring passes 15 instead.
                    bullets = transform.GetChild(0).GetComponent<SuperEmitter>().dispararTiroInimigoEmCirculo(1, 0f, 5f, transform.position, 50, 30, this.gameObject, false);
                    for (int b= 0; b<bullets.Length;b++)
                    {
                        if (b % 2 == 0)
                        {
                            bullets[b].comportamento = 0;
                            bullets[b].executarComportamento(4,15,0,0);
                        }
                    }
                }
                else
                {
                    bullets = transform.GetChild(0).GetComponent<SuperEmitter>().dispararTiroInimigoEmCirculo(1, 0f, 5f, transform.position, 50, 15, this.gameObject, false);
                }
                Instantiate(ExplosaoMorte, transform.position, Quaternion.identity);
                objParticula = Instantiate(FXvoidPuxando, transform);
                objParticula.transform.localPosition = Vector2.zero;
                Desativar();
                // DOMove to the current position acts as a ten-second timer. When it ends, bullets
                // from the ring that still exist are destroyed, then the bomb shrinks to a tenth
                // of its scale over 0.4 s before Morrer(false).
                transform.DOMove(transform.position, 10).OnComplete(() =>
                {
                    for (int i = 0; i < bullets.Length; i++)
                    {
                        // Unity's overloaded null check also skips bullets that were already
                        // destroyed during the ten seconds.
                        if (bullets[i] != null)
                        {
                            Destroy(bullets[i].gameObject);
                        }
                    }
                    transform.DOScale(new Vector2(0.1f, 0.1f), 0.4f).OnComplete(() =>
                    {
                        Morrer(false);
                    });

                });
                break;
            case 2: //antimatter
                // Kept so its Rigidbody2D can be given a downward drift after the rings fire; the
                // prefab needs that component.
                objParticula = Instantiate(explosaoMina, transform.position, Quaternion.identity);
                if (forcarDificuldade == 2)
                {
                    // Hard fires eleven rings whose third argument steps from 12 down to 2; normal
                    // fires three, from 6 down to 4.
                    transform.GetChild(0).GetComponent<SuperEmitter>().dispararTiroInimigoEmCirculo(2, 0, 12, transform.position, 0.5f, 6, this.gameObject, false);
                    transform.GetChild(0).GetComponent<SuperEmitter>().dispararTiroInimigoEmCirculo(2, 0, 11, transform.position, 0.5f, 6, this.gameObject, false);
                    transform.GetChild(0).GetComponent<SuperEmitter>().dispararTiroInimigoEmCirculo(2, 0, 10, transform.position, 0.5f, 20, this.gameObject, false);
                    transform.GetChild(0).GetComponent<SuperEmitter>().dispararTiroInimigoEmCirculo(2, 0, 9, transform.position, 0.5f, 14, this.gameObject, false);
                    transform.GetChild(0).GetComponent<SuperEmitter>().dispararTiroInimigoEmCirculo(2, 0, 8, transform.position, 0.5f, 8, this.gameObject, false);
                    transform.GetChild(0).GetComponent<SuperEmitter>().dispararTiroInimigoEmCirculo(2, 0, 7, transform.position, 0.5f, 8, this.gameObject, false);
                    transform.GetChild(0).GetComponent<SuperEmitter>().dispararTiroInimigoEmCirculo(2, 0, 6, transform.position, 0.5f, 8, this.gameObject, false);
                    transform.GetChild(0).GetComponent<SuperEmitter>().dispararTiroInimigoEmCirculo(2, 0, 5, transform.position, 0.5f, 4, this.gameObject, false);
                    transform.GetChild(0).GetComponent<SuperEmitter>().dispararTiroInimigoEmCirculo(2, 0, 4, transform.position, 0.5f, 4, this.gameObject, false);
                    transform.GetChild(0).GetComponent<SuperEmitter>().dispararTiroInimigoEmCirculo(2, 0, 3, transform.position, 0.5f, 20, this.gameObject, false);
                    transform.GetChild(0).GetComponent<SuperEmitter>().dispararTiroInimigoEmCirculo(2, 0, 2, transform.position, 0.5f, 20, this.gameObject, false);
                }
                else
                {
                    transform.GetChild(0).GetComponent<SuperEmitter>().dispararTiroInimigoEmCirculo(2, 0, 6, transform.position, 0.5f, 16, this.gameObject, false);
                    transform.GetChild(0).GetComponent<SuperEmitter>().dispararTiroInimigoEmCirculo(2, 0, 5, transform.position, 0.5f, 8, this.gameObject, false);
                    transform.GetChild(0).GetComponent<SuperEmitter>().dispararTiroInimigoEmCirculo(2, 0, 4, transform.position, 0.5f, 4, this.gameObject, false);
                }
                objParticula.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -2);
                Morrer(true);
                break;
            case 3:
                // The barrier appears at x 0 at the bomb's height. Assigning it to an Inimigo
                // compiles only because ObstaculoBarreira derives from it, which is what lets vida
                // be set to vidaBarreira.
                Inimigo barr = Instantiate(barreira,new Vector2(0,transform.position.y),Quaternion.identity);
                barr.vida = vidaBarreira;
                break;
            case 4:
                // Missiles leave at 90 and 270 degrees; hard adds 0 and 180, for four in all.
                Instantiate(impactWave, transform.position, Quaternion.identity);
                Instantiate(missil, transform.position, Quaternion.Euler(0, 0, 90));
                Instantiate(missil, transform.position, Quaternion.Euler(0, 0, 270));
                if (forcarDificuldade == 2)
                {
                    Instantiate(missil, transform.position, Quaternion.Euler(0, 0, 0));
                    Instantiate(missil, transform.position, Quaternion.Euler(0, 0, 180));
                }
                break;
        }
    }
}
