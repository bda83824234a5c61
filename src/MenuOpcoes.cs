using UnityEngine;

/// <summary>
/// The options of the pause menu, kept in PlayerPrefs: language, pop-ups, exact pop-up values, life
/// panel size, fading money info and music volume.
/// </summary>
public class MenuOpcoes : MonoBehaviour
{
    [HideInInspector]
    public bool dinheiroInfoFade;

    public void carregarOpcoesSalvas()
    {
        if (PlayerPrefs.HasKey("opcoes_lingua")) GM.instance.linguaEscolhida = PlayerPrefs.GetString("opcoes_lingua");
        VFX.instance.mostrarPopUp = PlayerPrefs.GetInt("opcoes_mostrarPopUp", 1) == 1;
        VFX.instance.mostrarPopUpExato = PlayerPrefs.GetInt("opcoes_mostrarPopUpExato", 0) == 1;
        float tamanho = PlayerPrefs.GetFloat("opcoes_tamanhoPainelVida", 1);
        VFX.instance.lifeEnergia.transform.localScale = new Vector3(tamanho, tamanho, 1);
        dinheiroInfoFade = PlayerPrefs.GetInt("opcoes_dinheiroInfoFade", 0) == 1;
        SFX.instance.volumeMusica = PlayerPrefs.GetFloat("opcoes_volumeMusica", 1);
        SFX.instance.audioSourceMusica.volume = SFX.instance.volumeMusicaOriginal * SFX.instance.volumeMusica;
    }
}
