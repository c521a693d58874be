// Stand-in for DOTween (DG.Tweening): a small working replacement with the tweens that src/ calls.
// A tween takes its start value on its first step, moves by eased progress over its duration on the
// engine stand-in's steps, ends exactly on its target and then calls OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { OutQuad, Linear }

    public enum RotateMode { Fast }

    public class Tween
    {
        static readonly List<Tween> running = new List<Tween>();
        readonly float duration;
        readonly Func<Action<float>> startup;
        Action<float> apply;
        double elapsed;
        Ease ease = Ease.OutQuad;
        TweenCallback onComplete;

        /// <summary>
        /// startup runs on the first step: it reads the start value and gives the setter of progress.
        /// </summary>
        internal Tween(float duration, Func<Action<float>> startup)
        {
            this.duration = duration;
            this.startup = startup;
            running.Add(this);
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        internal static void UpdateAll(float deltaTime)
        {
            foreach (Tween t in running.ToArray())
            {
                t.Update(deltaTime);
            }
        }

        internal static void KillAll()
        {
            running.Clear();
        }

        void Update(float deltaTime)
        {
            apply = apply ?? startup();
            elapsed += deltaTime;
            float p = duration <= 0 ? 1 : (float)Math.Min(elapsed / duration + 1e-6, 1);
            apply(p >= 1 || ease == Ease.Linear ? p : 1 - (1 - p) * (1 - p));
            if (p >= 1)
            {
                running.Remove(this);
                onComplete?.Invoke();
            }
        }
    }

    public static class ShortcutExtensions
    {
        static float Mix(float a, float b, float p) => p >= 1 ? b : a + (b - a) * p;

        static Vector3 Mix(Vector3 a, Vector3 b, float p) => new Vector3(Mix(a.x, b.x, p), Mix(a.y, b.y, p), Mix(a.z, b.z, p));

        /// <summary>
        /// Normalised blend along the shortest way.
        /// </summary>
        static Quaternion Mix(Quaternion a, Quaternion b, float p)
        {
            float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
            Quaternion q = new Quaternion(a.x + (sign * b.x - a.x) * p, a.y + (sign * b.y - a.y) * p, a.z + (sign * b.z - a.z) * p, a.w + (sign * b.w - a.w) * p);
            float length = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
        }

        static Tween To(float duration, Func<Action<float>> startup) => new Tween(duration, startup);

        public static Tween DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return To(duration, () => { Vector3 from = t.position; return p => t.position = Mix(from, endValue, p); });
        }

        public static Tween DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return To(duration, () => { float from = t.localPosition.x; return p => t.localPosition = new Vector3(Mix(from, endValue, p), t.localPosition.y, t.localPosition.z); });
        }

        public static Tween DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return To(duration, () => { float from = t.localPosition.y; return p => t.localPosition = new Vector3(t.localPosition.x, Mix(from, endValue, p), t.localPosition.z); });
        }

        public static Tween DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return To(duration, () => { Quaternion from = t.rotation; Quaternion to = Quaternion.Euler(endValue); return p => t.rotation = p >= 1 ? to : Mix(from, to, p); });
        }

        public static Tween DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return To(duration, () =>
            {
                Quaternion from = t.localRotation;
                return p =>
                {
                    if (p >= 1)
                    {
                        t.localEulerAngles = endValue;
                    }
                    else
                    {
                        t.localRotation = Mix(from, Quaternion.Euler(endValue), p);
                    }
                };
            });
        }

        /// <summary>
        /// Turns the transform's forward axis towards a point, with no roll.
        /// </summary>
        public static Tween DOLookAt(this Transform t, Vector3 towards, float duration)
        {
            return To(duration, () =>
            {
                Vector3 d = towards - t.position;
                double flat = Math.Sqrt(d.x * d.x + d.z * d.z);
                Quaternion to = Quaternion.Euler((float)(-Math.Atan2(d.y, flat) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
                Quaternion from = t.rotation;
                return p => t.rotation = p >= 1 ? to : Mix(from, to, p);
            });
        }

        public static Tween DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return To(duration, () => { Vector3 from = t.localScale; return p => t.localScale = Mix(from, endValue, p); });
        }

        public static Tween DOScaleX(this Transform t, float endValue, float duration)
        {
            return To(duration, () => { float from = t.localScale.x; return p => t.localScale = new Vector3(Mix(from, endValue, p), t.localScale.y, t.localScale.z); });
        }

        public static Tween DOScaleY(this Transform t, float endValue, float duration)
        {
            return To(duration, () => { float from = t.localScale.y; return p => t.localScale = new Vector3(t.localScale.x, Mix(from, endValue, p), t.localScale.z); });
        }

        public static Tween DOScaleZ(this Transform t, float endValue, float duration)
        {
            return To(duration, () => { float from = t.localScale.z; return p => t.localScale = new Vector3(t.localScale.x, t.localScale.y, Mix(from, endValue, p)); });
        }

        /// <summary>
        /// Shakes the scale by punch, fading out, and ends where it started.
        /// </summary>
        public static Tween DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return To(duration, () =>
            {
                Vector3 from = t.localScale;
                return p => t.localScale = p >= 1 ? from : from + punch * (float)(Math.Sin(p * vibrato * Math.PI) * (1 - p));
            });
        }

        public static Tween DOFillAmount(this Image image, float endValue, float duration)
        {
            return To(duration, () => { float from = image.fillAmount; return p => image.fillAmount = Mix(from, endValue, p); });
        }

        public static Tween DOFade(this Image image, float endValue, float duration)
        {
            return To(duration, () => { float from = image.color.a; return p => image.color = new Color(image.color.r, image.color.g, image.color.b, Mix(from, endValue, p)); });
        }

        public static Tween DOFade(this Material material, float endValue, float duration)
        {
            return To(duration, () => { float from = material.color.a; return p => material.color = new Color(material.color.r, material.color.g, material.color.b, Mix(from, endValue, p)); });
        }

        public static Tween DOTiling(this Material material, Vector2 endValue, float duration)
        {
            return To(duration, () =>
            {
                Vector2 from = material.mainTextureScale;
                return p => material.mainTextureScale = new Vector2(Mix(from.x, endValue.x, p), Mix(from.y, endValue.y, p));
            });
        }

        /// <summary>
        /// Writes the text letter by letter.
        /// </summary>
        public static Tween DOText(this Text text, string endValue, float duration)
        {
            return To(duration, () => p => text.text = endValue.Substring(0, (int)Math.Round(endValue.Length * p)));
        }
    }
}
