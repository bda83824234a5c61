/// <summary>
/// A challenge stage: a Level run in challenge mode, with the medal it awards kept in
/// GM.challengeData.novoVlrMedalha. levelUpTipoSelecionavel asks which level-up mode to play it in.
/// </summary>
public class Challenge : Level
{
    public bool levelUpTipoSelecionavel;

    public void initChallenge()
    {
        initLevel();
        GM.instance.challengeData.novoVlrMedalha = -1;
    }
}
