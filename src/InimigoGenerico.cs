using System;
using UnityEngine;

/// <summary>
/// A part of a larger enemy (a wing, a shield, an arm): it is hit and dies as any enemy, and
/// calls metodoExtra once it is dead, so that the enemy it belongs to can react.
/// </summary>
public class InimigoGenerico : Inimigo
{
    public Action metodoExtra;

    void Start()
    {
        initInimigo();
    }

    public override void posMorte()
    {
        if (metodoExtra != null) metodoExtra();
    }
}
