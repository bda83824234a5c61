/*
 * A turret enemy that turns to face the player ship every physics step and runs an endless attack
 * pattern chosen by comportamentoAtaque. Each shot snaps the barrel objects turretL and turretR
 * down to local y 0.55, and FixedUpdate slides them back up, which gives a recoil motion.
 * criarVinculo can attach the turret to another Inimigo. The turret then copies that enemy's
 * position each step, can switch off its collision with shots until the turret is destroyed, dies
 * quietly if the linked enemy disappears, and can take the linked enemy down with it.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class InimigoTerranTurret : Inimigo
{
    public GameObject turretL;
    public GameObject turretR;
    public Transform[] waypoints;
    public ParticleSystem impactWave;
    public InimigoBulletGigante bulletGigante;
    public AudioClip SFXdisparoGrande;
    public bool desativarColisaoTiroDoVinculo;
    public bool destruirVinculoAoMorrer;
    /// <summary>
    /// Set only by criarVinculo. Unity reports a destroyed object as null, so this reference alone
    /// cannot tell "never linked" apart from "link destroyed".
    /// </summary>
    Inimigo vinculo;
    /// <summary>
    /// Marks that a link was made, so a null vinculo in FixedUpdate means the linked enemy is gone.
    /// </summary>
    bool achouVinculo;
    public int comportamentoAtaque;
    /// <summary>
    /// The linked enemy's colidirComTiro value from before the link, restored in
    /// OnDestroyAdicional.
    /// </summary>
    bool colidirComTirosValorOriginal;

    void Start() 
    {
        initInimigo();
        StartCoroutine(atacar());
    }

    IEnumerator atacar()
    {
        if (comportamentoAtaque == 0)
        {
            // One full left-right cycle takes two delays: 1.5 s on difficulty 2, otherwise 2.5 s.
            float delay = GM.instance.dificuldade == 2 ? .75f : 1.25f;
            while (true)
            {
                
                yield return new WaitForSeconds(delay);
                // The left barrel recoils and fires from waypoints[1], and the right barrel below
                // fires from waypoints[0]. Each fires a three-bullet fan at -10°, 0° and +10° off
                // the turret's facing, at speed 12.
                turretL.transform.localPosition = new Vector2(turretL.transform.localPosition.x, 0.55f);
                HyperEmitter.instance.dispararTiroInimigo(2, transform.rotation.eulerAngles.z - 10, 12, waypoints[1].position);
                HyperEmitter.instance.dispararTiroInimigo(2, transform.rotation.eulerAngles.z, 12, waypoints[1].position);
                HyperEmitter.instance.dispararTiroInimigo(2, transform.rotation.eulerAngles.z + 10, 12, waypoints[1].position);
                
                yield return new WaitForSeconds(delay);
                turretR.transform.localPosition = new Vector2(turretR.transform.localPosition.x, 0.55f);
                HyperEmitter.instance.dispararTiroInimigo(2, transform.rotation.eulerAngles.z - 10, 12, waypoints[0].position);
                HyperEmitter.instance.dispararTiroInimigo(2, transform.rotation.eulerAngles.z, 12, waypoints[0].position);
                HyperEmitter.instance.dispararTiroInimigo(2, transform.rotation.eulerAngles.z + 10, 12, waypoints[0].position);
                
            }
        }

        if (comportamentoAtaque == 1)
        {
            while (true)
            {
                // The red tint lasts exactly as long as the 2 s wait that follows, as a warning
                // before the blast.
                turretL.GetComponent<SpriteRenderer>().DOColor(Color.red, 2).SetEase(Ease.Linear);
                turretR.GetComponent<SpriteRenderer>().DOColor(Color.red, 2).SetEase(Ease.Linear);
                yield return new WaitForSeconds(2);
                turretL.transform.localPosition = new Vector2(turretL.transform.localPosition.x, 0.55f);
                turretR.transform.localPosition = new Vector2(turretR.transform.localPosition.x, 0.55f);
                // Ten bullets from waypoints[2], each with a random spread of ±20° and a random
                // speed from 10 to 16.
                for (int i = 0; i < 10; i++)
                {
                    HyperEmitter.instance.dispararTiroInimigo(1, transform.rotation.eulerAngles.z + Random.Range(-20f, 20f), Random.Range(10f, 16f), waypoints[2].position);
                }

                if (GM.instance.dificuldade == 2)
                {
                    // Difficulty 2 adds eight slower type-2 bullets, in pairs mirrored about the
                    // facing at 25°, 20°, 15° and 2°.
                    HyperEmitter.instance.dispararTiroInimigo(2, transform.rotation.eulerAngles.z - 25, 8, waypoints[2].position);
                    HyperEmitter.instance.dispararTiroInimigo(2, transform.rotation.eulerAngles.z - 20, 8, waypoints[2].position);
                    HyperEmitter.instance.dispararTiroInimigo(2, transform.rotation.eulerAngles.z - 15, 8, waypoints[2].position);

                    HyperEmitter.instance.dispararTiroInimigo(2, transform.rotation.eulerAngles.z + 2, 8, waypoints[2].position);
                    HyperEmitter.instance.dispararTiroInimigo(2, transform.rotation.eulerAngles.z - 2, 8, waypoints[2].position);

                    HyperEmitter.instance.dispararTiroInimigo(2, transform.rotation.eulerAngles.z + 25, 8, waypoints[2].position);
                    HyperEmitter.instance.dispararTiroInimigo(2, transform.rotation.eulerAngles.z + 20, 8, waypoints[2].position);
                    HyperEmitter.instance.dispararTiroInimigo(2, transform.rotation.eulerAngles.z + 15, 8, waypoints[2].position);
                }

                Instantiate(impactWave, waypoints[2].position, Quaternion.identity);
                turretL.GetComponent<SpriteRenderer>().DOColor(Color.white, 1).SetEase(Ease.Linear);
                turretR.GetComponent<SpriteRenderer>().DOColor(Color.white, 1).SetEase(Ease.Linear);
                // The cycle repeats every 3 s: 2 s of warning, then 1 s while the tint fades back
                // to white.
                yield return new WaitForSeconds(1);
            }
        }

        if (comportamentoAtaque == 2)
        {
            while (true)
            {
                turretL.GetComponent<SpriteRenderer>().DOColor(Color.red, 2).SetEase(Ease.Linear);
                turretR.GetComponent<SpriteRenderer>().DOColor(Color.red, 2).SetEase(Ease.Linear);
                yield return new WaitForSeconds(2);
                turretL.transform.localPosition = new Vector2(turretL.transform.localPosition.x, 0.55f);
                turretR.transform.localPosition = new Vector2(turretR.transform.localPosition.x, 0.55f);

                // disparar returns the spawned object, which is then doubled in size and given
                // dano 3 and explodirComDisparos.
                GameObject gTemp = HyperEmitter.instance.disparar(bulletGigante.gameObject, transform.rotation.eulerAngles.z, 6, waypoints[2].position);
                gTemp.transform.localScale = new Vector3(2, 2, 2);
                gTemp.GetComponent<InimigoBulletGigante>().dano = 3;

                gTemp.GetComponent<InimigoBulletGigante>().explodirComDisparos = true;

                // The gravity variant of the burst applies only below difficulty 2.
                if (GM.instance.dificuldade < 2)
                {
                    gTemp.GetComponent<InimigoBulletGigante>().explodirComDisparosGravidade = true;
                }

                Instantiate(impactWave, waypoints[2].position, Quaternion.identity);
                turretL.GetComponent<SpriteRenderer>().DOColor(Color.white, 1).SetEase(Ease.Linear);
                turretR.GetComponent<SpriteRenderer>().DOColor(Color.white, 1).SetEase(Ease.Linear);
                SFX.instance.tocarSFXAltaPrioridade(SFXdisparoGrande, 0.2f, 0.5f);
                yield return new WaitForSeconds(1);
            }
        }
        
    }


    /// <summary>
    /// If desativarColisaoTiroDoVinculo is set, the linked enemy's current flag is saved before it
    /// is cleared. The save happens before the clear, so the value recorded is the one it had
    /// before this link.
    /// </summary>
    public void criarVinculo(Inimigo objetoASerVinculado)
    {
        vinculo = objetoASerVinculado;
        achouVinculo = true;

        if (desativarColisaoTiroDoVinculo)
        {
            colidirComTirosValorOriginal = objetoASerVinculado.colidirComTiro;
            objetoASerVinculado.colidirComTiro = false;
        }
        
    }

    /// <summary>
    /// The saved flag is restored before any Morrer call. If the linked enemy is already destroyed,
    /// the null check skips both steps.
    /// </summary>
    public override void OnDestroyAdicional()
    {
        if (vinculo != null)
        {
            if (desativarColisaoTiroDoVinculo)
            {
                vinculo.colidirComTiro = colidirComTirosValorOriginal;
            }

            if (destruirVinculoAoMorrer)
            {
                vinculo.Morrer(true);
            }
            
        }
    }



    private void FixedUpdate()
    {
        if (achouVinculo && morto == false)
        {
            // The linked enemy is gone. Drops and the death explosion are suppressed before dying,
            // and the return skips aiming and recoil this step.
            if (vinculo == null)
            {
                ignorarDrop = true;
                ExplosaoMorte = null;
                Morrer(true);
                return;
            }
            else
            {
                // Copies the position every physics step, so the turret rides on the linked enemy.
                transform.position = vinculo.transform.position;
            }
        }

        olharPara(GM.instance.Nave.transform.position);

        // Each barrel rises 0.04 per physics step until it reaches 2.2. From the 0.55 firing
        // position that takes 42 steps.
        if (turretL.transform.localPosition.y < 2.2f)
        {
            turretL.transform.localPosition = new Vector2(turretL.transform.localPosition.x, turretL.transform.localPosition.y + 0.04f);
        }

        if (turretR.transform.localPosition.y < 2.2f)
        {
            turretR.transform.localPosition = new Vector2(turretR.transform.localPosition.x, turretR.transform.localPosition.y + 0.04f);
        }
    }

    

    
}
