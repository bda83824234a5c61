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
    /// Prints the error sound if it has just been played.
    /// </summary>
    static bool Erro(string motivo)
    {
        foreach (AudioSource som in SFX.instance.GetComponents<AudioSource>())
            if (som.isPlaying && som.clip != null && som.clip.name == "erro")
            {
                Console.WriteLine(string.Format("[{0,7:0.0}s] sound: error{1}", Time.time, motivo));
                return true;
            }
        return false;
    }

    /// <summary>
    /// The upgrade menu's buttons: "arma T A" focuses and clicks weapon A of type T (its upgrades
    /// come in and it is equipped), "comprar U" the buy button of upgrade U, "reparo" and "drone"
    /// the consumables, "reset" the reset button, "sim" and "nao" its prompt's answer.
    /// </summary>
    public static void Menu(string clique)
    {
        UIUpgradeMenu menu = VFX.instance.upgradeMenu;
        string[] partes = clique.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (partes[0])
        {
            case "arma":
                BotaoIndex arma = menu.transform.Find("Armas").GetChild(int.Parse(partes[1])).GetChild(int.Parse(partes[2])).GetComponent<BotaoIndex>();
                menu.aparecerUpgrades(arma);
                menu.infoAdvCarregarHabilidade(arma);
                menu.escolheuArma(arma);
                break;
            case "comprar": menu.comprarArma(menu.transform.Find("Upgrades").GetChild(1).GetChild(int.Parse(partes[1])).GetComponent<BotaoIndex>()); break;
            case "reparo": menu.curarNave(menu.transform.Find("Armas").GetChild(5).GetChild(0).GetComponent<BotaoIndex>()); break;
            case "drone": menu.comprarDrone(menu.transform.Find("Armas").GetChild(5).GetChild(2).GetComponent<BotaoIndex>()); break;
            case "reset": menu.resetLevels(); break;
            case "sim":
            case "nao": Responder(partes[0] == "sim"); return;
            default: throw new ArgumentException("unknown click: " + clique);
        }
        Console.WriteLine(string.Format("[{0,7:0.0}s] click: {1}", Time.time, clique));
        Erro("");
    }

    /// <summary>
    /// What the upgrade menu shows: the money, the weapon in focus with its upgrades' levels and
    /// prices, the drones, and the weapons the ship carries.
    /// </summary>
    public static void MostrarMenu()
    {
        Transform menu = VFX.instance.upgradeMenu.transform;
        string upgrades = "";
        for (int i = 0; i < 5; i++)
        {
            Transform nivel = menu.Find("Upgrades").GetChild(2).GetChild(i), compra = menu.Find("Upgrades").GetChild(1).GetChild(i);
            if (nivel.gameObject.activeSelf)
                upgrades += " " + nivel.GetComponent<UnityEngine.UI.Text>().text + " " + (compra.gameObject.activeSelf ? compra.Find("Text").GetComponent<UnityEngine.UI.Text>().text : "max") + ";";
        }
        string armas = "";
        foreach (int t in new int[] { 0, 1, 4 })
            if (GM.instance.Nave.ArmasEquipadas[t].transform.childCount > 0) armas += " " + GM.instance.Nave.ArmasEquipadas[t].transform.GetChild(0).name.Replace("(Clone)", "");
        Console.WriteLine(string.Format("[{0,7:0.0}s] menu: {1} | {2} |{3} drones {4} | ship:{5}", Time.time, VFX.instance.dinheiroInfoTexto.text, menu.Find("infoAdv/nome/text").GetComponent<UnityEngine.UI.Text>().text, upgrades, Energia.instance.drones, armas));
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
                if (Erro(" (entry " + (indice + 1) + " is locked)")) return true;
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
