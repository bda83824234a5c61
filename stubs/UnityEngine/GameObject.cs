// Stand-in for the Unity engine (UnityEngine): GameObject, Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each GameObject's components in one list with its Transform first, and answers
    /// component queries by walking that list and the parent and child links between Transforms.
    /// activeInHierarchy is false as soon as the object or any ancestor has its own flag off.
    /// Creation, activation changes, added components, enabled changes and coroutine calls are
    /// handed to Engine.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> componentes = new List<Component>();
        internal bool ativoProprio = true;
        internal bool manterNaCarga;
        internal bool asset;
        internal bool nascido;
        public Transform transform { get; private set; }
        /// <summary>
        /// tag is a plain field here, so any string is accepted, unlike Unity, where assigning a
        /// tag that is not defined in the tag manager throws.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false, false) { }

        internal GameObject(string name, bool rect, bool clone)
        {
            this.name = name;
            transform = rect ? new RectTransform() : new Transform();
            Anexar(transform);
            Engine.Registrar(this);
            if (!clone) Engine.Nasceu(this);
        }

        // A UI object's Transform becomes a RectTransform in the same place of the hierarchy.
        void TrocarPorRect()
        {
            var velho = transform;
            var novo = new RectTransform();
            novo.gameObjectInterno = this;
            novo.CopiarLocal(velho);
            novo.pai = velho.pai;
            if (velho.pai != null) velho.pai.filhos[velho.pai.filhos.IndexOf(velho)] = novo;
            foreach (Transform f in velho.filhos) { f.pai = novo; novo.filhos.Add(f); }
            componentes[componentes.IndexOf(velho)] = novo;
            transform = novo;
        }

        internal void Anexar(Component c)
        {
            c.gameObjectInterno = this;
            componentes.Add(c);
        }

        public GameObject gameObject => this;
        public bool activeSelf => ativoProprio;
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.pai)
                    if (!t.gameObject.ativoProprio) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (value == ativoProprio) return;
            bool antes = activeInHierarchy;
            ativoProprio = value;
            if (antes != activeInHierarchy) Engine.AtividadeMudou(this, !antes);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type tipo)
        {
            if (tipo == typeof(RectTransform))
            {
                if (!(transform is RectTransform)) TrocarPorRect();
                return transform;
            }
            var c = (Component)Activator.CreateInstance(tipo, true);
            Anexar(c);
            Clonagem.InicializarCampos(c);
            Engine.ComponenteRegistrado(c);
            Engine.ComponenteAdicionado(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type tipo)
        {
            foreach (var c in componentes) if (!c.destruido && tipo.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() => componentes.Where(c => !c.destruido && c is T).Cast<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var lista = new List<T>();
            Juntar(transform, lista, includeInactive);
            return lista.ToArray();
        }
        static void Juntar<T>(Transform t, List<T> lista, bool inativos)
        {
            if (!inativos && !t.gameObject.activeInHierarchy) return;
            lista.AddRange(t.gameObject.GetComponents<T>());
            foreach (Transform f in t.filhos.ToList()) Juntar(f, lista, inativos);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.pai)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null && !(c is Object o && o == null)) return c;
            }
            return default;
        }

        public static GameObject Find(string name)
        {
            foreach (var g in Engine.Vivos())
            {
                if (!g.activeInHierarchy) continue;
                if (name.Contains('/'))
                {
                    string[] partes = name.TrimStart('/').Split('/');
                    if (g.transform.pai != null || g.name != partes[0]) continue;
                    Transform achado = partes.Length == 1 ? g.transform : g.transform.Find(string.Join("/", partes.Skip(1)));
                    if (achado != null && achado.gameObject.activeInHierarchy) return achado.gameObject;
                }
                else if (g.name == name) return g;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectInterno;
        public GameObject gameObject => gameObjectInterno;
        public Transform transform => gameObjectInterno.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObjectInterno != null ? gameObjectInterno.name : base.name; set { if (gameObjectInterno != null) gameObjectInterno.name = value; else base.name = value; } }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type tipo) => gameObject.GetComponent(tipo);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        bool habilitado = true;
        public bool enabled
        {
            get => habilitado;
            set
            {
                if (value == habilitado) return;
                habilitado = value;
                Engine.HabilitadoMudou(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool acordou, ligado, comecou;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.IniciarCorotina(this, routine);
        public void StopCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            Engine.PararCorotina(this, routine);
        }
        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            Engine.PararCorotina(this, routine);
        }
        public void StopAllCoroutines() => Engine.PararCorotinas(this);
    }
}
