/*
 * Small enemy that fires at the player ship on a fixed cooldown for as long as it exists, adding
 * two extra shots on difficulty 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class InimigoTerranMini : Inimigo
{
    public GameObject superEmitter;
    private GameObject dummyFather;
    public float tiroCooldown = 2f;
    // Use this for initialization
    void Start () {
        initInimigo();
        StartCoroutine(atirar());
	}

    IEnumerator atirar()
    {
        while (true)
        {
            int vlr = 0;
            // Counts fixed-update steps assuming a 0.02s step, so the default 2s cooldown waits
            // 100 steps.
            while (vlr < tiroCooldown / 0.02f)
            {
                yield return new WaitForFixedUpdate();
                vlr++;
            }

            superEmitter.GetComponent<SuperEmitter>().dispararTiroInimigoEm(0, GM.instance.Nave.transform.position, 5.5f, superEmitter.transform.position);

            if(dificuldade == 2){
                // The two extra shots differ only in the final 10 and -10 argument, a mirrored
                // pair.
                superEmitter.GetComponent<SuperEmitter>().dispararTiroInimigoEm(2, GM.instance.Nave.transform.position, 5f, superEmitter.transform.position, null, 10f);
                superEmitter.GetComponent<SuperEmitter>().dispararTiroInimigoEm(2, GM.instance.Nave.transform.position, 5f, superEmitter.transform.position, null, -10f);
            }
        }
    }
}
