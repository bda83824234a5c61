// Stand-in for the Unity engine (UnityEngine): renderers, particles, camera, cloth and sound. Nothing
// is drawn or heard: these hold their data, and an AudioSource plays in time (isPlaying until the
// clip's length has passed at its pitch).
using System;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string nome = "sprite") { name = nome; }
    }

    public class Material : Object
    {
        public Material(string nome = "material") { name = nome; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5;
        public float startWidth = 1, endWidth = 1;
        public Color startColor = Color.white, endColor = Color.white;
    }

    public class Camera : Behaviour { }

    public class Cloth : Component
    {
        public float worldAccelerationScale = 1;
    }

    public class GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    public class GradientAlphaKey
    {
        public float alpha;
        public float time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0), new GradientColorKey(Color.white, 1) };
        public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) };

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }
    }

    public class ParticleSystem : Component
    {
        MinMaxGradient corInicial = new MinMaxGradient(Color.white);
        MinMaxCurve tamanhoInicial = new MinMaxCurve(1);
        MinMaxGradient corNaVida = new MinMaxGradient(Color.white);
        bool tocando = true;

        public uint randomSeed { get; set; }
        public bool isPlaying => tocando;
        public void Play() { tocando = true; }
        public void Stop() { tocando = false; }

        public MainModule main => new MainModule(this);
        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule(this);

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxGradient startColor { get => ps.corInicial; set => ps.corInicial = value; }
            public MinMaxCurve startSize { get => ps.tamanhoInicial; set => ps.tamanhoInicial = value; }
        }

        public struct ColorOverLifetimeModule
        {
            readonly ParticleSystem ps;
            internal ColorOverLifetimeModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxGradient color { get => ps.corNaVida; set => ps.corNaVida = value; }
        }

        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MinMaxGradient
        {
            public Color color;
            public Gradient gradient;
            public MinMaxGradient(Color color) { this.color = color; gradient = null; }
            public MinMaxGradient(Gradient gradient) { color = Color.white; this.gradient = gradient; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
            public static implicit operator MinMaxGradient(Gradient gradient) => new MinMaxGradient(gradient);
        }
    }

    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string nome, float length) { name = nome; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        public int priority = 128;
        float posicao;
        float inicioReal;
        bool tocando;

        float Decorrido => (Time.unscaledTime - inicioReal) * Math.Abs(pitch);

        public float time
        {
            get
            {
                if (!isPlaying || clip == null) return posicao;
                float p = pitch < 0 ? posicao - Decorrido : posicao + Decorrido;
                return loop && clip.length > 0 ? Mathf.Repeat(p, clip.length) : Mathf.Clamp(p, 0, clip.length);
            }
            set { posicao = value; inicioReal = Time.unscaledTime; }
        }

        public bool isPlaying
        {
            get
            {
                if (!tocando || clip == null) return false;
                if (loop) return true;
                float resta = pitch < 0 ? posicao : clip.length - posicao;
                return Decorrido < resta;
            }
        }

        public void Play() { tocando = clip != null; inicioReal = Time.unscaledTime; }
        public void Stop() { tocando = false; posicao = 0; }
    }
}
