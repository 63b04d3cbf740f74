/*
 * Sets up an unlock entry that has an in-game price plus a second purchase path, either a rewarded
 * video or a real-money purchase. It also chooses which named UITween targets are shown or hidden.
 * BuyItem runs the action stored by the most recent Set call.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class NewUnlockItem :MonoBehaviour {

    public Text MoneyText;

	public RewardWatchAdButton watchbutton;

	public RealMoneyBuyButton realmoneybutton;

    public Action buyAction;

    public string UIAnimationName = "ItemUnlock";

    public string RealUIAnimationName = "RealBuy";

    public void BuyItem()
    {
        // buyAction is null until SetMoneyButton or SetRealMoneyButton has run.
        buyAction();
    }

	 

	public void SetMoneyButton(string money,Action buyevent,Action watchevent)
	{

		MoneyText.text = money;

        buyAction = buyevent;

        // The ad button asks this item to start the video; watchevent runs once the ad has been
        // watched.
        watchbutton.availableActionButton = OnWatchVideo;

        watchbutton.finishWatchAdAction = watchevent;

        UITween.SetTweenTarget(UIAnimationName);

        UITween.SetTweenShow(RealUIAnimationName);
		
	}

    void OnWatchVideo(RewardWatchAdButton target)
    {
        ZallalinSDK.Instance().WatchRewardUnityVideoAd(target);
    }


    public void SetRealMoneyButton(string money,string key,string realmoney, Action buyevent,Action realbuy)
    {
        MoneyText.text = money;

        buyAction = buyevent;

		realmoneybutton.SetButtonInfo(realmoney,key, realbuy);

        UITween.SetTweenTarget(UIAnimationName);

        UITween.SetTweenTarget(RealUIAnimationName);

    }

    /// <summary>
    /// Hides both the in-game price tween and the real-money tween.
    /// </summary>
    public void HideButton()
    {
        UITween.SetTweenHide(UIAnimationName);

        UITween.SetTweenHide(RealUIAnimationName);
    }
}
