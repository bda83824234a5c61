// Stand-in for the Unity engine (UnityEngine): Transform and RectTransform, the hierarchy and its
// geometry (local and world position, rotation and scale).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform pai;
        internal readonly List<Transform> filhos = new List<Transform>();
        Vector3 posLocal;
        Quaternion rotLocal = Quaternion.identity;
        Vector3 escalaLocal = Vector3.one;

        internal void CopiarLocal(Transform t) { posLocal = t.posLocal; rotLocal = t.rotLocal; escalaLocal = t.escalaLocal; }

        public Vector3 localPosition { get => posLocal; set => posLocal = value; }
        public Quaternion localRotation { get => rotLocal; set => rotLocal = value; }
        public Vector3 localScale { get => escalaLocal; set => escalaLocal = value; }
        public Vector3 localEulerAngles { get => rotLocal.eulerAngles; set => rotLocal = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => pai == null ? posLocal : pai.TransformPoint(posLocal);
            set => posLocal = pai == null ? value : pai.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => pai == null ? rotLocal : pai.rotation * rotLocal;
            set => rotLocal = pai == null ? value : Quaternion.Inverse(pai.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => pai == null ? escalaLocal : Vector3.Scale(pai.lossyScale, escalaLocal);

        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }

        /// <summary>
        /// The accumulated scale is applied per axis before the world rotation, so a rotated parent
        /// with non-uniform scale can place points elsewhere than Unity's full matrix, which can
        /// skew.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(s.x != 0 ? l.x / s.x : 0, s.y != 0 ? l.y / s.y : 0, s.z != 0 ? l.z / s.z : 0);
        }

        public void Rotate(Vector3 eulers) => rotLocal = rotLocal * Quaternion.Euler(eulers);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

        public Transform parent { get => pai; set => SetParent(value, true); }
        public Transform root { get { Transform t = this; while (t.pai != null) t = t.pai; return t; } }
        public int childCount => filhos.Count;
        public Transform GetChild(int index) => filhos[index];

        public void SetParent(Transform novoPai) => SetParent(novoPai, true);
        public void SetParent(Transform novoPai, bool worldPositionStays)
        {
            if (novoPai == pai) return;
            Vector3 p = position; Quaternion r = rotation; Vector3 s = lossyScale;
            bool antes = gameObject.activeInHierarchy;
            bool eraAsset = root.gameObject.asset;
            pai?.filhos.Remove(this);
            pai = novoPai;
            novoPai?.filhos.Add(this);
            if (worldPositionStays)
            {
                position = p; rotation = r;
                Vector3 ps = pai == null ? Vector3.one : pai.lossyScale;
                escalaLocal = new Vector3(ps.x != 0 ? s.x / ps.x : 0, ps.y != 0 ? s.y / ps.y : 0, ps.z != 0 ? s.z / ps.z : 0);
            }
            if (eraAsset != root.gameObject.asset) Engine.Nasceu(gameObject);
            else if (antes != gameObject.activeInHierarchy) Engine.AtividadeMudou(gameObject, !antes);
        }

        public Transform Find(string n)
        {
            Transform atual = this;
            foreach (string parte in n.Split('/'))
            {
                atual = atual.filhos.FirstOrDefault(f => f.gameObject.name == parte);
                if (atual == null) return null;
            }
            return atual;
        }

    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Maps straight to localPosition x and y, ignoring anchors and pivot; Unity measures this
        /// from the anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
