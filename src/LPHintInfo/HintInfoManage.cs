/*
 * Fades one shared black screen in and out for the cutscenes, driving blackness in unscaled time
 * and calling back at full black and at the end. PlayBlackEffect creates the instance on first use
 * and restarts the fade-in from the current blackness. Update then raises blackness to 1, runs
 * onBlack, lowers it to 0 and runs onEnd.
 */
using System;
using UnityEngine;

namespace LPHintInfo
{
    /// <summary>
    /// The black screen of the cutscenes. blackness covers the screen from 0, clear, to 1, black.
    /// </summary>
    public class HintInfoManage : MonoBehaviour
    {
        private static HintInfoManage single;

        public float blackness;

        private bool isToBlack;

        private bool isFromBlack;

        private float toBlackTime;

        private float fromBlackTime;

        private Action onBlack;

        private Action onEnd;

        /// <summary>
        /// The screen goes black over toBlack seconds, then onBlack runs; it comes back over fromBlack
        /// seconds, then onEnd runs.
        /// </summary>
        public static void PlayBlackEffect(Action onBlack, Action onEnd, float toBlack, float fromBlack)
        {
            if (single == null)
            {
                // The instance is created here, not in the scene, and stays the shared one from
                // then on.
                single = new GameObject("BlackEffect").AddComponent<HintInfoManage>();
            }
            single.onBlack = onBlack;
            single.onEnd = onEnd;
            single.toBlackTime = toBlack;
            single.fromBlackTime = fromBlack;
            single.isToBlack = true;
            // A call made during the fade-out turns back to fading in from the present blackness,
            // and the earlier callbacks are replaced, so they never run.
            single.isFromBlack = false;
        }

        void Update()
        {
            if (isToBlack)
            {
                // With toBlack 0.5 and an unscaled frame of 0.02, blackness rises by 0.04 a frame
                // and reaches 1 after 25 frames; a duration of 0 or less jumps to 1 at once
                // instead of dividing by it.
                blackness = toBlackTime > 0 ? Mathf.Clamp01(blackness + Time.unscaledDeltaTime / toBlackTime) : 1;
                if (blackness >= 1)
                {
                    isToBlack = false;
                    isFromBlack = true;
                    if (onBlack != null)
                    {
                        // The flags are switched before onBlack runs, so a PlayBlackEffect called
                        // from inside onBlack is not undone afterwards.
                        onBlack();
                    }
                }
            }
            else if (isFromBlack)
            {
                // Unscaled time keeps the fade running while Time.timeScale is 0.
                blackness = fromBlackTime > 0 ? Mathf.Clamp01(blackness - Time.unscaledDeltaTime / fromBlackTime) : 0;
                if (blackness <= 0)
                {
                    isFromBlack = false;
                    if (onEnd != null)
                    {
                        // isFromBlack is cleared first, so onEnd may start a new fade.
                        onEnd();
                    }
                }
            }
        }
    }
}
