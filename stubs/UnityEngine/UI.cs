// Stand-in for the Unity engine (UnityEngine.UI and the canvas group): UI components as plain data;
// nothing is drawn. Button.Select marks the button as the selected one.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public static Button selecionado { get; private set; }

        public void Select() { selecionado = this; }
    }
}

namespace UnityEngine.Tilemaps
{
    // Named by a using in the scripts; no script calls a member of it.
    public class Tilemap : Component { }
}
