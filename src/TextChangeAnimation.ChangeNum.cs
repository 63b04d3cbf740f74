using System;
using UnityEngine;

public partial class TextChangeAnimation
{
    /// <summary>
    /// Counts from the number that the text shows now (0 where it shows none) to num: over changeTime
    /// seconds, or with isspeed at a step that grows by speed each second. eve runs once at the end.
    /// </summary>
    public void ChangeNum(int num, Action eve = null, bool isspeed = false, float time = -1)
    {
        string shown = text.text ?? string.Empty;
        if (!string.IsNullOrEmpty(prefix) && shown.StartsWith(prefix))
        {
            shown = shown.Substring(prefix.Length);
        }
        int.TryParse(shown, out startNum);
        currentNum = startNum;
        targetNum = num;
        EndEvent = eve;
        isSpeedIncrease = isspeed;
        if (time > 0)
        {
            changeTime = time;
        }
        nowTime = ignoreTimeScale ? Time.unscaledTime : Time.time;
        upChange = num >= startNum;
        downChange = !upChange;
        addNum = 0;
        isEnd = false;
        if (soundName != string.Empty)
        {
            DarkTonic.MasterAudio.MasterAudio.PlaySound(soundName);
        }
        isStartChange = true;
    }
}
