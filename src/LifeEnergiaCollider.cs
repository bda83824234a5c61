using UnityEngine;

/// <summary>
/// The life and energy panel's own area: the panel fades while the ship is under it, so the ship
/// stays visible.
/// </summary>
public class LifeEnergiaCollider : MonoBehaviour
{
    public CanvasGroup painel;

    public void aparecer(bool mostrar)
    {
        painel.alpha = mostrar ? 1 : 0.3f;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer == 12) aparecer(false);
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.layer == 12) aparecer(true);
    }
}
