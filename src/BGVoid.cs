using UnityEngine;

/// <summary>
/// The void's background: its two particle layers, twigs and gas, that a stage turns on and off.
/// </summary>
public class BGVoid : MonoBehaviour
{
    public ParticleSystem twigs;
    public ParticleSystem gas;
}
