/*
 * Shows queued messages one at a time in a child Text. Static ShowHit appends a message and its
 * duration to two parallel lists. This component polls the queue, displays the head, hides it
 * after its duration and removes it half a second later. Index 0 of both lists is the message
 * currently being shown.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;


public class FreeModHit : MonoBehaviour {

    private static List<string> showinfos = new List<string>();

    private static List<float> showtime = new List<float>();

    private float nowtime;

    public string info;

    private UITween showanim;

    private bool isShowing = false;
    //显示到屏幕上方的信息
    public static void ShowHit(string info, float duration = 2f)
    {
        // A message that is already queued is ignored together with its duration, which keeps the
        // two lists aligned.
        if (!showinfos.Contains(info))
        {
            showinfos.Add(info);

            showtime.Add(duration);
        }

    }

    public static void ClearHit()
    {
        showtime.Clear();
        showinfos.Clear();
    }

    // Use this for initialization
    void Start () {
        // Start empties the static queue and drops anything queued before this component started.
        ClearHit();
        showtext = GetComponentInChildren<Text>();
        showanim = showtext.GetComponent<UITween>();
        showanim.SetShow();
	}
	
    private Text showtext;

    void FixedUpdate()
    {
        // The queue is checked only on fixed steps whose frame count is divisible by five.
        if (Time.frameCount % 5 == 0)
        {
            if(!isShowing&&showinfos.Count>0)
                StartShowHit();
        }
    }

    void StartShowHit()
    {
        isShowing = true;
        info = showinfos[0];

        nowtime = showtime[0];

        showtext.text = info;

        showanim.Show();

        // Timeline: show, wait the duration, hide, wait 0.5 s, then RecoverHit pops the head and
        // clears isShowing so the next message can start. Example: a duration of 2 takes 2.5 s per
        // message.
        DOVirtual.DelayedCall(nowtime, () =>
        {
            HideHit();
        });
    }
    
    void HideHit()
    {
        showanim.Hide();

        DOVirtual.DelayedCall(0.5f, () =>
        {
            RecoverHit();
        });
    }

    void RecoverHit()
    {
        showinfos.Remove(showinfos[0]);
        showtime.Remove(showtime[0]);
        isShowing = false;
    }
}
