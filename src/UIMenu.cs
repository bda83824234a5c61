using UnityEngine;

/// <summary>
/// A menu that opens and closes; what it does around that is in posAbrirMenu and posFecharMenu.
/// </summary>
public class UIMenu : MonoBehaviour
{
    public AudioClip SFXAbrir;
    [HideInInspector]
    public bool aberto;

    public void abrirMenu()
    {
        if (aberto) return;
        aberto = true;
        gameObject.SetActive(true);
        if (SFXAbrir != null) SFX.instance.tocarSFX(SFXAbrir, 1, 0.5f, 7);
        posAbrirMenu();
    }

    public void fecharMenu()
    {
        if (!aberto) return;
        aberto = false;
        posFecharMenu();
        gameObject.SetActive(false);
    }

    public virtual void posAbrirMenu()
    {
    }

    public virtual void posFecharMenu()
    {
    }
}
