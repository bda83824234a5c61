/*
 * A Viper with two claws. While seguirAlvo is set, FixedUpdate turns it toward its target and
 * drives it forward at velocidade. Start picks a routine from comportamento. Routine 0,
 * proximoNave, cycles the defend, prepare and attack poses according to distance from the ship.
 * Routine 1, beyblade, homes in, defends once, then opens red-trailed claws and spins the
 * container in endless pulses. Each pose routine kills a claw's running tweens before starting new
 * ones, and each checks whether the claw still exists.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class InimigoViperClaw : InimigoViper
{
    public GameObject garraL;
    public TrailRenderer trailL;
    public GameObject garraR;
    public TrailRenderer trailR;
    Transform alvo;
    bool seguirAlvo;
    public GameObject container;
    public int comportamento;
    public enum Comportamento
    {
        Descer = 0,
        Perseguir = 1
    }
    /// <summary>
    /// After any pose routine, at most one of these flags is true. proximoNave uses them so it does
    /// not re-enter the pose it is already in.
    /// </summary>
    bool defendendo;
    bool preparandoAtaque;
    bool atacando;
    public float velocidade = 2;

    void Start()
    {
        initViper();
        switch (comportamento)
        {
            case 0:
                StartCoroutine(proximoNave());
                break;
            case 1:
                StartCoroutine(beyblade());
                break;
        }
        
    }

    private void FixedUpdate()
    {
        if (seguirAlvo)
        {
            olharPara(alvo.position);
            // Velocity is rewritten every step along the new facing, so the movement steers with
            // the turn.
            GetComponent<Rigidbody2D>().velocity = transform.up * velocidade;
        }
    }

    IEnumerator beyblade()
    {
        alvo = GM.instance.Nave.transform;
        seguirAlvo = true;
        velocidade = 2;
        // Waits until the Viper is between x -23 and 23 before closing the claws.
        yield return new WaitUntil(() => transform.position.x > -23 && transform.position.x < 23);
        yield return StartCoroutine(defender());
        
        yield return new WaitForSeconds(2);

        if (garraL != null)
        {
            garraL.transform.DOKill();
            // A 2 s red trail marks the spinning attack.
            trailL.time = 2;
            trailL.startColor = Color.red;
            trailL.endColor = Color.red;
            garraL.transform.DOLocalRotate(new Vector3(0, 0, 70f), 1);
        }

        if (garraR != null)
        {
            garraR.transform.DOKill();
            trailR.time = 2;
            trailR.startColor = Color.red;
            trailR.endColor = Color.red;
            garraR.transform.DOLocalRotate(new Vector3(0, 0, -70), 1);
        }

        steer = 0.06f;

        StartCoroutine(girarContainer());
    }

    IEnumerator girarContainer()
    {
        bool inverter = false;
        float rotacaoTaxa = 0;

        while (true)
        {
            // The spin rate rises by 0.05 per physics step, about 600 steps to reach 30, while
            // speed gains 0.025 per step; from 2 it peaks near 17. Both then fall back until the
            // rate reaches 0, and the pulse repeats.
            container.transform.Rotate(new Vector3(0, 0, rotacaoTaxa));
            if (rotacaoTaxa < 30 && inverter == false)
            {
                velocidade += 0.025f;
                rotacaoTaxa += 0.05f;
            }
            else
            {
                inverter = true;
            }

            if (inverter)
            {
                if (rotacaoTaxa > 0)
                {
                    rotacaoTaxa -= 0.05f;
                    velocidade -= 0.025f;
                }

                if (rotacaoTaxa <= 0)
                {
                    inverter = false;
                }
            }

            yield return new WaitForFixedUpdate();
        }

    }

    IEnumerator proximoNave()
    {
        yield return new WaitForFixedUpdate(); //Para garantir que o início da variável olharPara seja certo
        alvo = GM.instance.Nave.transform;
        seguirAlvo = true;
        // Speed is 6 on difficulty 2, otherwise 2.
        velocidade = (GM.instance.dificuldade == 2 ? 6 : 2);

        while (true)
        {
            yield return new WaitForFixedUpdate();
            // The ship's distance selects the pose: beyond 10 units, defend; between 4 and 10,
            // prepare; under 4, attack. For example, at 7 units it prepares. Each pose runs to
            // completion before distance is checked again. Because of the flags, staying in the
            // same band does not repeat a pose.
            if ((GM.instance.Nave.transform.position - transform.position).magnitude > 10 && defendendo == false)
            {
                yield return StartCoroutine(defender());
            }
            if ((GM.instance.Nave.transform.position - transform.position).magnitude < 10)
            {
                if ((GM.instance.Nave.transform.position - transform.position).magnitude > 4 && preparandoAtaque == false)
                {
                    yield return StartCoroutine(prepararAtaque());
                }
            }
            if ((GM.instance.Nave.transform.position - transform.position).magnitude < 4 && atacando == false)
            {
                yield return StartCoroutine(atacar());
            }

        }
        
    }

    IEnumerator defender()
    {
        defendendo = true;
        preparandoAtaque = false;
        atacando = false;

        if (garraL != null)
        {
            garraL.transform.DOKill();
            // Defence swings the left claw to -70° and the right to 70°; preparing uses the
            // opposite angles.
            garraL.transform.DOLocalRotate(new Vector3(0, 0, -70), 1);
        }

        if (garraR != null)
        {
            garraR.transform.DOKill();
            garraR.transform.DOLocalRotate(new Vector3(0, 0, 70), 1);
        }

        yield return new WaitForSeconds(1);
    }

    IEnumerator prepararAtaque()
    {
        defendendo = false;
        preparandoAtaque = true;
        atacando = false;

        if (garraL != null)
        {
            garraL.transform.DOKill();
            garraL.transform.DOLocalRotate(new Vector3(0, 0, 70f), 1);
        }

        if (garraR != null)
        {
            garraR.transform.DOKill();
            garraR.transform.DOLocalRotate(new Vector3(0, 0, -70), 1);
        }

        yield return new WaitForSeconds(1);
    }

    IEnumerator atacar()
    {
        defendendo = false;
        preparandoAtaque = false;
        atacando = true;

        if (garraL != null)
        {
            garraL.transform.DOKill();
            // The claws grow to double size and, after 0.2 s, swing from the prepared angles to
            // the defence angles. After 1 s they shrink back, straighten and drop their trails.
            garraL.transform.DOScale(new Vector2(2, 2), 0.3f);
            trailL.time = 0.5f;
            garraL.transform.DOLocalRotate(new Vector3(0, 0, -70), 0.3f).SetDelay(0.2f);
        }

        if (garraR != null)
        {
            garraR.transform.DOKill();
            garraR.transform.DOScale(new Vector2(2, 2), 0.3f);
            trailR.time = 0.5f;
            garraR.transform.DOLocalRotate(new Vector3(0, 0, 70), 0.3f).SetDelay(0.2f);
        }

        yield return new WaitForSeconds(1);

        if (garraL != null)
        {
            garraL.transform.DOKill();
            garraL.transform.DOScale(new Vector2(1, 1), 0.5f);
            trailL.time = 0f;
            garraL.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.5f);
        }

        if (garraR != null)
        {
            garraR.transform.DOKill();
            garraR.transform.DOScale(new Vector2(1, 1), 0.5f);
            trailR.time = 0f;
            garraR.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.5f);
        }

        yield return new WaitForSeconds(0.5f);
    }

    

    
}
