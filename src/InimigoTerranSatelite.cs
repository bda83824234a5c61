/*
 * Drone that picks a movement pattern and an attack pattern from two public ints. Start tints it
 * by attack mode and launches the movement coroutine, which repositions the drone and runs the
 * attack coroutine inside its loop. FixedUpdate keeps turning it toward the ship while olharNave
 * is true, and each attack clears that flag to lock the aim before firing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class InimigoTerranSatelite : Inimigo
{
    public GameObject abaL;
    public GameObject abaR;
    public GameObject canhao;
    public GameObject corpo;

    public int comportamentoMovimento; //forma que vai andar
    public int comportamentoAtaque; //modo de tiro
    
    public InimigoRaio raio;
    public TiroInimigoGenerico tiro;
    public ParticleSystem charge;
    public ParticleSystem shockwave;

    public AudioClip SFXdisparoLaser;

    bool olharNave = true;

	// Use this for initialization
	void Start () {
        initInimigo();
        mudarCor(comportamentoAtaque);
        StartCoroutine(iniciarComportamentoMovimento());
	}

    /// <summary>
    /// Maps attack modes 0 to 3 to hue shifts 0, 156, 193 and 57 on the flaps and body; any other
    /// index keeps 0. The cannon is not tinted.
    /// </summary>
    void mudarCor(int indice)
    {
        int vlr = 0;
        if (indice == 0)
            vlr = 0;

        if (indice == 1)
            vlr = 156;

        if (indice == 2)
            vlr = 193;

        if (indice == 3)
            vlr = 57;

        abaL.GetComponent<_2dxFX_AL_ColorChange>()._HueShift = vlr;
        abaR.GetComponent<_2dxFX_AL_ColorChange>()._HueShift = vlr;
        corpo.GetComponent<_2dxFX_AL_ColorChange>()._HueShift = vlr;

    }
	
    void FixedUpdate()
    {
        if(olharNave)
            olharPara(GM.instance.Nave.transform.position);
    }

    IEnumerator iniciarComportamentoMovimento()
    {
        yield return new WaitForEndOfFrame();

        if(comportamentoMovimento == 0)
        {
            while (true)
            {
                // The int overload of Random.Range excludes the maximum, so x falls in -16..15 and
                // y in -11..10, whole units only.
                Vector2 novaPosicao = new Vector2(Random.Range(-16, 16), Random.Range(-11, 11));
                
                transform.DOMove(novaPosicao, 1.5f).SetEase(Ease.InOutCubic);

                // The attack starts 0.5s into the 1.5s move, so the drone begins charging while
                // still sliding; the next move waits for the whole attack plus 1s.
                yield return new WaitForSeconds(0.5f);

                // With attack mode 2 this call never returns, so the drone makes only its first
                // move.
                yield return StartCoroutine(iniciarComportamentoAtaque());

                yield return new WaitForSeconds(1f);
            }
        }
        if (comportamentoMovimento == 1)
        {
            while (true)
            {
                // Same loop as mode 0, limited to the left half: x from -16 to -1.
                Vector2 novaPosicao = new Vector2(Random.Range(-16, 0), Random.Range(-11, 11));

                transform.DOMove(novaPosicao, 1.5f).SetEase(Ease.InOutCubic);

                yield return new WaitForSeconds(0.5f);

                yield return StartCoroutine(iniciarComportamentoAtaque());

                yield return new WaitForSeconds(1f);
            }
        }
        if (comportamentoMovimento == 2)
        {
            transform.DOMove(new Vector2(16f, 10f), 1f);
            yield return new WaitForSeconds(1f);
            // After reaching (16, 10), the drone sweeps between x 16 and -16 forever with a yoyo
            // loop. The attack is started only once here, so with attack modes 0 or 1 the
            // coroutine ends while the sweep continues.
            transform.DOMove(new Vector2(-16f, 10f), 3f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutCubic);
            yield return StartCoroutine(iniciarComportamentoAtaque());
        }
    }

    IEnumerator iniciarComportamentoAtaque()
    {
        // Mode 0 lasts about 2.3s, or 2.5s on difficulty 2: 1s wind-up, 0.3s, the optional 0.2s
        // burst and a 1s cooldown.
        if (comportamentoAtaque == 0)
        {
            // Opening the flaps and reddening the cannon form the 1s wind-up before the aim locks.
            abaL.transform.DOLocalRotate(new Vector3(0f, 0f, 70f), 2f).SetEase(Ease.OutBack);
            abaR.transform.DOLocalRotate(new Vector3(0f, 0f, -70f), 2f).SetEase(Ease.OutBack);
            canhao.GetComponent<SpriteRenderer>().DOColor(Color.red, 1f);
            yield return new WaitForSeconds(1f);
            // The aim locks here so the beam, spawned as a child, points where the drone last
            // faced.
            olharNave = false;
            InimigoRaio raioTemp = Instantiate(raio, transform);
            raioTemp.transform.localRotation = Quaternion.Euler(0, 0, 90f);
            raioTemp.delay = 0.3f;
            raioTemp.dano = 2;
            raioTemp.tempoAtivacao = 0.5f;
            raioTemp.tempoVida = 0.5f;
            yield return new WaitForSeconds(0.3f);
            ParticleSystem shockwaveTemp = Instantiate(shockwave, this.transform.position, Quaternion.identity);
            shockwaveTemp.transform.localScale = new Vector3(2, 2, 2);
            SFX.instance.tocarSFX(SFXdisparoLaser, 1f, 0.5f, 8);

            if (GM.instance.dificuldade == 2)
            {
                int vlr = 0;
                while (vlr < 4)
                {
                    // On difficulty 2, four shots go out 0.05s apart, each at a random angle
                    // within 40 degrees of the facing.
                    HyperEmitter.instance.dispararTiroInimigo(2, transform.rotation.eulerAngles.z + Random.Range(-40f, 40f), 8f, transform.position);
                    yield return new WaitForSeconds(0.05f);
                    vlr++;
                }
            }
            abaL.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 2f).SetEase(Ease.InOutCubic);
            abaR.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 2f).SetEase(Ease.InOutCubic);
            yield return new WaitForSeconds(1f);
            canhao.GetComponent<SpriteRenderer>().DOColor(Color.white, 1f);
            // Detaching the beam before aiming resumes keeps it from turning with the drone.
            raioTemp.transform.parent = null;
            olharNave = true;

        }
        else if(comportamentoAtaque == 1)
        {
            abaL.transform.DOLocalRotate(new Vector3(0f, 0f, 70f), 2f).SetEase(Ease.OutBack);
            abaR.transform.DOLocalRotate(new Vector3(0f, 0f, -70f), 2f).SetEase(Ease.OutBack);
            canhao.GetComponent<SpriteRenderer>().DOColor(Color.red, 3f);
            // The cannon reddens over 3s; the aim locks at 2.8s, 0.2s before the burst.
            yield return new WaitForSeconds(2.8f);
            olharNave = false;
            yield return new WaitForSeconds(0.2f);
            ParticleSystem shockwaveTemp = Instantiate(shockwave, this.transform.position, Quaternion.identity);
            shockwaveTemp.transform.localScale = new Vector3(2, 2, 2);
            SFX.instance.tocarSFX(SFXdisparoLaser, 1f, 0.5f, 8);
            int vlr = 0;
            // Six rounds 0.05s apart: each round sends one type-1 shot within 10 degrees and one
            // type-0 within 20 degrees, plus a type-2 within 40 degrees on difficulty 2. That
            // makes 12 or 18 shots in 0.3s.
            while (vlr < 6)
            {
                    HyperEmitter.instance.dispararTiroInimigo(1, transform.rotation.eulerAngles.z + Random.Range(-10f, 10f), 20f, transform.position);
                    HyperEmitter.instance.dispararTiroInimigo(0, transform.rotation.eulerAngles.z + Random.Range(-20f, 20f), 8f, transform.position);
                if (GM.instance.dificuldade == 2)
                {
                    HyperEmitter.instance.dispararTiroInimigo(2, transform.rotation.eulerAngles.z + Random.Range(-40f, 40f), 5f, transform.position);
                }
                    yield return new WaitForSeconds(0.05f);
                
                vlr++;
            }
            abaL.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 2f).SetEase(Ease.InOutCubic);
            abaR.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 2f).SetEase(Ease.InOutCubic);
            yield return new WaitForSeconds(1f);
            canhao.GetComponent<SpriteRenderer>().DOColor(Color.white, 1f);
            olharNave = true;
        }
        else if (comportamentoAtaque == 2)
        {
            // In this mode the aim stays locked for good; the drone turns to 180 degrees local
            // over 1s and fires in that fixed direction.
            olharNave = false;
            transform.DOLocalRotate(new Vector3(0f, 0f, 180f), 1f);
            // This loop never ends, so the attack runs for the drone's whole life.
            while (true)
            {
                abaL.transform.DOLocalRotate(new Vector3(0f, 0f, 70f), 2f).SetEase(Ease.OutBack);
                abaR.transform.DOLocalRotate(new Vector3(0f, 0f, -70f), 2f).SetEase(Ease.OutBack);
                canhao.GetComponent<SpriteRenderer>().DOColor(Color.red, 1f);
                yield return new WaitForSeconds(1f);
                // Unlike mode 0, the beam is never detached and stays a child of the drone.
                InimigoRaio raioTemp = Instantiate(raio, transform);
                raioTemp.transform.localRotation = Quaternion.Euler(0, 0, 90f);
                raioTemp.delay = 0.3f;
                raioTemp.dano = 2;
                raioTemp.tempoAtivacao = 0.5f;
                raioTemp.tempoVida = 0.5f;
                yield return new WaitForSeconds(0.3f);
                ParticleSystem shockwaveTemp = Instantiate(shockwave, this.transform.position, Quaternion.identity);
                shockwaveTemp.transform.localScale = new Vector3(2, 2, 2);
                SFX.instance.tocarSFX(SFXdisparoLaser, 1f, 0.5f, 8);

                if (GM.instance.dificuldade == 2)
                {
                    int vlr = 0;
                    while (vlr < 4)
                    {
                        HyperEmitter.instance.dispararTiroInimigo(2, transform.rotation.eulerAngles.z + Random.Range(-40f, 40f), 8f, transform.position);
                        yield return new WaitForSeconds(0.05f);
                        vlr++;
                    }
                }
                abaL.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 2f).SetEase(Ease.InOutCubic);
                abaR.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 2f).SetEase(Ease.InOutCubic);
                // A random 1 to 3s pause, then the cannon whitens and the next pass reddens it
                // again over 1s.
                yield return new WaitForSeconds(Random.Range(1f, 3f));
                canhao.GetComponent<SpriteRenderer>().DOColor(Color.white, 1f);
            }
        }
    }
}
