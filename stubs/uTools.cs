// Small working replacement for the uTools tween library, written from the game's calls: a tween
// moves one property of its object between from and to over duration, frame by frame, in the
// player loop, then invokes onFinished. factor is where it stands: 0 at from, 1 at to.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace uTools
{
    public enum PlayDirection
    {
        Reverse = -1,
        Forward = 1,
    }

    public abstract class uTweener : MonoBehaviour
    {
        public float duration = 1f;
        public float factor;
        public UnityEvent onFinished = new UnityEvent();
        int direction;

        /// <summary>Forward moves toward to, Reverse toward from, starting where the tween stands; it enables the tween.</summary>
        public void Play(PlayDirection dir)
        {
            direction = (int)dir;
            enabled = true;
        }

        void Update()
        {
            if (direction == 0)
            {
                return;
            }
            factor = Math.Clamp(factor + direction * Time.deltaTime / duration, 0f, 1f);
            Apply(factor);
            if (factor == (direction > 0 ? 1f : 0f))
            {
                direction = 0;
                onFinished.Invoke();
            }
        }

        protected abstract void Apply(float t);
    }

    public class uTweenScale : uTweener
    {
        public Vector3 from = Vector3.zero, to = Vector3.one;

        protected override void Apply(float t) => transform.localScale = Vector3.Lerp(from, to, t);
    }

    public class uTweenPosition : uTweener
    {
        public Vector3 from, to;

        protected override void Apply(float t) => transform.localPosition = Vector3.Lerp(from, to, t);
    }

    /// <summary>from and to are Euler angles.</summary>
    public class uTweenRotation : uTweener
    {
        public Vector3 from, to;

        protected override void Apply(float t) => transform.rotation = Quaternion.Euler(Vector3.Lerp(from, to, t));
    }

    /// <summary>The alpha of the Image or Text on its object.</summary>
    public class uTweenAlpha : uTweener
    {
        public float from, to = 1f;

        protected override void Apply(float t)
        {
            Graphic graphic = GetComponent<Graphic>();
            graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b, from + (to - from) * t);
        }
    }
}
