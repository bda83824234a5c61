using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// The alien mother: she comes down to the top of the arena, where her two arms lay eggs. Her
/// body takes no shots and her head is shielded while an arm lives; when the head dies she dies
/// with it, taking the arms along, and is removed once her parts have finished dying.
/// </summary>
public class InimigoAlienMother : Inimigo
{
    public InimigoAlienMotherBraco bracoEsquerdo;
    public InimigoAlienMotherBraco bracoDireito;
    public InimigoAlienMotherCabeca cabeca;

    private bool bracoEsquerdoVivo = true;
    private bool bracoDireitoVivo = true;

    void Start()
    {
        initInimigo();
        colidirComTiro = false;
        cabeca.colidirComTiro = false;
        transform.DOMoveY(8, 4).SetEase(Ease.OutSine);
    }

    public void bracoEsquerdoMorreu()
    {
        bracoEsquerdoVivo = false;
        expor();
    }

    public void bracoDireitoMorreu()
    {
        bracoDireitoVivo = false;
        expor();
    }

    void expor()
    {
        if (!bracoEsquerdoVivo && !bracoDireitoVivo) cabeca.colidirComTiro = true;
    }

    /// <summary>
    /// Called by the head's death. morto is set first, so the arms dying now leave her arm
    /// bookkeeping alone.
    /// </summary>
    public void mortePorOsmose()
    {
        morto = true;
        bracoEsquerdo.triggerVidaAcabou();
        bracoDireito.triggerVidaAcabou();
        StartCoroutine(animMorte());
    }

    IEnumerator animMorte()
    {
        yield return new WaitWhile(() => cabeca != null || bracoEsquerdo != null || bracoDireito != null);
        Instantiate(ExplosaoMorte, transform.position, Quaternion.identity);
        dropComum();
        GM.instance.inimigoMorreu(gameObject);
        Destroy(gameObject);
    }
}
