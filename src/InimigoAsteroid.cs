using UnityEngine;

/// <summary>
/// An asteroid that breaks into qtdFragmentos fragments when it is destroyed. The fragments fly
/// apart from where it was, or straight at the ship with dispararFragmentos; forcarFragmentoTipo
/// (0 or more) is handed on to each one as its forcarTipo, fragmentosComFisica makes their colliders
/// solid, and enviarFragmentos receives them all once they exist.
/// </summary>
public class InimigoAsteroid : Inimigo
{
    public InimigoAsteroidFragmento fragmento;
    public int qtdFragmentos = 3;
    public bool dispararFragmentos;
    public bool fragmentosComFisica;
    public int forcarFragmentoTipo = -1;
    public System.Action<InimigoAsteroidFragmento[]> enviarFragmentos;

    void Start()
    {
        initInimigo();
    }

    public override void posMorte()
    {
        Vector2 velocidade = GetComponent<Rigidbody2D>().velocity;
        InimigoAsteroidFragmento[] fragmentos = new InimigoAsteroidFragmento[qtdFragmentos];
        for (int i = 0; i < qtdFragmentos; i++)
        {
            fragmentos[i] = Instantiate(fragmento, transform.position + (Vector3)(Random.insideUnitCircle * transform.localScale.x * 0.5f), Quaternion.identity);
            fragmentos[i].forcarTipo = forcarFragmentoTipo;
            if (fragmentosComFisica) fragmentos[i].GetComponent<Collider2D>().isTrigger = false;
            if (dispararFragmentos)
            {
                // Each one is aimed at the ship, up to 15 degrees off.
                Vector2 direcao = Quaternion.Euler(0, 0, Random.Range(-15f, 15f)) * (GM.instance.Nave.transform.position - fragmentos[i].transform.position).normalized;
                fragmentos[i].GetComponent<Rigidbody2D>().velocity = direcao * 10;
            }
            else
            {
                fragmentos[i].GetComponent<Rigidbody2D>().velocity = velocidade + Random.insideUnitCircle.normalized * Random.Range(2f, 4f);
            }
        }
        if (enviarFragmentos != null) enviarFragmentos(fragmentos);
    }
}
