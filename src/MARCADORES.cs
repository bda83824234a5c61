using UnityEngine;

/// <summary>
/// Spawn marks around the arena, outside the screen.
/// </summary>
public class MARCADORES : MonoBehaviour
{
    public static MARCADORES instance = null;

    public Transform UpOut;
    public Transform LeftUpOut;
    public Transform RightUpOut;

    void Awake()
    {
        if (instance == null) instance = this;
        else if (instance != this) Destroy(gameObject);
    }
}
