using UnityEngine;

/// <summary>
/// A block of the mother base's walls: it comes down the screen and stands in the way; turrets and
/// hives ride on it.
/// </summary>
public class ObstaculoTerranBloco : Obstaculo
{
    public float velocidade = 3;

    void Start()
    {
        initObstaculo();
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, -velocidade);
    }
}
