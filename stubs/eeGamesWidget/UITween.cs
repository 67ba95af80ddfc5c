// Stand-in for eeGames Widget's UITween: shows (activates) or hides (deactivates) its GameObject, registered by tweenName.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

namespace eeGames.Widget
{
    public class UITween : MonoBehaviour
    {
        // Every awake UITween; the static calls pick those whose tweenName matches.
        static readonly List<UITween> all = new List<UITween>();

        public string tweenName = "";
        public float showTime = 0.3f;
        public float hideTime = 0.3f;
        public float showDelayTime;
        public float hideDelayTime;
        // Fired when a Show or Hide ends.
        public UnityEvent OnOver = new UnityEvent();

        public bool isTweening { get; private set; }

        void Awake()
        {
            all.Add(this);
        }

        void OnDestroy()
        {
            all.Remove(this);
        }

        static void ForAll(string name, Action<UITween> action)
        {
            foreach (UITween t in all.ToArray())
            {
                if (t.tweenName == name)
                {
                    action(t);
                }
            }
        }

        // Ends a running tween without its OnOver.
        void Stop()
        {
            DOTween.Kill(this);
            isTweening = false;
        }

        // Plays for delay + time seconds of unscaled time, then sets the end state and fires OnOver.
        void Play(float time, bool show)
        {
            Stop();
            isTweening = true;
            DOVirtual.DelayedCall(time, () =>
            {
                isTweening = false;
                gameObject.SetActive(show);
                OnOver.Invoke();
            }).target = this;
        }

        public void Show()
        {
            gameObject.SetActive(true);
            Play(showDelayTime + showTime, true);
        }

        public void Hide()
        {
            Play(hideDelayTime + hideTime, false);
        }

        public void SetShow()
        {
            Stop();
            gameObject.SetActive(true);
        }

        public void SetTarget()
        {
            Stop();
            gameObject.SetActive(true);
        }

        public void SetHide()
        {
            Stop();
            gameObject.SetActive(false);
        }

        public static void ShowTween(string name)
        {
            ForAll(name, t => t.Show());
        }

        public static void HideTween(string name)
        {
            ForAll(name, t => t.Hide());
        }

        public static void SetTweenShow(string name)
        {
            ForAll(name, t => t.SetShow());
        }

        public static void SetTweenTarget(string name)
        {
            ForAll(name, t => t.SetTarget());
        }

        public static void SetTweenHide(string name)
        {
            ForAll(name, t => t.SetHide());
        }

        public static bool GetIsTweening(string name)
        {
            bool any = false;
            ForAll(name, t => any |= t.isTweening);
            return any;
        }
    }
}
