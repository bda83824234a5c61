/*
 * A temporary alien that R_spawn runs on a timer. It stays tiny and unhittable for 3 s, then grows
 * while spinning. It tracks the ship for 3 s with its beam attached, then drops the beam, shrinks
 * and destroys itself. Killing it early releases the beam before Morrer.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
public class InimigoDOSAlien : Inimigo
{
    bool rotacionar = false;
    bool disparouRaio = false;
    public GameObject raio;
    // Start is called before the first frame update
    void Start()
    {
        initInimigo();
        StartCoroutine(R_spawn());
    }

    void FixedUpdate()
    {
        if (rotacionar)
        {
            // Atan2(x, y) of the ship's local position is its angle from local up, positive to the
            // right. Turning by -3% of it per step closes the gap gradually, so 90° to the right
            // gives a -2.7° turn.
            Vector3 relativePoint = transform.InverseTransformPoint(GM.instance.Nave.transform.position);
            float angulo = Mathf.Atan2(relativePoint.x, relativePoint.y) * Mathf.Rad2Deg;
            transform.Rotate(0, 0, -angulo * 0.03f);
        }
    }

    IEnumerator R_spawn()
    {
        transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        GetComponent<Collider2D>().enabled = false;
        yield return new WaitForSeconds(3);
        GetComponent<Collider2D>().enabled = true;
        transform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 3);
        transform.DORotate(new Vector3(0, 0, -1090), 4, RotateMode.FastBeyond360);
        yield return new WaitForSeconds(4);
        rotacionar = true;
        dispararRaio();
        yield return new WaitForSeconds(3);
        rotacionar = false;
        yield return new WaitForSeconds(4);
        raio.transform.GetComponent<TiroInimigo>().Morrer(null, false);
        raio.transform.parent = null;
        yield return new WaitForSeconds(2);
        transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 3);
        transform.DORotate(new Vector3(0, 0, 1090), 3, RotateMode.FastBeyond360);
        yield return new WaitForSeconds(1);
        GetComponent<Collider2D>().enabled = false;
        transform.Find("Chama").GetComponent<ParticleSystem>().Stop();
        transform.Find("ChamaNenem").GetComponent<ParticleSystem>().Stop();
        yield return new WaitForSeconds(3);
        Destroy(this.gameObject);
    }
    public void dispararRaio()
    {
        disparouRaio = true;
        // raio is overwritten with the clone, so later uses address the instance, and disparouRaio
        // tells triggerVidaAcabou whether that has happened. The spawn offset is replaced at once
        // by the local position and rotation.
        raio = Instantiate(raio, transform.position + new Vector3(-2, 0, 0), Quaternion.identity);
        raio.transform.parent = transform;
        raio.transform.localPosition = new Vector3(0, 0.6f, 0);
        raio.transform.localRotation = Quaternion.Euler(0, 0, 90);
    }

    public override void triggerVidaAcabou()
    {
        if (disparouRaio)
        {
            raio.transform.GetComponent<TiroInimigo>().Morrer(null, false);
            raio.transform.parent = null;
        }
        Morrer(true);
    }
}
