using UnityEngine;

/// <summary>
/// An invisible platform placed on a boss as a turning reference: its angle aims the boss's shots.
/// </summary>
public class PlataformaDummy : MonoBehaviour
{
}
