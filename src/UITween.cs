using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Scales its object between hidden and shown over duration seconds of unscaled time. Each live
    /// UITween is registered under its tween name, and the statics act on every one of that name.
    /// </summary>
    public class UITween : MonoBehaviour
    {
        private static List<UITween> allTween = new List<UITween>();

        public string tweenName;

        public Vector3 hidden = Vector3.zero;

        public Vector3 shown = Vector3.one;

        public float duration = 0.3f;

        private Vector3 from;

        private Vector3 to;

        private float playTime;

        private bool isPlaying;

        void Awake()
        {
            allTween.Add(this);
        }

        void OnDestroy()
        {
            allTween.Remove(this);
        }

        void Update()
        {
            if (!isPlaying)
            {
                return;
            }
            playTime += Time.unscaledDeltaTime;
            transform.localScale = Vector3.Lerp(from, to, playTime / duration);
            isPlaying = playTime < duration;
        }

        void Play(Vector3 target)
        {
            from = transform.localScale;
            to = target;
            playTime = 0;
            isPlaying = true;
        }

        void SetScale(Vector3 scale)
        {
            isPlaying = false;
            transform.localScale = scale;
        }

        public void Show()
        {
            Play(shown);
        }

        public void Hide()
        {
            Play(hidden);
        }

        /// <summary>
        /// Puts the tween at the start of its show, so that a following Show replays it.
        /// </summary>
        public void SetShow()
        {
            SetScale(hidden);
        }

        public static void ShowTween(string name)
        {
            ForEachTween(name, tween => tween.Show());
        }

        public static void HideTween(string name)
        {
            ForEachTween(name, tween => tween.Hide());
        }

        public static void SetTweenTarget(string name)
        {
            ForEachTween(name, tween => tween.SetScale(tween.shown));
        }

        public static void SetTweenShow(string name)
        {
            ForEachTween(name, tween => tween.SetShow());
        }

        public static void SetTweenHide(string name)
        {
            ForEachTween(name, tween => tween.SetScale(tween.hidden));
        }

        static void ForEachTween(string name, Action<UITween> action)
        {
            foreach (UITween tween in allTween.ToArray())
            {
                if (tween.tweenName == name)
                {
                    action(tween);
                }
            }
        }
    }
}
