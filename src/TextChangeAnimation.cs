/*
 * Counts a Text's number toward a target and writes prefix plus the current value each frame while
 * isStartChange is set. In timed mode the value is interpolated from startNum by elapsed time over
 * changeTime. In speed mode a growing step is added or subtracted until the target is reached or
 * passed. Reaching the target writes the exact target and calls ResetData, which ends the run and
 * fires EndEvent.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public partial class TextChangeAnimation : MonoBehaviour {

    private Text _text;

    public float changeTime = 1.0f;

    public float speed = 1.0f;

    public bool ignoreTimeScale = true;

    public bool isSpeedIncrease = false;

    public Action EndEvent;

    public bool isStartChange = false;

    private int targetNum;

    private int currentNum;

    private int startNum;

    private bool upChange = false;

    private bool downChange = false;

    private float addNum = 0;

    private string prefix;

    private bool isEnd;

    private float nowTime;

    public string soundName = string.Empty;

    /// <summary>
    /// Lazy lookup; RequireComponent guarantees that a Text exists.
    /// </summary>
    Text text
    {
        get
        {
            if (_text == null)
            {
                _text = this.GetComponent<Text>();
            }

            return _text;
        }
    }

    /// <summary>
    /// Total distance of the run; negative for a downward count.
    /// </summary>
    float GetTargetNum()
    {
        return targetNum - startNum;
    }

    public void SetNum(string prefix,int num)
    {
        this.prefix = prefix;

        SetNum(num);
    }

    public void ChangeNum(string prefix,int num,Action eve=null,bool isspeed=false,float time=-1)
    {
        this.prefix = prefix;
      
        ChangeNum(num,eve,isspeed,time);

    }

    public void SetNum(int num)
    {
        text.text = prefix + num;
    }

    /// <summary>
    /// Clears EndEvent so a later run does not reuse it and stops the named sound, then runs the
    /// cleared EndEvent once, so it may start another count.
    /// </summary>
    void ResetData()
    {
        Action end = EndEvent;

        EndEvent = null;

        addNum = 0;

        currentNum = 0;

        prefix = string.Empty;

        isEnd = false;

        upChange = false;
       
        downChange = false;

        isStartChange = false;

        if (soundName != string.Empty)
        {
            DarkTonic.MasterAudio.MasterAudio.StopAllOfSound(soundName);
        }

        if (end != null)
            end();
    }

    /// <summary>
    /// int.Parse throws FormatException if the text holds anything other than an integer, such as a
    /// prefix.
    /// </summary>
    public int GetNume()
    {
        return int.Parse(text.text);
    }

    void Start()
    {
    }

    [ContextMenu("测试转换")]
	void TestChange () {
        ChangeNum(1000);

    }

    void Update () {

        if (!isStartChange)
            return;

        if (!isSpeedIncrease)
        {
            TimerChange();

        }else
        {
            SpeedChange();
        }

    }

    void SpeedChange()
    {
        if (upChange)
        {
            // addNum accumulates, so the step grows each frame. Example: speed 1 at 60 fps adds
            // about 0.017 per frame, and the int cast adds nothing until addNum reaches 1.
            currentNum += (int)GetAddNum();

            text.text = prefix + currentNum;

            // An overshoot is replaced by writing targetNum directly.
            if (currentNum >= targetNum)
            {
                text.text = prefix + targetNum;

                ResetData();
            }

        }else if (downChange)
        {
            currentNum -= (int)GetAddNum();

            text.text = prefix + currentNum;

            if (currentNum <= targetNum)
            {
                text.text = prefix + targetNum;

                ResetData();
            }

        }




    }

    void TimerChange()
    {
        // Fraction of changeTime elapsed since nowTime. Example: start 0, target 100, changeTime 1
        // and 0.5 s elapsed give 50.
        float scala = GetAddNum();

        currentNum = startNum + (int)(GetTargetNum() * scala);

        // At 1 or more the value snaps to the target, so a late frame never overshoots.
        if (scala >= 1)
        {
            currentNum = targetNum;

            isEnd = true;
        }

        text.text = prefix + currentNum;

        if (isEnd)
        {
            ResetData();
        }
    }

    float GetAddNum()
    {
        if (!isSpeedIncrease)
        {
            // Unscaled time keeps counting while Time.timeScale is zero.
            if(ignoreTimeScale)
                return (Time.unscaledTime - nowTime) / changeTime;
            else
                return (Time.time - nowTime) / changeTime;
        }
            

        // The step grows linearly with time: after t seconds addNum is about speed times t.
        if(ignoreTimeScale)
          addNum += speed * Time.unscaledDeltaTime;

        else
          addNum += speed * Time.deltaTime;

        return addNum;
    }
}
