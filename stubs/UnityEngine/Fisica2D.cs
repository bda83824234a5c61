// Stand-in for the Unity engine (UnityEngine): plain 2D physics. A Rigidbody2D moves its object in
// the fixed step (velocity, gravity, drag, forces, torque); overlapping colliders raise
// OnTriggerEnter2D/OnTriggerExit2D on both objects when one of them has a Rigidbody2D. There is no
// collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float drag;
        public float angularDrag = 0.05f;
        public float gravityScale = 1;
        public float mass = 1;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public bool simulated = true;
        Vector2 forca;
        float torque;

        public bool isKinematic
        {
            get => bodyType == RigidbodyType2D.Kinematic;
            set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
        }

        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            if (mode == ForceMode2D.Impulse) velocity += force / mass;
            else forca += force;
        }

        public void AddTorque(float t, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            if (mode == ForceMode2D.Impulse) angularVelocity += t / Inercia() * Mathf.Rad2Deg;
            else torque += t;
        }

        float Inercia()
        {
            var col = GetComponent<Collider2D>();
            Vector3 s = transform.lossyScale;
            float k = Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            if (col is CircleCollider2D c) { float r = c.radius * k; return Math.Max(0.5f * mass * r * r, 1e-3f); }
            if (col is BoxCollider2D b) { float w = b.size.x * Math.Abs(s.x), h = b.size.y * Math.Abs(s.y); return Math.Max(mass * (w * w + h * h) / 12, 1e-3f); }
            return mass * 0.5f * 0.25f;
        }

        internal void Integrar(float dt)
        {
            if (bodyType == RigidbodyType2D.Static) return;
            if (bodyType == RigidbodyType2D.Dynamic)
            {
                velocity += (Physics2D.gravity * gravityScale + forca / mass) * dt;
                velocity *= 1f / (1f + dt * drag);
                angularVelocity += torque / Inercia() * Mathf.Rad2Deg * dt;
                angularVelocity *= 1f / (1f + dt * angularDrag);
            }
            forca = Vector2.zero; torque = 0;
            if (velocity.x != 0 || velocity.y != 0) transform.position += (Vector3)(velocity * dt);
            if (angularVelocity != 0) transform.rotation = Quaternion.Euler(0, 0, angularVelocity * dt) * transform.rotation;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        internal static int serie;
        internal readonly int id = ++serie;
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        // World shape: centre, circle radius or box half extents and angle, and the bounding box.
        internal Vector2 centro, meia;
        internal float raio, angulo;
        internal bool circulo;
        internal float minX, maxX, minY, maxY;
        internal Rigidbody2D corpo;

        internal abstract void Forma();
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override void Forma()
        {
            Vector3 s = transform.lossyScale;
            centro = transform.TransformPoint(offset);
            raio = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            circulo = true;
            minX = centro.x - raio; maxX = centro.x + raio; minY = centro.y - raio; maxY = centro.y + raio;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override void Forma()
        {
            Vector3 s = transform.lossyScale;
            centro = transform.TransformPoint(offset);
            meia = new Vector2(size.x * Math.Abs(s.x) / 2, size.y * Math.Abs(s.y) / 2);
            angulo = transform.eulerAngles.z * Mathf.Deg2Rad;
            circulo = false;
            float c = Math.Abs((float)Math.Cos(angulo)), sn = Math.Abs((float)Math.Sin(angulo));
            float ex = meia.x * c + meia.y * sn, ey = meia.x * sn + meia.y * c;
            minX = centro.x - ex; maxX = centro.x + ex; minY = centro.y - ey; maxY = centro.y + ey;
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static readonly bool[,] ignorar = new bool[32, 32];
        static HashSet<(Collider2D, Collider2D)> tocando = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignorar[layer1, layer2] = ignore;
            ignorar[layer2, layer1] = ignore;
        }

        internal static void Reiniciar()
        {
            Array.Clear(ignorar, 0, ignorar.Length);
            tocando.Clear();
            gravity = new Vector2(0, -9.81f);
        }

        static bool Vivo(Component c) => !c.destruido && !c.gameObject.transform.root.gameObject.asset && c.gameObject.activeInHierarchy;

        internal static void Passo(float dt)
        {
            foreach (var rb in Engine.corpos.ToArray())
                if (Vivo(rb) && rb.simulated) rb.Integrar(dt);

            var ativos = new List<Collider2D>();
            foreach (var c in Engine.colisores)
            {
                if (!c.enabled || !Vivo(c)) continue;
                c.corpo = c.attachedRigidbody;
                if (c.corpo != null && !c.corpo.simulated) continue;
                c.Forma();
                ativos.Add(c);
            }
            ativos.Sort((a, b) => a.minX.CompareTo(b.minX));

            var agora = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < ativos.Count; i++)
            {
                var a = ativos[i];
                for (int j = i + 1; j < ativos.Count && ativos[j].minX <= a.maxX; j++)
                {
                    var b = ativos[j];
                    if (b.minY > a.maxY || b.maxY < a.minY) continue;
                    if (a.corpo == null && b.corpo == null) continue;
                    if (a.corpo != null && a.corpo == b.corpo) continue;
                    if (ignorar[a.gameObject.layer, b.gameObject.layer]) continue;
                    if (!Sobrepoe(a, b)) continue;
                    agora.Add(a.id < b.id ? (a, b) : (b, a));
                }
            }

            var antes = tocando;
            tocando = agora;
            foreach (var par in antes)
                if (!agora.Contains(par)) { Avisar(par.Item1, par.Item2, "OnTriggerExit2D"); Avisar(par.Item2, par.Item1, "OnTriggerExit2D"); }
            foreach (var par in agora)
                if (!antes.Contains(par)) { Avisar(par.Item1, par.Item2, "OnTriggerEnter2D"); Avisar(par.Item2, par.Item1, "OnTriggerEnter2D"); }
        }

        static void Avisar(Collider2D quem, Collider2D outro, string mensagem)
        {
            if (quem.destruido || quem.gameObject == null || quem.gameObject.destruido) return;
            Engine.Enviar(quem.gameObject, mensagem, outro);
            var rb = quem.corpo;
            if (rb != null && !rb.destruido && rb.gameObject != quem.gameObject) Engine.Enviar(rb.gameObject, mensagem, outro);
        }

        static bool Sobrepoe(Collider2D a, Collider2D b)
        {
            if (a.circulo && b.circulo) return (a.centro - b.centro).sqrMagnitude <= (a.raio + b.raio) * (a.raio + b.raio);
            if (a.circulo) return CirculoCaixa(a, b);
            if (b.circulo) return CirculoCaixa(b, a);
            return CaixaCaixa(a, b);
        }

        static Vector2 Girar(Vector2 v, float ang) { float c = (float)Math.Cos(ang), s = (float)Math.Sin(ang); return new Vector2(v.x * c - v.y * s, v.x * s + v.y * c); }

        static bool CirculoCaixa(Collider2D c, Collider2D b)
        {
            Vector2 l = Girar(c.centro - b.centro, -b.angulo);
            Vector2 p = new Vector2(Mathf.Clamp(l.x, -b.meia.x, b.meia.x), Mathf.Clamp(l.y, -b.meia.y, b.meia.y));
            return (l - p).sqrMagnitude <= c.raio * c.raio;
        }

        static bool CaixaCaixa(Collider2D a, Collider2D b)
        {
            Vector2[] eixos = { Girar(Vector2.right, a.angulo), Girar(Vector2.up, a.angulo), Girar(Vector2.right, b.angulo), Girar(Vector2.up, b.angulo) };
            Vector2 d = b.centro - a.centro;
            foreach (var e in eixos)
            {
                float ra = Projetar(a, e), rb = Projetar(b, e);
                if (Math.Abs(Vector2.Dot(d, e)) > ra + rb) return false;
            }
            return true;
        }

        static float Projetar(Collider2D c, Vector2 e) =>
            Math.Abs(Vector2.Dot(Girar(Vector2.right, c.angulo) * c.meia.x, e)) + Math.Abs(Vector2.Dot(Girar(Vector2.up, c.angulo) * c.meia.y, e));
    }
}
