using System.Collections;
using UnityEngine;

/// <summary>
/// A guardian of the DOS container: it circles the place where it appeared, one way or the other by
/// direcaoMovimento, firing at the ship, two shots at a time once iniciarDisparoDuploPublic is
/// called. callbackMorte is told of its death.
/// </summary>
public class InimigoDOSGuardiao : Inimigo
{
    public float raio = 6;
    public float velocidadeGiro = 60;
    public float intervaloDisparo = 1;
    [HideInInspector]
    public bool direcaoMovimento;
    [HideInInspector]
    public System.Action<Inimigo> callbackMorte;

    Vector3 centro;
    float angulo;
    IEnumerator R_disparar;

    void Start()
    {
        initInimigo();
        centro = transform.position;
        R_disparar = disparar(false);
        StartCoroutine(R_disparar);
    }

    void FixedUpdate()
    {
        angulo += (direcaoMovimento ? velocidadeGiro : -velocidadeGiro) * Time.fixedDeltaTime;
        transform.position = centro + Quaternion.Euler(0, 0, angulo) * Vector3.down * raio;
    }

    IEnumerator disparar(bool duplo)
    {
        while (true)
        {
            yield return new WaitForSeconds(intervaloDisparo);
            if (duplo)
            {
                HyperEmitter.instance.dispararTiroInimigoEm(0, GM.instance.Nave.transform.position, 9, transform.position, gameObject, -5);
                HyperEmitter.instance.dispararTiroInimigoEm(0, GM.instance.Nave.transform.position, 9, transform.position, gameObject, 5);
            }
            else
            {
                HyperEmitter.instance.dispararTiroInimigoEm(0, GM.instance.Nave.transform.position, 9, transform.position, gameObject);
            }
        }
    }

    public void iniciarDisparoDuploPublic()
    {
        StopCoroutine(R_disparar);
        R_disparar = disparar(true);
        StartCoroutine(R_disparar);
    }

    public override void posMorte()
    {
        if (callbackMorte != null) callbackMorte(this);
    }
}
