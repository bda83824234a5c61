using UnityEngine;

/// <summary>
/// A weapon or ability the ship carries on one of its mounts; host is the ship that fires it.
/// </summary>
public class Habilidade : MonoBehaviour
{
    [HideInInspector]
    public GameObject host;

    public void Destruir()
    {
        transform.SetParent(null);
        Destroy(gameObject);
    }
}
