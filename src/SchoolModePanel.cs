/*
 * Unlock panel for the school bus mode, reached by real-money purchase, coins or a watched ad.
 * Every route marks the mode unlocked in PlayerPrefs, hides the panel and refreshes the cover. The
 * coin and ad routes also clear the free-mode flag and, when ModeInfo reports the unlock, load the
 * garage scene and select school bus mode.
 */
using DarkTonic.MasterAudio;
using eeGames.Widget;
using UnityEngine;
using UnityEngine.UI;
using LPHintInfo;
using UITween = DG.Tweening.UITween;

public class SchoolModePanel : ZallalinComponent
{
	public Text schooMlodeText;

	public string ModePrice;

	public string ModeKey;

	public Cover cover;
    public int unlockSchoolCoin;

	void Start()
	{
	}

	void Update()
	{
	}

    //真实货币购买
    public void OnRealMoneyBuy()
    {
        ZallalinSDK.Instance().BillItem(this, ModeKey);
    }
    //金币购买
    public void UnlockedByCoin() 
    {
        // A balance equal to the price buys.
        if(Main.Sington().GetUserData().money >= unlockSchoolCoin)
        {
            Main.Sington().GetUserData().money -= unlockSchoolCoin;
            MasterAudio.PlaySound("Buy");
            UnlockSchoolBusMode();
            //读取校车模式取消自由模式
            PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 0);
            if (ModeInfo.GetSington().UnlockSchoolBusMode())
            {
                Loading.LoadScene("Garage");
                PlayerPrefs.SetInt(ModeInfo.GetSington().IsSchoolBusMode, 1);
            }
            GoogleAnalyticsV4.instance.LogEvent("unlock school mode by coin", Application.loadedLevelName, "", 0);
        }
        else
        {
            // With too few coins shows a notice naming GoShop, the method below that opens the
            // shop panel.
            InfoWindowsCtrl.AddInfo(this.gameObject, InfoWindowsCtrl.notEnoughtMoney, "GoShop", false);
        }
    }
    private void GoShop()
    {
        wSingleton<WidgetManager>.Instance.Push(WidgetName.ShopPanle);
    }
//看广告模式
	public void UnlockedByWatchAd()
	{
        UnlockSchoolBusMode();
        //读取校车模式取消自由模式
        PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 0);
        if (ModeInfo.GetSington().UnlockSchoolBusMode())
        {
            Loading.LoadScene("Garage");
            PlayerPrefs.SetInt(ModeInfo.GetSington().IsSchoolBusMode, 1);
        }
        GoogleAnalyticsV4.instance.LogEvent("unlock school mode by watch ad", Application.loadedLevelName, "", 0);
    }

    //购买成功回调
	public override void BuySucceeded()
	{
        // The purchase route only unlocks; it neither clears free mode nor loads the garage.
        UnlockSchoolBusMode();
        GoogleAnalyticsV4.instance.LogEvent("unlock school mode by doller", Application.loadedLevelName, "", 0);
    }

    public void UnlockSchoolBusMode()
    {
        PlayerPrefs.SetInt(ModeInfo.GetSington().SchoolBusModeIsUnlock, 1);
        UITween.HideTween("SchoolModePanel");
        cover.CheckSchoolBusModeIsUnlock();
    }
}
