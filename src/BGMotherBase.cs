using UnityEngine;
using DG.Tweening;

/// <summary>
/// The mother base's background. Its images scroll without end only while backgroundMovelInf is
/// on. The side walls (laterais) come down from above into place along the edges of the arena;
/// preWarm puts them there at once, for a stage resumed past its start.
/// </summary>
public class BGMotherBase : MonoBehaviour
{
    public bool backgroundMovelInf = true;
    public GameObject laterais;
    public float alturaLaterais = 40;
    public float tempoLaterais = 20;

    void Start()
    {
        laterais.transform.DOLocalMoveY(alturaLaterais, tempoLaterais).From().SetEase(Ease.Linear);
    }

    void Update()
    {
        GetComponent<Background>().enabled = backgroundMovelInf;
    }

    public void preWarm()
    {
        laterais.transform.DOComplete();
    }

    public void pararEDestruirLaterais()
    {
        laterais.transform.DOKill();
        Destroy(laterais);
    }
}
