using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An entry of the challenge list: selecting it shows its info, pressing it chooses the challenge.
/// </summary>
public class UIBotaoListaChallenges : MonoBehaviour, ISelectHandler
{
    [HideInInspector]
    public int index;
    [HideInInspector]
    public bool bloqueado;
    [HideInInspector]
    public ChallengeData challengeData;

    public void OnSelect(BaseEventData eventData)
    {
        challengeData.challengeMostrarInfo(this);
    }

    /// <summary>
    /// The button's click.
    /// </summary>
    public void pressionar()
    {
        challengeData.selecionarChallenge(this);
    }
}
