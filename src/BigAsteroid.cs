using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Obstacle that only needs the standard obstacle setup.
/// </summary>
public class BigAsteroid : Obstaculo
{
    // Start is called before the first frame update
    void Start()
    {
        initObstaculo();
    }
}
