using System.Collections;
using UnityEngine;

/// <summary>
/// Stage 2's last boss: a black hole that opens where it is placed, turns, and draws the ship
/// towards it at forcaAtracao units a second while it throws out spiral arms of shots (phase 0);
/// hurt enough, it draws twice as hard and adds rings (phase 1). Touching it costs its collision
/// damage.
/// </summary>
public class InimigoBlackHole : Boss
{
    public SuperEmitter superEmitter;
    public float forcaAtracao = 2;

    void Start()
    {
        initBoss();
        transform.surgirComScale(2);
        transform.girar(2);
    }

    void FixedUpdate()
    {
        Nave nave = GM.instance.Nave;
        if (!nave.ativada) return;
        Vector3 direcao = transform.position - nave.transform.position;
        float atracao = (comportamento >= 1 ? 2 : 1) * forcaAtracao * Time.fixedDeltaTime;
        nave.transform.position += direcao.normalized * Mathf.Min(atracao, direcao.magnitude);
    }

    public override IEnumerator R_comportamento()
    {
        int fase = comportamento;
        yield return new WaitForSeconds(fase == 0 ? 2 : 1);
        int passo = 0;
        while (comportamento == fase)
        {
            int bracos = dificuldade == 2 ? 5 : 4;
            for (int i = 0; i < bracos; i++)
                superEmitter.dispararTiroInimigo(2, transform.eulerAngles.z + i * 360f / bracos, 6, transform.position, gameObject);
            // In phase 1 a ring goes out every 20 steps, about once every 4 seconds.
            if (fase >= 1 && passo % 20 == 0)
                superEmitter.dispararTiroInimigoEmCirculo(1, 0, 5, transform.position, 1, dificuldade == 2 ? 24 : 16, gameObject);
            passo++;
            yield return new WaitForSeconds(0.2f);
        }
    }
}
