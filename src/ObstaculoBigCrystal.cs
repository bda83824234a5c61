using UnityEngine;

/// <summary>
/// A big drifting crystal: an obstacle that turns as it crosses the arena and pays well when
/// broken.
/// </summary>
public class ObstaculoBigCrystal : Obstaculo
{
    public float giro = 30;

    void Start()
    {
        initObstaculo();
        GetComponent<Rigidbody2D>().angularVelocity = giro;
    }
}
