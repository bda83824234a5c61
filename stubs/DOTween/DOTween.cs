// Stand-in for DOTween (DG.Tweening): a small working tweener. Tweens are updated every frame by an
// object it creates for itself; they read their start value when they start (after the delay),
// ease, loop, play From(), run on unscaled time with SetUpdate(true), call OnPlay/OnComplete, die
// with their target, and are killed or completed by target.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// This stub defines only eleven eases; DOTween's Ease enum also has Quart, Quint, Expo, Circ,
    /// Elastic and Bounce curves, plus InBack and InOutBack.
    /// </summary>
    public enum Ease { Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, OutBack }
    public enum LoopType { Restart, Yoyo, Incremental }
    /// <summary>
    /// This stub has only Fast and FastBeyond360; DOTween's RotateMode also has WorldAxisAdd and
    /// LocalAxisAdd.
    /// </summary>
    public enum RotateMode { Fast, FastBeyond360 }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object alvo;
        internal float duracao, atraso, decorrido;
        internal int loops = 1, loopAtual;
        internal LoopType tipoLoop;
        internal Ease ease = Ease.OutQuad;
        internal bool independente, comecou, morto, tocou;
        internal TweenCallback aoCompletar, aoTocar;

        internal abstract void Comecar();
        internal abstract void Aplicar(float t);
        internal virtual void Incrementar() { }
        internal virtual void DeFrente() { }

        internal void Avancar(float dt)
        {
            if (morto) return;
            if (alvo is UnityEngine.Object o && o == null) { morto = true; return; }
            decorrido += dt;
            if (decorrido < atraso) return;
            if (!comecou) { comecou = true; Comecar(); }
            if (!tocou) { tocou = true; aoTocar?.Invoke(); if (morto) return; }
            float tempo = decorrido - atraso;
            while (true)
            {
                if (duracao <= 0 || tempo < duracao) { Aplicar(Fase(duracao <= 0 ? 1 : tempo / duracao)); return; }
                loopAtual++;
                if (loops >= 0 && loopAtual >= loops) { Completar(); return; }
                tempo -= duracao;
                decorrido -= duracao;
                if (tipoLoop == LoopType.Incremental) Incrementar();
                if (duracao <= 0) return;
            }
        }

        float Fase(float t)
        {
            if (tipoLoop == LoopType.Yoyo && loopAtual % 2 == 1) t = 1 - t;
            return Easing.Avaliar(ease, t);
        }

        internal void Completar()
        {
            if (morto) return;
            if (!comecou) { comecou = true; Comecar(); }
            int ultimo = loops < 0 ? 0 : loops - 1;
            Aplicar(tipoLoop == LoopType.Yoyo && ultimo % 2 == 1 ? 0 : 1);
            morto = true;
            aoCompletar?.Invoke();
        }

        public void Kill(bool complete = false)
        {
            if (complete) Completar();
            morto = true;
        }
    }

    public abstract class Tweener : Tween { }

    /// <summary>A tween of a value of type T between a start read when it starts and an end.</summary>
    class TweenValor<T> : Tweener
    {
        readonly Func<T> ler;
        readonly Action<T> escrever;
        readonly Func<T, T, float, T> interpolar;
        readonly Func<T, T, T> somar;
        internal T inicio, fim;
        internal bool de, relativo;
        internal Func<T, T> ajustarFim;

        public TweenValor(object alvo, Func<T> ler, Action<T> escrever, T fim, float duracao, Func<T, T, float, T> interpolar, Func<T, T, T> somar)
        {
            this.alvo = alvo; this.ler = ler; this.escrever = escrever; this.fim = fim; this.duracao = duracao;
            this.interpolar = interpolar; this.somar = somar;
        }

        internal override void DeFrente()
        {
            // From(): the target jumps to the given value now and tweens back to where it was.
            T atual = ler();
            T origem = relativo && somar != null ? somar(atual, fim) : fim;
            fim = atual;
            inicio = origem;
            de = true;
            escrever(origem);
        }

        internal override void Comecar()
        {
            if (!de)
            {
                inicio = ler();
                if (relativo && somar != null) fim = somar(inicio, fim);
                if (ajustarFim != null) fim = ajustarFim(inicio);
            }
        }

        internal override void Aplicar(float t) => escrever(interpolar(inicio, fim, t));

        internal override void Incrementar()
        {
            // Each loop starts where the last ended: the new end is the old end plus (end - start),
            // which is the interpolation from start through end carried on to 2.
            if (somar == null) return;
            T novoFim = interpolar(inicio, fim, 2);
            inicio = fim;
            fim = novoFim;
        }
    }

    class TweenTexto : Tweener
    {
        readonly Text texto;
        readonly string fim;
        public TweenTexto(Text texto, string fim, float duracao) { alvo = texto; this.texto = texto; this.fim = fim ?? ""; this.duracao = duracao; ease = Ease.Linear; }
        internal override void Comecar() { }
        internal override void Aplicar(float t) => texto.text = fim.Substring(0, Math.Min(fim.Length, (int)Math.Round(fim.Length * t)));
    }

    class TweenTremor : Tweener
    {
        readonly Func<Vector3> ler;
        readonly Action<Vector3> escrever;
        readonly Vector3 forca;
        readonly int vibrato;
        readonly bool sumir;
        Vector3 origem, desvio;
        int passoAtual = -1;

        public TweenTremor(object alvo, Func<Vector3> ler, Action<Vector3> escrever, float duracao, Vector3 forca, int vibrato, bool sumir)
        {
            this.alvo = alvo; this.ler = ler; this.escrever = escrever; this.duracao = duracao;
            this.forca = forca; this.vibrato = Math.Max(1, vibrato); this.sumir = sumir; ease = Ease.Linear;
        }

        internal override void Comecar() { origem = ler(); }

        internal override void Aplicar(float t)
        {
            if (t >= 1 || t <= 0) { escrever(origem); return; }
            int passo = (int)(t * duracao * vibrato);
            if (passo != passoAtual)
            {
                passoAtual = passo;
                float k = sumir ? 1 - t : 1;
                desvio = new Vector3(UnityEngine.Random.Range(-1f, 1f) * forca.x, UnityEngine.Random.Range(-1f, 1f) * forca.y, 0) * k;
            }
            escrever(origem + desvio);
        }
    }

    static class Easing
    {
        public static float Avaliar(Ease e, float t)
        {
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1) / 2;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (float)Math.Pow(-2 * t + 2, 2) / 2;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1 - (float)Math.Pow(1 - t, 3);
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
                case Ease.OutBack:
                    const float c1 = 1.70158f, c3 = c1 + 1;
                    return 1 + c3 * (float)Math.Pow(t - 1, 3) + c1 * (float)Math.Pow(t - 1, 2);
                default: return t;
            }
        }
    }

    /// <summary>Keeps the live tweens and advances them from the Update of its own object.</summary>
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static Motor motor;

        class Motor : MonoBehaviour
        {
            void Update()
            {
                foreach (var t in tweens.ToArray())
                {
                    // As DOTween's safe mode does, a failing tween is logged and killed alone.
                    try { t.Avancar(t.independente ? Time.unscaledDeltaTime : Time.deltaTime); }
                    catch (Exception e) { Debug.LogException(e); t.morto = true; }
                }
                tweens.RemoveAll(t => t.morto);
            }
        }

        internal static T Adicionar<T>(T t) where T : Tween
        {
            if (motor == null)
            {
                tweens.RemoveAll(x => true);
                var g = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(g);
                motor = g.AddComponent<Motor>();
            }
            tweens.Add(t);
            return t;
        }

        internal static int Matar(object alvo, bool completar)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
                if (!t.morto && ReferenceEquals(t.alvo, alvo)) { t.Kill(completar); n++; }
            return n;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.atraso = delay; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops == 0 ? 1 : loops; t.tipoLoop = loopType; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independente = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.aoCompletar = action; return t; }
        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { t.aoTocar = action; return t; }

        public static T From<T>(this T t, bool isRelative = false) where T : Tweener
        {
            switch (t)
            {
                case TweenValor<Vector3> v: v.relativo = isRelative; break;
                case TweenValor<float> f: f.relativo = isRelative; break;
                case TweenValor<Vector2> v2: v2.relativo = isRelative; break;
                case TweenValor<Color> c: c.relativo = false; break;
            }
            t.DeFrente();
            return t;
        }
    }

    /// <summary>The DO… shortcuts on the engine's components.</summary>
    public static class ShortcutExtensions
    {
        static Vector3 L3(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
        static Vector3 S3(Vector3 a, Vector3 b) => a + b;
        static float LF(float a, float b, float t) => a + (b - a) * t;
        static float SF(float a, float b) => a + b;
        static Vector2 L2(Vector2 a, Vector2 b, float t) => a + (b - a) * t;
        static Vector2 S2(Vector2 a, Vector2 b) => a + b;
        static Color LC(Color a, Color b, float t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);

        static Tweener V3(object alvo, Func<Vector3> ler, Action<Vector3> escrever, Vector3 fim, float d) => DOTween.Adicionar(new TweenValor<Vector3>(alvo, ler, escrever, fim, d, L3, S3));
        static Tweener F(object alvo, Func<float> ler, Action<float> escrever, float fim, float d) => DOTween.Adicionar(new TweenValor<float>(alvo, ler, escrever, fim, d, LF, SF));
        static Tweener C(object alvo, Func<Color> ler, Action<Color> escrever, Color fim, float d) => DOTween.Adicionar(new TweenValor<Color>(alvo, ler, escrever, fim, d, LC, null));

        /// <summary>
        /// The snapping argument is ignored here and in the other shortcuts that take it, so values
        /// are never rounded; in DOTween, snapping set to true rounds the tweened values to whole
        /// numbers.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) => V3(t, () => t.position, v => t.position = v, endValue, duration);
        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) => F(t, () => t.position.x, x => t.position = new Vector3(x, t.position.y, t.position.z), endValue, duration);
        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) => F(t, () => t.position.y, y => t.position = new Vector3(t.position.x, y, t.position.z), endValue, duration);
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) => V3(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) => F(t, () => t.localPosition.x, x => t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z), endValue, duration);
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) => F(t, () => t.localPosition.y, y => t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z), endValue, duration);
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) => V3(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        public static Tweener DOScale(this Transform t, float endValue, float duration) => V3(t, () => t.localScale, v => t.localScale = v, new Vector3(endValue, endValue, endValue), duration);
        public static Tweener DOScaleX(this Transform t, float endValue, float duration) => F(t, () => t.localScale.x, x => t.localScale = new Vector3(x, t.localScale.y, t.localScale.z), endValue, duration);
        public static Tweener DOScaleY(this Transform t, float endValue, float duration) => F(t, () => t.localScale.y, y => t.localScale = new Vector3(t.localScale.x, y, t.localScale.z), endValue, duration);

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rodar(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration, mode);
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rodar(t, () => t.localEulerAngles, v => t.localEulerAngles = v, endValue, duration, mode);

        static Tweener Rodar(Transform t, Func<Vector3> ler, Action<Vector3> escrever, Vector3 fim, float d, RotateMode modo)
        {
            var tw = new TweenValor<Vector3>(t, ler, escrever, fim, d, L3, S3);
            // Fast takes the shortest way to the end angles; FastBeyond360 turns the whole amount.
            if (modo == RotateMode.Fast)
                tw.ajustarFim = inicio => new Vector3(inicio.x + Mathf.DeltaAngle(inicio.x, fim.x), inicio.y + Mathf.DeltaAngle(inicio.y, fim.y), inicio.z + Mathf.DeltaAngle(inicio.z, fim.z));
            return DOTween.Adicionar(tw);
        }

        /// <summary>
        /// The randomness and snapping arguments are ignored. This stub picks each step's offset
        /// uniformly within a box scaled by strength, while DOTween uses randomness to limit how
        /// far the shake's direction changes from one step to the next.
        /// </summary>
        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true) =>
            DOTween.Adicionar(new TweenTremor(t, () => t.localPosition, v => t.localPosition = v, duration, new Vector3(strength, strength, strength), vibrato, fadeOut));
        public static Tweener DOShakeScale(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true) =>
            DOTween.Adicionar(new TweenTremor(t, () => t.localScale, v => t.localScale = v, duration, new Vector3(strength, strength, strength), vibrato, fadeOut));

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration, bool snapping = false) =>
            DOTween.Adicionar(new TweenValor<Vector2>(t, () => t.anchoredPosition, v => t.anchoredPosition = v, endValue, duration, L2, S2));
        public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration, bool snapping = false) => F(t, () => t.anchoredPosition.x, x => t.anchoredPosition = new Vector2(x, t.anchoredPosition.y), endValue, duration);
        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration, bool snapping = false) => F(t, () => t.anchoredPosition.y, y => t.anchoredPosition = new Vector2(t.anchoredPosition.x, y), endValue, duration);

        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration) => C(r, () => r.color, c => r.color = c, endValue, duration);
        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration) => F(r, () => r.color.a, a => r.color = new Color(r.color.r, r.color.g, r.color.b, a), endValue, duration);
        public static Tweener DOColor(this Graphic g, Color endValue, float duration) => C(g, () => g.color, c => g.color = c, endValue, duration);
        public static Tweener DOFade(this Graphic g, float endValue, float duration) => F(g, () => g.color.a, a => g.color = new Color(g.color.r, g.color.g, g.color.b, a), endValue, duration);
        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration) => F(g, () => g.alpha, a => g.alpha = a, endValue, duration);
        public static Tweener DOFade(this AudioSource s, float endValue, float duration) => F(s, () => s.volume, v => s.volume = v, endValue, duration);
        /// <summary>
        /// The richTextEnabled argument is ignored, so this stub reveals the raw string, tags
        /// included. DOTween, with rich text on, keeps tags from showing up as half-written text.
        /// </summary>
        public static Tweener DOText(this Text t, string endValue, float duration, bool richTextEnabled = true) => DOTween.Adicionar(new TweenTexto(t, endValue, duration));

        public static int DOKill(this Component alvo, bool complete = false) => DOTween.Matar(alvo, complete);
        public static int DOComplete(this Component alvo) => DOTween.Matar(alvo, true);
    }
}
