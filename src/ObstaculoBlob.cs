/// <summary>
/// A blob of goo drifting through the arena at the speed its level gives it: an obstacle in the
/// way of the ship and the enemies, burst by the fish that leap through it.
/// </summary>
public class ObstaculoBlob : Obstaculo
{
    void Start()
    {
        initObstaculo();
    }
}
