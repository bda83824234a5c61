using UnityEngine;

/// <summary>
/// Fires shots for the enemy it sits on. An angle of 0 fires upwards and turns anticlockwise; the
/// shot faces where it flies. The dispararTiroInimigo calls fire GM's generic enemy shot with the
/// sprite of its tipo.
/// </summary>
public class SuperEmitter : MonoBehaviour
{
    public AudioClip somDisparo;

    /// <summary>
    /// With no posicao the shot leaves from the emitter itself.
    /// </summary>
    public GameObject disparar(GameObject tiro, float angulo, float velocidade, Vector3? posicao, GameObject gameObject = null, int ordemSprite = 0, bool cinematico = true)
    {
        GameObject novo = Instantiate(tiro, posicao ?? transform.position, Quaternion.Euler(0, 0, angulo));
        Rigidbody2D rb = novo.GetComponent<Rigidbody2D>();
        if (rb != null)
        {
            rb.isKinematic = cinematico;
            rb.velocity = novo.transform.up * velocidade;
        }
        if (novo.GetComponent<SpriteRenderer>() != null && ordemSprite != 0) novo.GetComponent<SpriteRenderer>().sortingOrder = ordemSprite;
        if (novo.GetComponent<TiroInimigo>() != null) novo.GetComponent<TiroInimigo>().origem = gameObject;
        return novo;
    }

    public GameObject dispararEm(GameObject tiro, Vector3 alvo, float velocidade, Vector3 posicao, GameObject gameObject = null, float anguloOffset = 0)
    {
        return disparar(tiro, anguloPara(posicao, alvo) + anguloOffset, velocidade, posicao, gameObject);
    }

    /// <summary>
    /// quantidade shots evenly around posicao, raio away from it; anguloInicial is counted from the
    /// direction of alvo.
    /// </summary>
    public GameObject[] dispararCirculo(GameObject tiro, float anguloInicial, float velocidade, Vector3 alvo, float raio, int quantidade, Vector3 posicao)
    {
        GameObject[] tiros = new GameObject[quantidade];
        float base0 = (alvo - posicao).sqrMagnitude > 0 ? anguloPara(posicao, alvo) : 0;
        for (int i = 0; i < quantidade; i++)
        {
            float angulo = base0 + anguloInicial + i * 360f / quantidade;
            tiros[i] = disparar(tiro, angulo, velocidade, posicao + Quaternion.Euler(0, 0, angulo) * Vector3.up * raio);
        }
        return tiros;
    }

    public TiroInimigoGenerico dispararTiroInimigo(int tipo, float angulo, float velocidade, Vector3 posicao, GameObject gameObject = null, bool cinematico = true)
    {
        TiroInimigoGenerico tiro = disparar(GM.instance.tiroInimigoGenerico.gameObject, angulo, velocidade, posicao, gameObject, 0, cinematico).GetComponent<TiroInimigoGenerico>();
        if (tiro.sprites != null && tipo < tiro.sprites.Length) tiro.GetComponent<SpriteRenderer>().sprite = tiro.sprites[tipo];
        if (somDisparo != null) SFX.instance.tocarSFXAltaPrioridade(somDisparo, 1, 0.2f);
        return tiro;
    }

    public TiroInimigoGenerico dispararTiroInimigoEm(int tipo, Vector3 alvo, float velocidade, Vector3 posicao, GameObject gameObject = null, float anguloOffset = 0)
    {
        return dispararTiroInimigo(tipo, anguloPara(posicao, alvo) + anguloOffset, velocidade, posicao, gameObject);
    }

    public TiroInimigoGenerico[] dispararTiroInimigoEmCirculo(int tipo, float anguloInicial, float velocidade, Vector3 posicao, float raio, int quantidade, GameObject gameObject = null, bool som = true, bool cinematico = true)
    {
        AudioClip somOriginal = somDisparo;
        if (!som) somDisparo = null;
        TiroInimigoGenerico[] tiros = new TiroInimigoGenerico[quantidade];
        for (int i = 0; i < quantidade; i++)
        {
            float angulo = anguloInicial + i * 360f / quantidade;
            tiros[i] = dispararTiroInimigo(tipo, angulo, velocidade, posicao + Quaternion.Euler(0, 0, angulo) * Vector3.up * raio, gameObject, cinematico);
            somDisparo = null;
        }
        somDisparo = somOriginal;
        return tiros;
    }

    /// <summary>
    /// The angle that fires from de towards para.
    /// </summary>
    public static float anguloPara(Vector3 de, Vector3 para)
    {
        return Mathf.Atan2(para.y - de.y, para.x - de.x) * Mathf.Rad2Deg - 90;
    }
}
