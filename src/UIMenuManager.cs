using UnityEngine;

/// <summary>
/// Opens and closes the game's menu on the pause button, unless the game is paused by something else
/// (VFX.pausado, as while the ship is being chosen); a prompt blocks it while it waits for its answer.
/// </summary>
public class UIMenuManager : MonoBehaviour
{
    public UIMenu menuPrincipal;
    [HideInInspector]
    public bool bloqueado;

    /// <summary>
    /// What the pause button does.
    /// </summary>
    public void alternarMenu()
    {
        if (bloqueado || VFX.instance.pausado) return;
        if (menuPrincipal.aberto) menuPrincipal.fecharMenu();
        else menuPrincipal.abrirMenu();
    }
}
