using UnityEngine;

/// <summary>
/// Which weapon type, weapon and upgrade a menu button stands for; the menu's handlers read it.
/// </summary>
public class BotaoIndex : MonoBehaviour
{
    public int armaTipo;
    public int arma;
    public int upgrade;
}
