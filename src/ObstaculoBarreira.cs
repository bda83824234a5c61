/*
 * Builds a barrier obstacle that fades in when it spawns. When its health runs out, it spawns an
 * explosion, moves onto GM's deactivated layer, fades back out through the same effect and then
 * destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObstaculoBarreira : Obstaculo
{
    public ExplosaoVFX barreiraExplosao;
    public AudioClip SFXspawn;
    public _2dxFX_NewTeleportation2 VFXSpawn;

    // Start is called before the first frame update
    void Start()
    {
        initObstaculo();

        StartCoroutine(animSpawn(true));
    }

    public override void triggerVidaAcabou()
    {
        Instantiate(barreiraExplosao, transform.position, Quaternion.identity);

        gameObject.layer = GM.instance.layerDesativados;

        StartCoroutine(animSpawn(false));
    }

    /// <summary>
    /// Each direction takes 100 steps of 0.01 with a 0.02 s wait between them, so _Fade moves by
    /// 1.0 over about 2 seconds.
    /// </summary>
    IEnumerator animSpawn(bool aparecer)
    {
        if (aparecer)
        {
            SFX.instance.tocarSFXAltaPrioridade(SFXspawn, 0.4f, 0.3f);

            int vlr = 0;
            while (vlr < 100) 
            { 
                VFXSpawn._Fade -= 0.01f; 
                yield return new WaitForSeconds(0.02f); 
                vlr++; 
            }

            // The effect is turned off once the fade-in is complete.
            VFXSpawn.enabled = false;
        }
        else
        {
            SFX.instance.tocarSFXAltaPrioridade(SFXspawn, -0.4f, 0.3f);

            // The effect is turned back on before fading, because the fade-in left it disabled.
            VFXSpawn.enabled = true;
            int vlr = 0;
            while (vlr < 100) 
            { 
                VFXSpawn._Fade += 0.01f; 
                yield return new WaitForSeconds(0.02f); 
                vlr++; 
            }

            // The barrier is removed only after the fade-out has finished.
            Destroy(gameObject);
        }
    }
}
