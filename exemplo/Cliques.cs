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

    /// <summary>
    /// The challenge menu, one step a call: select the entry, press it, answer the level-up prompt
    /// if it asks; then, once the challenge is over and the menu back with its medal, true.
    /// </summary>
    public static bool Desafio(ref int passo, int indice, bool classico)
    {
        ChallengeData dados = Engine.ActiveScene == "Title" ? UnityEngine.Object.FindObjectOfType<TelaTitulo>()?.challengeData : GM.instance?.challengeData;
        if (dados == null || dados.itens.Length == 0 || !dados.menuChallenge.activeSelf) return false;
        switch (passo)
        {
            case 0:
            case 1:
                passo++;
                return false;
            case 2:
                dados.itens[indice].GetComponent<UnityEngine.UI.Button>().Select();
                Console.WriteLine(string.Format("[{0,7:0.0}s] click: select entry {1}", Time.time, indice + 1));
                passo++;
                return false;
            case 3:
                dados.itens[indice].pressionar();
                Console.WriteLine(string.Format("[{0,7:0.0}s] click: press entry {1}", Time.time, indice + 1));
                foreach (AudioSource som in SFX.instance.GetComponents<AudioSource>())
                    if (som.isPlaying && som.clip == SFX.instance.SFXErro)
                    {
                        Console.WriteLine(string.Format("[{0,7:0.0}s] sound: error (entry {1} is locked)", Time.time, indice + 1));
                        return true;
                    }
                passo++;
                return false;
            case 4:
                if (dados.prompt.gameObject.activeSelf)
                {
                    dados.prompt.responder(classico ? 0 : 1);
                    Console.WriteLine(string.Format("[{0,7:0.0}s] click: {1}", Time.time, classico ? "Classic" : "Advanced"));
                }
                passo++;
                return false;
            case 5:
                // Back in "Game" after the challenge: the menu again, once its medal has moved.
                if (Engine.ActiveScene != "Game") return false;
                passo++;
                return false;
            default:
                return passo++ >= 8;
        }
    }
}
