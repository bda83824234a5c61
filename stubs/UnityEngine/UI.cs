// Stand-in for the Unity engine (UnityEngine.UI, UnityEngine.EventSystems and the canvas group): UI
// components as plain data; nothing is drawn. Button.Select makes the button the selected one and
// tells its object's select handlers, as the event system does.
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

        public void Select()
        {
            selecionado = this;
            foreach (var h in GetComponents<UnityEngine.EventSystems.ISelectHandler>()) h.OnSelect(new UnityEngine.EventSystems.BaseEventData());
        }
    }
}

namespace UnityEngine.Tilemaps
{
    // Named by a using in the scripts; no script calls a member of it.
    public class Tilemap : Component { }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public interface ISelectHandler
    {
        void OnSelect(BaseEventData eventData);
    }
}
