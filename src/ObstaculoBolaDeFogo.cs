/// <summary>
/// A fireball the Dark Old Sun throws: an obstacle that flies across the arena and burns the ship
/// it touches.
/// </summary>
public class ObstaculoBolaDeFogo : Obstaculo
{
    void Start()
    {
        initObstaculo();
    }
}
