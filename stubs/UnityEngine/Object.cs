// Stand-in for the Unity engine (UnityEngine): the object model. A destroyed object compares equal
// to null; Instantiate clones a whole hierarchy with its components and remaps the references that
// point inside it; Destroy takes effect at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Instantiate first builds the clone hierarchy with fresh, empty components and records each
    /// original-to-clone pair in one map. It then copies fields through that map, so that
    /// references into the copied hierarchy land on the clones, copies local Transform values, and
    /// only then places the root. Clonagem caches the list of copyable fields for each type and
    /// fills null serializable fields as its summary says.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    public class Object
    {
        internal bool destruido;
        string nome = "";

        public virtual string name { get => nome; set => nome = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNulo = a is null || a.destruido, bNulo = b is null || b.destruido;
            if (aNulo || bNulo) return aNulo && bNulo;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destruido;
        public override bool Equals(object o) => o is Object ob ? this == ob : (o == null && destruido);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().Name + ")";

        // ---- Instantiate ----
        public static T Instantiate<T>(T original) where T : Object => Clonar(original, null, null, null, true);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clonar(original, position, rotation, null, true);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Clonar(original, position, rotation, parent, true);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clonar(original, null, null, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object => Clonar(original, null, null, parent, instantiateInWorldSpace);

        static T Clonar<T>(T original, Vector3? pos, Quaternion? rot, Transform pai, bool mundo) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject fonte = original is GameObject g ? g : ((Component)(Object)original).gameObject;
            var mapa = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = ClonarHierarquia(fonte, mapa);
            clone.name = fonte.name + "(Clone)";
            foreach (var par in mapa.ToList())
                if (par.Key is Component c && !(c is Transform))
                {
                    Clonagem.CopiarCampos(c, (Component)par.Value, mapa);
                    Clonagem.InicializarCampos((Component)par.Value);
                }
            foreach (var par in mapa.ToList())
                if (par.Key is Transform t) ((Transform)par.Value).CopiarLocal(t);

            Transform tc = clone.transform;
            if (pai != null)
            {
                if (pos.HasValue || mundo)
                {
                    Vector3 p = pos ?? fonte.transform.position;
                    Quaternion r = rot ?? fonte.transform.rotation;
                    tc.SetParent(pai, false);
                    tc.position = p; tc.rotation = r;
                }
                else tc.SetParent(pai, false);
            }
            else
            {
                if (pos.HasValue) { tc.localPosition = pos.Value; tc.localRotation = rot.Value; }
            }
            Engine.Nasceu(clone);
            return (T)mapa[original];
        }

        static GameObject ClonarHierarquia(GameObject fonte, Dictionary<Object, Object> mapa)
        {
            var g = new GameObject(fonte.name, fonte.transform is RectTransform, true);
            g.tag = fonte.tag; g.layer = fonte.layer; g.ativoProprio = fonte.ativoProprio;
            mapa[fonte] = g;
            mapa[fonte.transform] = g.transform;
            foreach (var c in fonte.componentes)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Anexar(nc);
                Engine.ComponenteRegistrado(nc);
                mapa[c] = nc;
            }
            foreach (Transform filho in fonte.transform.filhos)
            {
                var gf = ClonarHierarquia(filho.gameObject, mapa);
                gf.transform.pai = g.transform;
                g.transform.filhos.Add(gf.transform);
            }
            return g;
        }

        // ---- Destroy ----
        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            Engine.AgendarDestruicao(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target is GameObject go ? go : ((Component)target).gameObject;
            g.transform.root.gameObject.manterNaCarga = true;
        }

        // ---- Find ----
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type tipo) => FindObjectsOfType(tipo).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type tipo)
        {
            var lista = new List<Object>();
            foreach (var g in Engine.Vivos())
            {
                if (!g.activeInHierarchy) continue;
                if (tipo == typeof(GameObject)) { lista.Add(g); continue; }
                foreach (var c in g.componentes)
                    if (tipo.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) lista.Add(c);
            }
            Array resultado = Array.CreateInstance(tipo, lista.Count);
            for (int i = 0; i < lista.Count; i++) resultado.SetValue(lista[i], i);
            return (Object[])resultado;
        }
    }

    /// <summary>
    /// Copies the fields of a component onto its clone as Unity's serializer does: public and
    /// [SerializeField] fields of serializable types, references into the cloned hierarchy remapped.
    /// The engine's own components copy all their state.
    /// </summary>
    static class Clonagem
    {
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

        static FieldInfo[] Campos(Type tipo)
        {
            if (cache.TryGetValue(tipo, out var f)) return f;
            bool doMotor = tipo.Assembly == typeof(Object).Assembly;
            var lista = new List<FieldInfo>();
            for (Type t = tipo; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
                foreach (var campo in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (campo.IsInitOnly || campo.IsNotSerialized) continue;
                    if (doMotor || t.Assembly == typeof(Object).Assembly) { lista.Add(campo); continue; }
                    if ((campo.IsPublic || campo.IsDefined(typeof(SerializeField))) && Serializavel(campo.FieldType)) lista.Add(campo);
                }
            return cache[tipo] = lista.ToArray();
        }

        static bool Serializavel(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.Assembly == typeof(Object).Assembly) return !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerator).IsAssignableFrom(t);
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializavel(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type e = t.GetGenericArguments()[0];
                return !e.IsArray && !(e.IsGenericType && e.GetGenericTypeDefinition() == typeof(List<>)) && Serializavel(e);
            }
            return (t.IsClass || (t.IsValueType && !t.IsPrimitive)) && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType;
        }

        /// <summary>
        /// Unity's serializer leaves no serialized field null: arrays and lists come empty, strings
        /// empty and serializable classes created.
        /// </summary>
        public static void InicializarCampos(Component c)
        {
            if (c.GetType().Assembly == typeof(Object).Assembly) return;
            foreach (var campo in Campos(c.GetType()))
            {
                if (campo.GetValue(c) != null) continue;
                Type t = campo.FieldType;
                if (t == typeof(string)) campo.SetValue(c, "");
                else if (t.IsArray) campo.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) campo.SetValue(c, Activator.CreateInstance(t));
                else if (t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null) campo.SetValue(c, Activator.CreateInstance(t));
            }
        }

        public static void CopiarCampos(object de, object para, Dictionary<Object, Object> mapa)
        {
            foreach (var campo in Campos(de.GetType()))
                campo.SetValue(para, Copiar(campo.GetValue(de), campo.FieldType, mapa, 0));
        }

        static object Copiar(object v, Type tipo, Dictionary<Object, Object> mapa, int nivel)
        {
            if (v == null) return null;
            if (v is Object o) return mapa.TryGetValue(o, out var novo) ? novo : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (nivel > 7) return null;
            if (v is Array arr)
            {
                Type e = t.GetElementType();
                Array n = Array.CreateInstance(e, arr.Length);
                for (int i = 0; i < arr.Length; i++) n.SetValue(Copiar(arr.GetValue(i), e, mapa, nivel + 1), i);
                return n;
            }
            if (v is IList lista && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (var item in lista) n.Add(Copiar(item, t.GetGenericArguments()[0], mapa, nivel + 1));
                return n;
            }
            if (t.Assembly == typeof(Object).Assembly && !t.IsValueType && !(v is ICloneable)) return v;
            if (v is ICloneable cl) return cl.Clone();
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return v;
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null && !t.IsValueType) return v;
            object copia = t.IsValueType ? v : Activator.CreateInstance(t, true);
            foreach (var campo in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (campo.IsInitOnly) continue;
                if (!campo.IsPublic && !campo.IsDefined(typeof(SerializeField)) && t.Assembly != typeof(Object).Assembly) continue;
                campo.SetValue(copia, Copiar(campo.GetValue(v), campo.FieldType, mapa, nivel + 1));
            }
            return copia;
        }
    }
}
