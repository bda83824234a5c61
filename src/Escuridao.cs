using UnityEngine;

/// <summary>
/// The darkness of a stage without light: its first child darkens everything but a circle of light,
/// which stays on the ship.
/// </summary>
public class Escuridao : MonoBehaviour
{
    void LateUpdate()
    {
        if (GM.instance != null && GM.instance.Nave != null)
            transform.position = new Vector3(GM.instance.Nave.transform.position.x, GM.instance.Nave.transform.position.y, transform.position.z);
    }
}
