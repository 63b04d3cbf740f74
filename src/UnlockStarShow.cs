/*
 * Shows progress toward unlocking free mode. Start picks a hint from ModeInfo's unlocked and
 * entered flags. CalculateStar moves the progress image along x in proportion to collected stars
 * over GameConfiguration.NeedUnlockStar and prints the count. ShowHint queues a FreeModHit message
 * based only on the star total.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

public class UnlockStarShow : MonoBehaviour {

    public Image scheduleImage;//unlockstarmask1

    public RectTransform mask;

    public Text nowNum;

    public Text needNum;

    public GameObject starInfoRoot;

    public Vector2 minMaskPos;

    public Vector2 maskPos;
  
    string hasUnlockAndEnterInfo
    {
        get { return "FREE Run MODE has been unlocked."; }
    }
    string hasUnlockButNotEnterInfo
    {
        get { return "Free Run Mode has been unlocked.You can go main menu to play."; }
    }
    string notUnlockInfo
    {
        get { return "Free Run Mode won't be unlocked until you win " + GameConfiguration.NeedUnlockStar + " stars!"; }
    }

    void Start()
    {
        // Unlocked and already entered: the panel hides itself and skips the star display.
        if (ModeInfo.GetSington().UnlockFreeMode() && ModeInfo.GetSington().HasEnterFreeMode())
        {
            gameObject.SetActive(false);

            if (Tip != null)
            {
                Tip.text = hasUnlockAndEnterInfo;
            }
            return;
        }


        if (ModeInfo.GetSington().UnlockFreeMode() && !ModeInfo.GetSington().HasEnterFreeMode())
        {
            ShowHintInfo.text = hasUnlockButNotEnterInfo;

            if (starInfoRoot != null)
            {
                // Star details stay visible only when ModeInfo reports that free mode can unlock
                // automatically.
                starInfoRoot.SetActive(ModeInfo.GetSington().CanAutoMaticUnlockFreeMode());
            }
        }
        else
        {
            ShowHintInfo.text = notUnlockInfo;
        }


        CalculateStar();
		
	}

    public Text ShowHintInfo;

    public Text Tip;

    public void ShowHint()
    {
        // Exactly NeedUnlockStar stars shows the unlocked text.
        if (GameConfiguration.GetNowUnLockStar() >= GameConfiguration.NeedUnlockStar)
        {
            FreeModHit.ShowHit(hasUnlockAndEnterInfo);
        }
        else
        {
            FreeModHit.ShowHit(notUnlockInfo);
        }
    }


    private void CalculateStar()
    {
        int num = GameConfiguration.GetNowUnLockStar();

        // Progress is clamped to 0..1. Example: 18 of 36 stars gives 0.5, so x lands halfway
        // between minMaskPos.x and maskPos.x; 40 stars stays at maskPos.x.
        float l = Mathf.Clamp((num / (float)GameConfiguration.NeedUnlockStar), 0, 1);

        // Only the computed x is used; scheduleImage keeps its own y.
        Vector2 pos = mask.anchoredPosition;

        pos.x = GetRealValue(minMaskPos.x, maskPos.x, l);

        Vector2 realpos = scheduleImage.GetComponent<RectTransform>().anchoredPosition;

        realpos.x = pos.x;

        scheduleImage.GetComponent<RectTransform>().anchoredPosition = realpos;

        nowNum.text = num + "/";

        needNum.text = "" + GameConfiguration.NeedUnlockStar;

    }

    /// <summary>
    /// Linear interpolation without clamping; the caller passes cz already clamped to 0..1.
    /// </summary>
    float GetRealValue(float p1, float p2, float cz)
    {
        return p1 + (p2 - p1) * cz;
    }

    // Update is called once per frame
    void Update () {
	
	}
}
