/*
 * Shows live counts of enemies, drones, shots, enemy shots and pickups from GM. After waiting one
 * frame, it either refreshes the counts every 0.25 s or hides its object when GM's debug flag is
 * off.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DEBUGInfo : MonoBehaviour
{
    public Text InimigosText;
    public Text DronesText;
    public Text TirosText;
    public Text TirosInimigoText;
    public Text PickUpsText;

    void Start()
    {
        StartCoroutine(lateStart());
    }

    IEnumerator lateStart()
    {
        yield return new WaitForEndOfFrame();

        if (GM.instance.DEBUGinfoAtivado == true)
            StartCoroutine(atualizar());
        else
            gameObject.SetActive(false);
    }

    IEnumerator atualizar()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.25f);
            // The refresh loop never exits by itself; it stops only when the object is disabled or
            // destroyed.
            InimigosText.text = GM.instance.ListaInimigos.Count.ToString();
            DronesText.text = GM.instance.ListaDrones.Count.ToString();
            TirosText.text = GM.instance.ListaTiros.Count.ToString();
            TirosInimigoText.text = GM.instance.ListaTirosInimigos.Count.ToString();
            PickUpsText.text = GM.instance.ListaPickUp.Count.ToString();
        }
    }
}
