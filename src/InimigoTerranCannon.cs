/*
 * Drives a cannon enemy that enters by tweening to y 6, spins a child named SpinnerCannon 2
 * degrees every physics step, and fires patterns aimed by that spin. Start launches three
 * independent coroutines. R_init raises health on hard, R_atirar runs the endless firing loop
 * chosen by comportamento, and R_movimentar drifts the cannon around where it ends up after
 * entering. Difficulty 2 is read live from GM.instance each time it matters, so it adds shots or
 * shortens pauses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


public class InimigoTerranCannon : Inimigo
{

    /// <summary>
    /// Selects the firing pattern in R_atirar: 0, 1 or 2; any other value leaves the cannon moving
    /// without firing.
    /// </summary>
    public int comportamento;
    public GameObject superEmitter;
    /// <summary>
    /// Checked once per move in R_movimentar; clearing it stops the drifting after the current
    /// move's wait ends.
    /// </summary>
    public bool movimentar = true;
    GameObject SpinnerCannon;

    




    void Start()
    {
        initInimigo();
        StartCoroutine(R_init());
        
        // Transform.Find returns null when no child has this name, and .gameObject then throws, so
        // the prefab must contain this child before FixedUpdate uses it.
        SpinnerCannon = transform.Find("SpinnerCannon").gameObject;

        StartCoroutine(R_atirar());

        StartCoroutine(R_movimentar());
    }

    IEnumerator R_init()
    {
        // Waiting to the end of the frame makes the multiplier act on vida as it stands after this
        // frame's other Start code; for example, 20 becomes 30 on hard.
        yield return new WaitForEndOfFrame();
        if(GM.instance.dificuldade == 2)
        {
            vida *= 1.5f;
        }        
    }
    
    void FixedUpdate()
    {
        // Every shot angle in R_atirar adds this rotation's z, so the 2 degrees per physics step
        // make the patterns sweep around.
        SpinnerCannon.transform.Rotate(new Vector3(0, 0, 2));
    }

    IEnumerator R_atirar()
    {
        // Entry tween to y 6 over 3 s, started without waiting; firing begins after four
        // end-of-frame waits, while the cannon is still moving.
        transform.DOMoveY(6, 3);
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        switch(comportamento)
        {
            case 0: //lotinho de tiros
                // No loop here has a break, so the end of each case is unreachable, which is what
                // lets C# accept the switch without break statements.
                while(true)
                {
                    yield return new WaitForSeconds(0.5f);
                    // Three shots at z, z+125 and z+235. Hard adds shots 10 degrees to either side
                    // of each, for nine per volley every 0.5 s.
                    superEmitter.GetComponent<SuperEmitter>().dispararTiroInimigo(1, SpinnerCannon.transform.rotation.eulerAngles.z, 10, superEmitter.transform.position);
                    superEmitter.GetComponent<SuperEmitter>().dispararTiroInimigo(1, 125 + SpinnerCannon.transform.rotation.eulerAngles.z, 10, superEmitter.transform.position);
                    superEmitter.GetComponent<SuperEmitter>().dispararTiroInimigo(1, 235 + SpinnerCannon.transform.rotation.eulerAngles.z, 10, superEmitter.transform.position);
                    if(GM.instance.dificuldade == 2)
                    {
                        superEmitter.GetComponent<SuperEmitter>().dispararTiroInimigo(1, SpinnerCannon.transform.rotation.eulerAngles.z - 10, 10, superEmitter.transform.position);
                        superEmitter.GetComponent<SuperEmitter>().dispararTiroInimigo(1, 115 + SpinnerCannon.transform.rotation.eulerAngles.z, 10, superEmitter.transform.position);
                        superEmitter.GetComponent<SuperEmitter>().dispararTiroInimigo(1, 225 + SpinnerCannon.transform.rotation.eulerAngles.z, 10, superEmitter.transform.position);
                        superEmitter.GetComponent<SuperEmitter>().dispararTiroInimigo(1, SpinnerCannon.transform.rotation.eulerAngles.z + 10, 10, superEmitter.transform.position);
                        superEmitter.GetComponent<SuperEmitter>().dispararTiroInimigo(1, 135 + SpinnerCannon.transform.rotation.eulerAngles.z, 10, superEmitter.transform.position);
                        superEmitter.GetComponent<SuperEmitter>().dispararTiroInimigo(1, 245 + SpinnerCannon.transform.rotation.eulerAngles.z, 10, superEmitter.transform.position);
                    }
                                       
                }

            case 1: //Energias rosa + Energias mini
                while (true)
                {
                    // 80 fixed steps of idle (1.6 s at a 0.02 s step), then three volleys three
                    // steps apart, passing 3 where pattern 0 passes 1.
                    for (int i = 0; i < 80; i++)
                    {
                        yield return new WaitForFixedUpdate();
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        yield return new WaitForFixedUpdate();
                        yield return new WaitForFixedUpdate();
                        yield return new WaitForFixedUpdate();
                        superEmitter.GetComponent<SuperEmitter>().dispararTiroInimigo(3, SpinnerCannon.transform.rotation.eulerAngles.z, 10, superEmitter.transform.position);
                        superEmitter.GetComponent<SuperEmitter>().dispararTiroInimigo(3, 125 + SpinnerCannon.transform.rotation.eulerAngles.z, 10, superEmitter.transform.position);
                        superEmitter.GetComponent<SuperEmitter>().dispararTiroInimigo(3, 235 + SpinnerCannon.transform.rotation.eulerAngles.z, 10, superEmitter.transform.position);
                    }
                    for (int i = 0; i < 20; i++)
                    {
                        yield return new WaitForFixedUpdate();
                    }
                    // After a 20-step gap, hard adds three more volleys that pass 2 as the first
                    // argument.
                    if(GM.instance.dificuldade == 2)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            yield return new WaitForFixedUpdate();
                            yield return new WaitForFixedUpdate();
                            yield return new WaitForFixedUpdate();
                            superEmitter.GetComponent<SuperEmitter>().dispararTiroInimigo(2, SpinnerCannon.transform.rotation.eulerAngles.z, 10, superEmitter.transform.position);
                            superEmitter.GetComponent<SuperEmitter>().dispararTiroInimigo(2, 125 + SpinnerCannon.transform.rotation.eulerAngles.z, 10, superEmitter.transform.position);
                            superEmitter.GetComponent<SuperEmitter>().dispararTiroInimigo(2, 235 + SpinnerCannon.transform.rotation.eulerAngles.z, 10, superEmitter.transform.position);
                        }
                    }
                }

            case 2://Mega circulos
                while (true)
                {
                    // Six rings five steps apart. On hard, six more rings three steps apart
                    // follow, and each of their bullets is given executarComportamento(2, 0, 0,
                    // 0).
                    for (int i = 0; i < 6; i++)
                    {
                        yield return new WaitForFixedUpdate();
                        yield return new WaitForFixedUpdate();
                        yield return new WaitForFixedUpdate();
                        yield return new WaitForFixedUpdate();
                        yield return new WaitForFixedUpdate();
                        superEmitter.GetComponent<SuperEmitter>().dispararTiroInimigoEmCirculo(1, 0, 8, superEmitter.transform.position, 0.1f, 15, null, true);
                    }
                    if (GM.instance.dificuldade == 2)
                    {
                        for (int i = 0; i < 6; i++)
                        {
                            yield return new WaitForFixedUpdate();
                            yield return new WaitForFixedUpdate();
                            yield return new WaitForFixedUpdate();
                            TiroInimigoGenerico[] tiros = superEmitter.GetComponent<SuperEmitter>().dispararTiroInimigoEmCirculo(2, 0, 10, superEmitter.transform.position, 0.1f, 15, null, true);
                            for (int i3 = 0; i3 < tiros.Length; i3++)
                            {
                                tiros[i3].executarComportamento(2, 0, 0, 0);
                            }
                        }
                    }
                    // The pause between cycles is 2 s on hard and 4 s otherwise.
                    yield return new WaitForSeconds(2);
                    if(GM.instance.dificuldade < 2)
                    {
                        yield return new WaitForSeconds(2);
                    }
                }
        }
    }

    IEnumerator R_movimentar()
    {
        // The 3 s wait matches the entry tween's length, so the anchor is taken roughly where that
        // tween ends.
        yield return new WaitForSeconds(3);
        Vector2 posicaoInicial = transform.position;
        while (true)
        {
            if(!movimentar)
            {
                break;
            }
            // Each move goes to a random point within 10 units sideways and 4 vertically of the
            // anchor, not of the current position, so the cannon stays inside that 20 by 8 box.
            // Waiting the same random 2 to 5 s keeps one move from starting before the last one
            // ends.
            float randomTempo = Random.Range(2f, 5f);
            transform.DOMove(new Vector2(posicaoInicial.x + Random.Range(-10f,10f), posicaoInicial.y + Random.Range(-4f, 4f)), randomTempo).SetEase(Ease.InOutSine);
            yield return new WaitForSeconds(randomTempo);
        }
    }
}
