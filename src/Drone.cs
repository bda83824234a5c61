using UnityEngine;

/// <summary>
/// A drone of the ship, counted in GM.ListaDrones while it lives.
/// </summary>
public class Drone : MonoBehaviour
{
    void Start()
    {
        GM.instance.ListaDrones.Add(this);
    }

    public void Morrer()
    {
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        if (GM.instance == null || GM.instance.isQuitting) return;
        GM.instance.ListaDrones.Remove(this);
    }
}
