using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The title screen's part that the start plays: when the player picks Challenges, the challenge
/// menu opens with the challenge data prefab, and playing one loads "Game" through the loading
/// screen.
/// </summary>
public class TelaTitulo : MonoBehaviour
{
    public ChallengeData challengeDataPrefab;
    [HideInInspector]
    public ChallengeData challengeData;

    void Start()
    {
        LinguaEstrutura lingua = new linguaEN();
        lingua.iniciarVariaveis();
        challengeData = Instantiate(challengeDataPrefab, transform);
        challengeData.initChallenges(lingua, dificuldade =>
        {
            DATA.instance.scene = "Game";
            SceneManager.LoadScene("LoadingScreen");
        });
        challengeData.initMenu();
    }
}
