/*
 * A purchase button. SetButtonInfo stores the product key, label and success action, and
 * OnRealMoneyBuy starts billing through the SDK. BuySucceeded runs the action and, when isRemoveAD
 * is set, turns off interstitial and banner ads.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class RealMoneyBuyButton : ZallalinComponent {

    public Text adStateAvailableText;

    public Action availableAction;

    public string key;

    public bool isRemoveAD = true;
    public void SetButtonInfo(string info, string key,Action succeedEvent)
    {
        this.key = key;

        adStateAvailableText.text = info;

        availableAction = succeedEvent;
    }

    public void OnRealMoneyBuy()
    {
        ZallalinSDK.Instance().BillItem(this, key);
    }



    /// <summary>
    /// Runs after a successful purchase; availableAction must have been set by SetButtonInfo
    /// beforehand.
    /// </summary>
    public override void BuySucceeded()
    {
       availableAction();

       if (isRemoveAD)
       {
           ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();

            ZallalinSDK.Instance().CloseAdMobeBannerAllTheTime();
       }
    }
}
