using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using DarkTonic.MasterAudio;
using eeGames.Widget;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DataAndShopTests : SceneTest
{
    static GDEUserDataData User { get { return global::Main.Sington().GetUserData(); } }
    static ModeInfo Mode { get { return ModeInfo.GetSington(); } }
    static ZallalinSDK Sdk { get { return ZallalinSDK.Instance(); } }
    const string Unlocked = "FREE Run MODE has been unlocked.";
    const string NotUnlocked = "Free Run Mode won't be unlocked until you win 36 stars!";

    /// <summary>
    /// Builds a 500-coin pack that also removes ads, with both labels as children so they start
    /// inactive with it; fields are set before Activate.
    /// </summary>
    static BuyCashButton CoinPack()
    {
        var b = Add<BuyCashButton>("Pack");
        b.key = "coins500";
        b.AddCoin = 500;
        b.removeAd = true;
        b.price = 0.99f;
        b.addText = Add<Text>("Add", b.transform);
        b.priceText = Add<Text>("Price", b.transform);
        return Activate(b);
    }

    /// <summary>
    /// Also activates a Loading object with loadTime 0.1, which at the default 0.02 s per frame
    /// takes 5 frames.
    /// </summary>
    static SchoolModePanel Panel(int price)
    {
        var p = Add<SchoolModePanel>("SchoolModePanel");
        p.cover = Add<Cover>("Cover", p.transform);
        p.unlockSchoolCoin = price;
        p.ModeKey = "school";
        Activate(Add<Loading>("Loader")).loadTime = 0.1f;
        return Activate(p);
    }

    /// <summary>
    /// Reads the data file's default fields for one record key, as LoadFromDict expects them.
    /// </summary>
    static Dictionary<string, object> Record(string key = "UserData")
    {
        Dictionary<string, object> d;
        GDEDataManager.Get(key, out d);
        return d;
    }

    [Fact]
    public void CoinPackFillsLabelsAndPaidAnswerAddsCoinsAndRemovesAds()
    {
        var b = CoinPack();
        b.FillInfo();
        Assert.Equal("500", b.addText.text);
        Assert.Equal("$0.99", b.priceText.text);
        Sdk.paysForTest = true;
        b.ClickBuy();
        // The test expects 1000 starting coins plus the pack's 500, and the interstitial closed
        // because removeAd is set.
        Assert.Equal(1500, User.money);
        Assert.True(Sdk.interstitialClosed);
    }

    [Fact]
    public void RealMoneyItemRunsGrantAndRemovesAdsOnlyWhenAsked()
    {
        var r = Add<RealMoneyBuyButton>("Real");
        r.adStateAvailableText = Add<Text>("Label", r.transform);
        Activate(r);
        int granted = 0;
        r.SetButtonInfo("$1.99", "noads", () => granted++);
        Assert.Equal("$1.99", r.adStateAvailableText.text);
        Sdk.paysForTest = true;
        r.OnRealMoneyBuy();
        Assert.Equal(1, granted);
        Assert.True(Sdk.interstitialClosed && Sdk.bannerClosed);
        // Clears the SDK flags so the second purchase can show that, with isRemoveAD off, ads stay
        // open while the grant still runs.
        Sdk.interstitialClosed = Sdk.bannerClosed = false;
        r.isRemoveAD = false;
        r.OnRealMoneyBuy();
        Assert.Equal(2, granted);
        Assert.False(Sdk.interstitialClosed || Sdk.bannerClosed);
    }

    [Fact]
    public void UnpaidBillingAnswerGrantsNothing()
    {
        var b = CoinPack();
        var p = Panel(2000);
        string log = Output(() => { b.ClickBuy(); p.OnRealMoneyBuy(); });
        Assert.Contains("[billing] coins500 not paid", log);
        Assert.Contains("[billing] school not paid", log);
        Assert.Equal(1000, User.money);
        Assert.False(Sdk.interstitialClosed);
        Assert.False(Mode.UnlockSchoolBusMode());
        Assert.True(p.cover.gameObject.activeSelf);
    }

    [Fact]
    public void GameConfigurationModeFlagsAndCachedStarTotal()
    {
        GameConfiguration.ChangeGameMode(GameMode.Normal);
        Assert.True(GameConfiguration.isNormalMode());
        Assert.Equal(GameMode.Normal, GameConfiguration.GetGameMode());
        Assert.False(GameConfiguration.isFreeMode());
        PlayerPrefs.SetInt(Mode.IsFreeMode, 1);
        Assert.True(GameConfiguration.isFreeMode());
        // The test expects the total to stay 5 after the level prefs change, and to become 8 only
        // once the user's stored star count is set to 0.
        Assert.Equal(5, GameConfiguration.GetNowUnLockStar());
        PlayerPrefs.SetInt("level3_isunlcok", 1);
        PlayerPrefs.SetInt("level3_nowStars", 3);
        Assert.Equal(5, GameConfiguration.GetNowUnLockStar());
        User.nowStars = 0;
        Assert.Equal(8, GameConfiguration.GetNowUnLockStar());
        Assert.False(GameConfiguration.GetModeUnlockState());
        GameConfiguration.SetUnlockMode();
        Assert.True(GameConfiguration.GetModeUnlockState());
    }

    [Fact]
    public void RecordsLoadDefaultsAndSettersSaveUnderKeyField()
    {
        var u = new GDEUserDataData();
        // Loads defaults with empty PlayerPrefs; the setter below is expected to save straight to
        // PlayerPrefs under "<key>_<field>".
        u.LoadFromDict("UserData", Record());
        Assert.Equal(1000, u.money);
        Assert.Equal("SchoolBus", u.nowcar);
        u.money = 42;
        Assert.Equal(42, PlayerPrefs.GetInt("UserData_money"));
        var t = new GDE豆腐干Data();
        t.LoadFromDict("豆腐干", Record("豆腐干"));
        // Boxing all four loaded fields into one array lets a single assert check the int, float
        // and Color defaults together.
        Assert.Equal(new object[] { 1, 2, 0.5f, new Color(1, 0, 0) }, new object[] { t.fuck, t.fuck2, t.a1, t.a2 });
        t.fuck = 9;
        t.a2 = new Color(0, 1, 0, 1);
        Assert.Equal(9, PlayerPrefs.GetInt("豆腐干_fuck"));
        // A fresh object loaded from the same defaults must pick up the saved values, so saving
        // survives a reload.
        t = new GDE豆腐干Data();
        t.LoadFromDict("豆腐干", Record("豆腐干"));
        Assert.Equal(9, t.fuck);
        Assert.Equal(new Color(0, 1, 0, 1), t.a2);
        t.Reset_fuck();
        Assert.Equal(1, t.fuck);
        t.ResetAll();
        Assert.Equal(new Color(1, 0, 0), t.a2);
    }

    [Fact]
    public void SavedUserDataOverridesFileAndResetsRestoreIt()
    {
        // Saved values set before loading are expected to win over the data file, while fields
        // with nothing saved, such as gamePP, keep the file's value.
        PlayerPrefs.SetInt("UserData_money", 5);
        PlayerPrefs.SetString("UserData_nowcar", "Taxi");
        var u = new GDEUserDataData();
        u.LoadFromDict("UserData", Record());
        Assert.Equal(5, u.money);
        Assert.Equal("Taxi", u.nowcar);
        Assert.Equal(10, u.gamePP);
        u.Reset_money();
        Assert.Equal(1000, u.money);
        Assert.Equal("Taxi", u.nowcar);
        u.ResetAll();
        Assert.Equal("SchoolBus", u.nowcar);
        Assert.False(PlayerPrefs.HasKey("UserData_nowcar"));
    }

    /// <summary>
    /// Encrypts the text itself with AES-CBC and PKCS7, keyed by PBKDF2-SHA1 over Pass and Salt
    /// with 1000 iterations and 32 bytes, and hands back a GDECrypto with the same settings, so
    /// Decrypt must use the same derivation to get the text back.
    /// </summary>
    static GDECrypto Crypto(string text, out byte[] cipher)
    {
        var c = new GDECrypto { Salt = Encoding.UTF8.GetBytes("saltsalt12"), IV = new byte[16], Pass = "secret" };
        using (var aes = Aes.Create())
        {
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = Rfc2898DeriveBytes.Pbkdf2(c.Pass, c.Salt, 1000, HashAlgorithmName.SHA1, 32);
            aes.IV = c.IV;
            byte[] plain = Encoding.UTF8.GetBytes(text);
            cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
        }
        return c;
    }

    [Fact]
    public void DecryptGivesWholeText()
    {
        byte[] cipher;
        var c = Crypto("hello world 12345678", out cipher);
        Assert.Equal("hello world 12345678", c.Decrypt(cipher));
    }

    [Fact]
    public void DecryptWithWrongKeyGivesEmpty()
    {
        byte[] cipher;
        var c = Crypto("hello world 12345678", out cipher);
        // With a different password the padding check fails; the test expects Decrypt to return an
        // empty string rather than throw.
        c.Pass = "wrong";
        Assert.Equal("", c.Decrypt(cipher));
    }

    [Fact]
    public void SchoolModeUnlocksByCoinAtExactPriceAndLoadsGarage()
    {
        PlayerPrefs.SetInt(Mode.IsFreeMode, 1);
        var p = Panel(1000);
        // Loading Menu first makes the analytics line carry the scene name, and gives the unlock a
        // scene to leave from.
        Application.LoadLevel("Menu");
        Frames(1);
        string log = Output(() =>
        {
            p.UnlockedByCoin();
            // One frame is enough to reach the Loading scene; 10 more frames outlast its 5-frame
            // load, so Garage is loaded by the end.
            Frames(1);
            Assert.Equal("Loading", Application.loadedLevelName);
            Frames(10);
        });
        // A price of exactly 1000 against 1000 coins must unlock, leaving 0, and entering school
        // mode is expected to clear the free-mode flag set above.
        Assert.Equal(0, User.money);
        Assert.True(Mode.UnlockSchoolBusMode() && Mode.IsInSchoolBusMode());
        Assert.False(Mode.HasEnterFreeMode());
        Assert.False(p.cover.gameObject.activeSelf);
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Contains("Buy", MasterAudio.PlayingSounds);
        Assert.Contains("[analytics] unlock school mode by coin | Menu |", log);
    }

    [Fact]
    public void SchoolModeUnlocksByWatchAdAndByPurchase()
    {
        var p = Panel(1000);
        Sdk.paysForTest = true;
        // A paid purchase with no Menu loaded first unlocks the mode but does not enter it or load
        // Garage.
        Assert.Contains("[analytics] unlock school mode by doller", Output(p.OnRealMoneyBuy));
        Assert.True(Mode.UnlockSchoolBusMode());
        Assert.False(Mode.IsInSchoolBusMode());
        Assert.False(p.cover.gameObject.activeSelf);
        Application.LoadLevel("Menu");
        Frames(1);
        Assert.Contains("[analytics] unlock school mode by watch ad | Menu |", Output(() => { p.UnlockedByWatchAd(); Frames(10); }));
        Assert.True(Mode.IsInSchoolBusMode());
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    [Fact]
    public void SchoolModeTooLittleMoneyShowsMessageThenOkOpensShop()
    {
        var info = Add<InfoWindowsCtrl>("Info");
        info.panel = new GameObject("InfoPanel");
        info.panel.SetActive(false);
        info.infoText = Add<Text>("Text", info.transform);
        info.okButton = Add<Button>("Ok", info.transform);
        Activate(info);
        // A price of 1001 is one coin more than the starting 1000, so the panel must refuse and
        // show the not-enough-money message.
        var p = Panel(1001);
        p.UnlockedByCoin();
        Assert.Equal(1000, User.money);
        Assert.False(Mode.UnlockSchoolBusMode());
        Assert.True(info.panel.activeSelf);
        Assert.Equal(InfoWindowsCtrl.notEnoughtMoney, info.infoText.text);
        var pushed = wSingleton<WidgetManager>.Instance.pushed;
        int count = pushed.Count;
        // Pressing ok is expected to hide the message and push the shop widget onto the stack, one
        // entry above the count seen before.
        info.okButton.onClick.Invoke();
        Assert.False(info.panel.activeSelf);
        Assert.Equal(count + 1, pushed.Count);
        Assert.Equal(WidgetName.ShopPanle, pushed.Peek());
    }

    /// <summary>
    /// Sets the unlocked and entered flags before the panel activates, then runs one frame so it
    /// can lay itself out.
    /// </summary>
    static UnlockStarShow StarShow(int unlocked, int entered)
    {
        PlayerPrefs.SetInt(Mode.FreeModeIsUnLock, unlocked);
        PlayerPrefs.SetInt(Mode.IsFreeMode, entered);
        var s = Add<UnlockStarShow>("Stars");
        s.scheduleImage = Add<Image>("Bar", s.transform);
        // The mask image's transform is cast because UI components sit on a RectTransform; maskPos
        // x of 360 is the bar's full width.
        s.mask = (RectTransform)Add<Image>("Mask", s.transform).transform;
        s.maskPos = new Vector2(360, 0);
        s.nowNum = Add<Text>("Now", s.transform);
        s.needNum = Add<Text>("Need", s.transform);
        s.ShowHintInfo = Add<Text>("Hint", s.transform);
        s.Tip = Add<Text>("Tip", s.transform);
        (s.starInfoRoot = new GameObject("StarInfo")).SetActive(false);
        Activate(s);
        Frames(1);
        return s;
    }

    static float BarX(UnlockStarShow s)
    {
        return ((RectTransform)s.scheduleImage.transform).anchoredPosition.x;
    }

    [Fact]
    public void StarPanelShowsTheThreeCases()
    {
        var s = StarShow(0, 0);
        Assert.Equal(NotUnlocked, s.ShowHintInfo.text);
        // With 5 of 36 stars the bar sits at 360 × 5 / 36 = 50.
        Assert.Equal(50, BarX(s), 3);
        Assert.Equal("5/", s.nowNum.text);
        Assert.Equal("36", s.needNum.text);
        User.nowStars = 40;
        s = StarShow(1, 0);
        Assert.Equal("Free Run Mode has been unlocked.You can go main menu to play.", s.ShowHintInfo.text);
        Assert.True(s.starInfoRoot.activeSelf);
        // At 40 stars 40 / 36 of 360 would be 400, yet the test expects the bar held at 360.
        Assert.Equal(360, BarX(s), 3);
        s = StarShow(1, 1);
        // Once free mode is unlocked and entered, the panel is expected to hide itself and put the
        // unlocked text in Tip.
        Assert.False(s.gameObject.activeSelf);
        Assert.Equal(Unlocked, s.Tip.text);
    }

    [Fact]
    public void StarHintShowsUnlockedFromExactlyNeededStars()
    {
        var hit = Add<FreeModHit>("Hit");
        // The hint text gets a UITween so FreeModHit has one to drive during the frames below.
        Add<Text>("HitText", hit.transform).gameObject.AddComponent<DG.Tweening.UITween>();
        Activate(hit);
        Frames(1);
        var s = Add<UnlockStarShow>("Stars");
        User.nowStars = 35;
        s.ShowHint();
        Frames(5);
        Assert.Equal(NotUnlocked, hit.info);
        User.nowStars = 36;
        s.ShowHint();
        // 150 frames at 0.02 s are 3 seconds, long enough for the hint at exactly 36 stars to show
        // the unlocked text.
        Frames(150);
        Assert.Equal(Unlocked, hit.info);
    }
}
