/*
 * Base behaviour shared by enemies and obstacles. initInimigo registers the enemy in
 * GM.ListaInimigos and starts a half-second arena-limit check. receberDano reduces each hit by
 * flat resistance and then by percentage, calls the aposReceberDano hook, and on the first drop to
 * zero or below calls triggerVidaAcabou and, if allowed, Morrer. Morrer drops coins, tells GM,
 * releases the level's hold and destroys the object. OnDestroy repeats the list and hold removal
 * for enemies destroyed by other means. initInimigo must run before any damage, since it fills
 * vidaMaxima and the original sprite colour.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Base of every enemy and obstacle: life, resistance, damage, death with its drop, the level's
/// hold and the arena limits. Subclasses call initInimigo in their Start.
/// </summary>
public class Inimigo : MonoBehaviour
{
    public string nomeId;
    public float vida = 10;
    [HideInInspector]
    public float vidaMaxima;
    public float resistencia;
    public float resistenciaPorcentagem;
    public int piercingResist = 1;
    public float danoColisao = 1;
    public bool colisaoComObstaculos = true;
    public bool colidirComTiro = true;
    public bool colidirComNave = true;
    public int dropDinheiroQtd = 10;
    public bool ignorarDrop;
    public bool extenderLimitesDeArena;
    public bool limitesDeArenaNuncaDestruir;
    public bool morrerAoAcabarVida = true;
    public float steer = 0.05f;
    public SpriteRenderer spritePrincipal;
    public GameObject danoFlashAlvoAlternativo;
    public GameObject ExplosaoMorte;

    [HideInInspector]
    public bool isObstaculo;
    [HideInInspector]
    public int dificuldade;
    [HideInInspector]
    public bool morto;
    [HideInInspector]
    public bool vidaAcabou;

    //limites da arena, o dobro quando extenderLimitesDeArena
    public static Vector2 limiteArena = new Vector2(36, 28);

    Color corOriginal = Color.white;

    public void initInimigo()
    {
        dificuldade = GM.instance.dificuldade;
        // The starting vida becomes the maximum that Boss phase thresholds and the boss life bar
        // divide by.
        vidaMaxima = vida;
        if (spritePrincipal == null) spritePrincipal = GetComponent<SpriteRenderer>();
        if (spritePrincipal != null) corOriginal = spritePrincipal.color;
        if (!GM.instance.ListaInimigos.Contains(this)) GM.instance.ListaInimigos.Add(this);
        StartCoroutine(R_limitesDeArena());
    }

    /// <summary>
    /// Leaving the arena, once inside it, removes the enemy with no drop and releases the level's
    /// hold.
    /// </summary>
    IEnumerator R_limitesDeArena()
    {
        // An enemy spawned outside the limits is kept until it has been inside once. For example,
        // at x = 40 with limit 36 it is outside, but entrou is still false.
        bool entrou = false;
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            // With this flag set, the enemy is never removed for leaving the arena, even after
            // entering it.
            if (limitesDeArenaNuncaDestruir) continue;
            float multiplicador = extenderLimitesDeArena ? 2 : 1;
            bool fora = Mathf.Abs(transform.position.x) > limiteArena.x * multiplicador || Mathf.Abs(transform.position.y) > limiteArena.y * multiplicador;
            if (!fora) entrou = true;
            else if (entrou)
            {
                removerDoHoldLevel(this);
                Destroy(gameObject);
                yield break;
            }
        }
    }

    public void receberDano(float dano, GameObject origem = null, int tipoDano = 0)
    {
        if (morto || vidaAcabou) return;

        // Flat resistance comes first, then the percentage. With dano 10, resistencia 3 and 50%
        // the hit is 7, then 3.5. Resistance of at least the damage gives 0 and no flash.
        dano = Mathf.Max(dano - resistencia, 0);
        dano *= 1 - resistenciaPorcentagem / 100f;
        vida -= dano;

        if (dano > 0) danoFlash();

        // The hook runs on every hit, including zero-damage hits, and before the death check, so
        // Boss phases advance before a killing blow ends the enemy.
        aposReceberDano();

        if (vida <= 0 && !vidaAcabou)
        {
            // Setting vidaAcabou makes later hits return early. With morrerAoAcabarVida off, the
            // enemy stays alive but takes no more damage.
            vidaAcabou = true;
            triggerVidaAcabou();
            if (morrerAoAcabarVida) Morrer();
        }
    }

    void danoFlash()
    {
        if (danoFlashAlvoAlternativo != null && danoFlashAlvoAlternativo.GetComponent<SpriteRenderer>() != null)
        {
            SpriteRenderer alvo = danoFlashAlvoAlternativo.GetComponent<SpriteRenderer>();
            alvo.DOKill();
            Color cor = alvo.color;
            alvo.color = Color.red;
            alvo.DOColor(cor, 0.1f);
        }
        else if (spritePrincipal != null)
        {
            // The main sprite fades back to the colour captured in initInimigo, so repeated hits
            // do not keep any red tint.
            spritePrincipal.DOKill();
            spritePrincipal.color = Color.red;
            spritePrincipal.DOColor(corOriginal, 0.1f);
        }
    }

    /// <summary>
    /// Runs once: explodir leaves the ExplosaoMorte prefab where the enemy died.
    /// </summary>
    public void Morrer(bool explodir = true)
    {
        // The morto guard means a second call does nothing, so the drop and GM notification happen
        // only once.
        if (morto) return;
        preMorte();
        morto = true;

        if (explodir && ExplosaoMorte != null)
            Instantiate(ExplosaoMorte, transform.position, Quaternion.identity);

        dropComum();

        GM.instance.inimigoMorreu(gameObject);
        removerDoHoldLevel(this);
        GM.instance.ListaInimigos.Remove(this);

        posMorte();
        Destroy(gameObject);
    }

    /// <summary>
    /// Money comes out as coins of the values in GM.valoresDinheiro, largest first.
    /// </summary>
    public void dropComum()
    {
        if (ignorarDrop || dropDinheiroQtd <= 0) return;

        int resto = dropDinheiroQtd;
        int[] valores = GM.instance.valoresDinheiro;
        // Walks valores from its last entry to its first. With {1, 5, 10} and 27, this drops 10,
        // 10, 5, 1, 1. Any remainder below the smallest value drops no coin.
        for (int i = valores.Length - 1; i >= 0 && resto > 0; i--)
        {
            while (resto >= valores[i])
            {
                Item moeda = Instantiate(GM.instance.dinheiroItem, transform.position + (Vector3)(Random.insideUnitCircle * 1.5f), Quaternion.identity);
                moeda.valor = valores[i];
                resto -= valores[i];
            }
        }
    }

    public void Desativar()
    {
        // Only collisions are switched off; the enemy stays in ListaInimigos and keeps its life.
        gameObject.layer = GM.instance.layerDesativados;
        colidirComTiro = false;
        colidirComNave = false;
        if (GetComponent<Collider2D>() != null) GetComponent<Collider2D>().enabled = false;
    }

    public void removerDoHoldLevel(Inimigo inimigo)
    {
        if (GM.instance != null && GM.instance.levelAtual != null)
            GM.instance.levelAtual.HoldInimigos(inimigo, false);
    }

    /// <summary>
    /// Turns towards alvo by the fraction steer of the angle between them.
    /// </summary>
    public void olharPara(Vector3 alvo)
    {
        Vector3 pontoRelativo = transform.InverseTransformPoint(alvo);
        // Atan2(x, y) measures from local up. A target straight to the right gives 90°, and steer
        // 0.05 turns the enemy 4.5° clockwise towards it.
        float angulo = Mathf.Atan2(pontoRelativo.x, pontoRelativo.y) * Mathf.Rad2Deg;
        transform.Rotate(0, 0, -angulo * steer);
    }

    public virtual void aposReceberDano()
    {
    }

    public virtual void triggerVidaAcabou()
    {
    }

    public virtual void preMorte()
    {
    }

    public virtual void posMorte()
    {
    }

    public virtual void OnDestroyAdicional()
    {
    }

    void OnDestroy()
    {
        // When the game is quitting or GM is gone, GM is left untouched.
        if (GM.instance == null || GM.instance.isQuitting) return;
        GM.instance.ListaInimigos.Remove(this);
        removerDoHoldLevel(this);
        OnDestroyAdicional();
    }
}
