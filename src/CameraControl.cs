using UnityEngine;
using DG.Tweening;

/// <summary>
/// Shakes the camera; it comes back to the centre of the arena at depth z.
/// </summary>
public class CameraControl : MonoBehaviour
{
    public void balancarTela(float tempo, float z)
    {
        transform.DOKill();
        transform.position = new Vector3(0, 0, z);
        transform.DOShakePosition(tempo, 1, 10).OnComplete(() => transform.position = new Vector3(0, 0, z));
    }
}
