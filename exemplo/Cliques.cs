using System;
using UnityEngine;

/// <summary>
/// The player's clicks the start is asked for, as calls of the handlers their buttons are bound to.
/// </summary>
public static class Cliques
{
    /// <summary>
    /// Ship selection: the right arrow, or the choose button.
    /// </summary>
    public static void Nave(bool proxima)
    {
        if (proxima) VFX.instance.UISelecionarNave.carregarProximaNave(1);
        else VFX.instance.UISelecionarNave.escolherNave();
        Console.WriteLine(string.Format("[{0,7:0.0}s] click: {1}", Time.time, proxima ? "next ship" : "choose ship"));
    }

    public static void Pausa()
    {
        UnityEngine.Object.FindObjectOfType<UIMenuManager>().alternarMenu();
        Console.WriteLine(string.Format("[{0,7:0.0}s] click: pause", Time.time));
    }

    /// <summary>
    /// The pause button, then the pause menu's Exit.
    /// </summary>
    public static void Sair()
    {
        Pausa();
        GM.instance.VoltarTelaTitulo();
        Console.WriteLine(string.Format("[{0,7:0.0}s] click: Exit", Time.time));
    }

    /// <summary>
    /// The prompt's first button (yes) or its second (no).
    /// </summary>
    public static void Responder(bool sim)
    {
        VFX.instance.prompt.responder(sim ? 1 : 0);
        Console.WriteLine(string.Format("[{0,7:0.0}s] click: {1}", Time.time, sim ? "Yes" : "Cancel"));
    }
}
