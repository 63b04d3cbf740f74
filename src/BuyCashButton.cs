/*
 * A coin-pack button: ClickBuy hands this object and its key to the SDK's BillItem, and the
 * BuySucceeded override adds AddCoin to the user's money, stopping interstitial ads if removeAd is
 * set.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCashButton : ZallalinComponent
{
    public string key;
    public int AddCoin;
    public bool removeAd;
    public Text addText;
    public float price;
    public Text priceText;

    public Image icon;
    public Image hotImage;
    // Use this for initialization
    void Start()
    {

    }

    public void ClickBuy()
    {
        ZallalinSDK.Instance().BillItem(this, key); 
    }

    public override void BuySucceeded()
    {
        Main.Sington().GetUserData().money += AddCoin;
        Debug.Log("BuyOK");
        if (removeAd)
        {
            ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
        }
    }

    [ContextMenu("FillInfo")]
    public void FillInfo()
    {
        addText.text = AddCoin.ToString();
        // "f2" fixes two decimals, so a price of 5 shows "$5.00".
        priceText.text = "$" + price.ToString("f2");
    }
}
