// Stand-in for the DOTween plug-in: DOVirtual.DelayedCall, run by the engine stand-in's frame loop.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public static class DOVirtual
    {
        static DelayedCalls runner;

        /// <summary>
        /// Runs the callback once, after delay seconds of unscaled time.
        /// </summary>
        public static void DelayedCall(float delay, TweenCallback callback)
        {
            if (runner == null)
            {
                runner = new GameObject("[DOTween]").AddComponent<DelayedCalls>();
            }
            runner.calls.Add(new KeyValuePair<float, TweenCallback>(Time.unscaledTime + delay, callback));
        }
    }

    public class DelayedCalls : MonoBehaviour
    {
        internal readonly List<KeyValuePair<float, TweenCallback>> calls = new List<KeyValuePair<float, TweenCallback>>();

        void Update()
        {
            foreach (KeyValuePair<float, TweenCallback> call in calls.ToArray())
            {
                if (call.Key <= Time.unscaledTime + 0.0001f)
                {
                    calls.Remove(call);
                    call.Value();
                }
            }
        }
    }
}
