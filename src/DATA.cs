using UnityEngine;

/// <summary>
/// Lives across scene loads and carries the title screen's choices and where the run is, so that
/// the scene "Game" starts as asked; scene is what the loading screen opens.
/// </summary>
public class DATA : MonoBehaviour
{
    public static DATA instance = null;

    public string scene = "Game";
    public int gameMode;
    public int levelAtual = -1;
    public int checkpointNum;
    public int dificuldade = 1;
    public int tipoLoad;
    public int levelUpMode;
    public int challengeIndex;
    public int dinheiroInicialBonus;
    public bool godMode;
    public bool energiaInfinita;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this) Destroy(gameObject);
    }

    /// <summary>
    /// Takes the run's current values from GM.
    /// </summary>
    public void atualizarDados()
    {
        GM gm = GM.instance;
        gameMode = gm.gameMode;
        levelAtual = gm.levelAtualNum;
        checkpointNum = gm.checkpointLoad;
        dificuldade = gm.dificuldade;
        tipoLoad = gm.tipoLoad;
        levelUpMode = gm.levelUpMode;
        challengeIndex = gm.challengeIndex;
    }
}
