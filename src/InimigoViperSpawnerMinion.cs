/*
 * Runs a minion's spawn sequence and then its wandering attack: animSpawn lifts it 8 units while
 * spinning and lowers VFXSpawn._Fade by 0.01 per step for 100 steps, about 2 s, then starts a
 * sway, the shooting and retargeting coroutines, and sets perambular so FixedUpdate begins moving
 * it toward alvo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class InimigoViperSpawnerMinion : Inimigo
{

    public _2dxFX_NewTeleportation2 VFXSpawn;
    bool perambular;
    Vector2 alvo;

    void Start()
    {
        initInimigo();
        StartCoroutine(animSpawn());
    }

    IEnumerator animSpawn()
    {
        transform.DOMoveY(transform.position.y+8, 1);
        transform.DORotate((new Vector3(0,0,1060)), 2, RotateMode.FastBeyond360);
        for(int vlr = 0; vlr < 100; vlr++){
            VFXSpawn._Fade-=0.01f;
            yield return new WaitForSeconds(0.02f);
        }
        transform.DORotate((new Vector3(0,0,20)), 2).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
        StartCoroutine(atirar());
        StartCoroutine(alvoAleatorio());
        perambular = true;
    }

    IEnumerator alvoAleatorio(){
        while (true)
        {
            // The y call takes int arguments, so it returns a whole number from -10 to 12, while x
            // is a float in -23..23.
            alvo = new Vector2(Random.Range(-23f, 23f), Random.Range(-10, 13));
            yield return new WaitForSeconds(2);
            
        }
    }

    IEnumerator atirar()
    {
        while (true)
        {
            yield return new WaitForSeconds(2);
            HyperEmitter.instance.dispararTiroInimigoEm(1, GM.instance.Nave.transform.position, 12, transform.position, null, 10);
            HyperEmitter.instance.dispararTiroInimigoEm(1, GM.instance.Nave.transform.position, 12, transform.position, null, -10);

        }
    }
    void FixedUpdate()
    {
        if(perambular){
            // Moves at most 0.05 units per physics step and stops at alvo; a new target every 2 s
            // may replace it before it is reached.
            this.transform.position = Vector2.MoveTowards(transform.position, alvo, 0.05f);
        }
    }
}
