/*
 * Scene tests for menu and window UI: tweened panels, tab image groups, the settings panel with
 * stored mute flags, queued hint messages, the static window manager, main menu buttons, the
 * loading bar, and reward, rating and ad buttons. Visibility is judged through UITween objects
 * whose tweenName is also the object name. They start at scale zero, so scale one means opened and
 * zero means closed or never opened. Components are activated only after their references are
 * wired, and Frames gives tweens and timers time to finish before checks.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using W = GameWindowInterface;

public class UiTests : SceneTest
{
    static readonly Vector3 Zero = Vector3.zero, One = Vector3.one;

    /// <summary>
    /// Top-level tweens are activated at once, while children stay inactive so they start together
    /// with their parent, as Tab relies on. Starting at scale zero lets a later scale of one show
    /// the tween was played forward.
    /// </summary>
    static UITween Tween(string name, Transform parent = null)
    {
        var t = Add<UITween>(name, parent);
        t.tweenName = name;
        t.transform.localScale = Zero;
        return parent == null ? Activate(t) : t;
    }

    /// <summary>
    /// isInitLive is set before activation. The tests then reach each window only through the
    /// static W calls by type, for example GetWindow(Shop) returning this instance.
    /// </summary>
    static T Window<T>(GameWindow type) where T : W, new()
    {
        var w = Add<T>(type.ToString());
        w.windowType = type;
        w.isInitLive = true;
        return Activate(w);
    }

    /// <summary>
    /// The tween name is group plus name, so each member owns a distinct tween, for example Tabs6A
    /// and Tabs6B.
    /// </summary>
    static ChangeImage Tab(string group, string name)
    {
        var c = Add<ChangeImage>(name);
        c.gameObject.AddComponent<Image>();
        c.TypeName = group;
        c.ImageName = name;
        c.UiAimaName = group + name;
        c.isImageChange = true;
        c.ActivateImage = new Sprite();
        c.NoActivateImage = new Sprite();
        Tween(c.UiAimaName, c.transform);
        return Activate(c);
    }

    [Fact]
    public void UnlockItemOfferSetsPriceActionsAndTweens()
    {
        // SetMoneyButton writes the price, opens ItemUnlock, closes RealBuy (started at one) and
        // binds the buy and watch actions. SetRealMoneyButton shows the store price, opens RealBuy
        // and rebinds BuyItem, so bought goes from 1 to 11. HideButton closes both tweens.
        var item = Add<NewUnlockItem>("Unlock");
        item.MoneyText = Add<Text>("Price", item.transform);
        item.watchbutton = Add<RewardWatchAdButton>("Watch", item.transform);
        item.realmoneybutton = Add<RealMoneyBuyButton>("Real", item.transform);
        item.realmoneybutton.adStateAvailableText = Add<Text>("RealPrice", item.transform);
        UITween unlock = Tween("ItemUnlock"), real = Tween("RealBuy");
        real.transform.localScale = One;
        Activate(item);
        int bought = 0, watched = 0;
        item.SetMoneyButton("500", () => bought++, () => watched++);
        Assert.Equal("500", item.MoneyText.text);
        Assert.Equal(One, unlock.transform.localScale);
        Assert.Equal(Zero, real.transform.localScale);
        item.BuyItem();
        item.watchbutton.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(1, bought);
        Assert.Equal(1, watched);
        item.SetRealMoneyButton("300", "noads", "$0.99", () => bought += 10, null);
        Assert.Equal("$0.99", item.realmoneybutton.adStateAvailableText.text);
        Assert.Equal(One, real.transform.localScale);
        item.BuyItem();
        Assert.Equal(11, bought);
        item.HideButton();
        Assert.Equal(Zero, unlock.transform.localScale);
        Assert.Equal(Zero, real.transform.localScale);
    }

    [Fact]
    public void TabGroupActivatesOnlyTheNamedMember()
    {
        // Activating B after A leaves only B active, with its active sprite and an open tween,
        // while A gets its inactive sprite and a closed tween. A destroyed member is then passed
        // over and stays inactive.
        ChangeImage a = Tab("Tabs6", "A"), b = Tab("Tabs6", "B");
        ChangeImage.ChangeImageState("Tabs6", "A");
        ChangeImage.ChangeImageState("Tabs6", "B");
        Frames(20);
        Assert.True(b.isActivate && !a.isActivate);
        Assert.Same(b.ActivateImage, b._image.sprite);
        Assert.Equal(One, b.GetComponentInChildren<UITween>().transform.localScale);
        Assert.Equal(Zero, a.GetComponentInChildren<UITween>().transform.localScale);
        Assert.Same(a.NoActivateImage, a._image.sprite);
        Object.Destroy(a.gameObject);
        Frames(1);
        ChangeImage.ChangeImageState("Tabs6", "A");
        Assert.False(a.isActivate);
    }

    [Fact]
    public void UnknownTabGroupLogsErrorAndChangesNothing()
    {
        ChangeImage a = Tab("Tabs6u", "A");
        // An unknown group is expected to log an error naming that group and leave every member
        // unchanged.
        Assert.Contains("不存在该类型--->NoGroup6", Output(() => ChangeImage.ChangeImageState("NoGroup6", "A")));
        Assert.False(a.isActivate);
    }

    static EasySetting.AudioControl Icons() =>
        new EasySetting.AudioControl { On = new[] { new GameObject("On") }, Off = new[] { new GameObject("Off") } };

    [Fact]
    public void SettingsPanelAndSoundFollowStoredMuteState()
    {
        // Both mute flags are stored before the settings object starts, so activation shows the
        // Off icons and mutes the mixer and playlists. OpenSetting toggles the Setting tween, and
        // after closing the button graphic is mirrored on x. OnSound and OnMusic then unmute both.
        PlayerPrefs.SetInt("MixerMuted", 1);
        PlayerPrefs.SetInt("MusicMuted", 1);
        var s = Add<EasySetting>("Settings");
        s.buttonShowState = (RectTransform)Add<Image>("Button", s.transform).transform;
        s.sound = Icons();
        s.music = Icons();
        UITween panel = Tween("Setting");
        Activate(s);
        Frames(1);
        Assert.True(s.sound.Off[0].activeSelf && s.music.Off[0].activeSelf);
        Assert.True(MasterAudio.MixerMuted && MasterAudio.PlaylistsMuted);
        s.OpenSetting();
        Frames(20);
        Assert.Equal(One, panel.transform.localScale);
        s.OpenSetting();
        Frames(20);
        Assert.Equal(Zero, panel.transform.localScale);
        Assert.Equal(new Vector3(-1, 1, 1), s.buttonShowState.localScale);
        s.OnSound();
        s.OnMusic();
        Assert.False(MasterAudio.MixerMuted || MasterAudio.PlaylistsMuted);
        Assert.True(s.sound.On[0].activeSelf && s.music.On[0].activeSelf);
    }

    static Text Hints()
    {
        // Shows an Old hint and runs one frame before returning, so each test's own hints follow
        // an earlier one.
        var hit = Add<FreeModHit>("Hint");
        var text = Add<Text>("HintText", hit.transform);
        text.gameObject.AddComponent<UITween>();
        Activate(hit);
        FreeModHit.ShowHit("Old");
        Frames(1);
        return text;
    }

    [Fact]
    public void HintShowsForItsDurationThenHides()
    {
        Text text = Hints();
        // A one-second hint shows its text within 5 frames, is still open after 45 and is closed
        // by 75.
        FreeModHit.ShowHit("A", 1f);
        Frames(5);
        Assert.Equal("A", text.text);
        Frames(40);
        Assert.Equal(One, text.transform.localScale);
        Frames(30);
        Assert.Equal(Zero, text.transform.localScale);
    }

    [Fact]
    public void HintQueueSkipsDuplicatesAndWaitsForTheDrop()
    {
        Text text = Hints();
        // The second A is dropped as a duplicate. After 75 frames the panel is closed with A still
        // in the text, and B appears only within 15 more frames, once A has gone.
        FreeModHit.ShowHit("A", 1f);
        FreeModHit.ShowHit("A", 1f);
        FreeModHit.ShowHit("B", 1f);
        Frames(75);
        Assert.Equal(Zero, text.transform.localScale);
        Assert.Equal("A", text.text);
        Frames(15);
        Assert.Equal("B", text.text);
    }

    [Fact]
    public void WindowManagerOpensClosesAndRestores()
    {
        // DailyBonus is not in the scene, so GetWindow loads the prefab registered under
        // Window/DailyBonusWindow and returns a new instance, then the same one again. OpenWindow
        // returns the window and makes it nowWindow and the last entry of openList.
        // CloseLastWindow undoes this and returns false when nothing is open, and each callback
        // runs exactly once.
        var shop = Window<W>(GameWindow.Shop);
        var prefab = Add<W>("DailyPrefab");
        Resources.Add("Window/DailyBonusWindow", prefab.gameObject);
        W daily = W.GetWindow(GameWindow.DailyBonus);
        Assert.NotSame(prefab, daily);
        Assert.Same(daily, W.GetWindow(GameWindow.DailyBonus));
        Assert.Same(shop, W.GetWindow(GameWindow.Shop));
        Assert.Equal(Zero, daily.transform.localScale);
        int opened = 0, closed = 0;
        Assert.Same(daily, W.OpenWindow(GameWindow.DailyBonus, false, () => closed++, () => opened++));
        Assert.True(daily.isActivate);
        Assert.Equal(GameWindow.DailyBonus, W.nowWindow);
        Assert.Same(daily, W.openList.Last());
        Assert.True(W.CloseLastWindow());
        Assert.False(daily.isActivate);
        Assert.DoesNotContain(daily, W.openList);
        Assert.Equal(GameWindow.None, W.nowWindow);
        Assert.False(W.CloseLastWindow());
        Assert.Equal(1, opened);
        Assert.Equal(1, closed);
    }

    [Fact]
    public void WindowToggleAndLastWindowRules()
    {
        // Opening LevelSelect closes Shop, so only one of these windows is open at a time. A
        // second plain OpenWindow leaves Shop open, while passing true toggles it closed.
        W shop = Window<W>(GameWindow.Shop), level = Window<LevelSelect>(GameWindow.LevelSelect);
        W.OpenWindow(GameWindow.Shop);
        W.OpenWindow(GameWindow.LevelSelect);
        Assert.False(shop.isActivate);
        Assert.True(level.isActivate);
        W.CloseWindow(GameWindow.LevelSelect);
        Assert.False(level.isActivate);
        Assert.Equal(GameWindow.None, W.nowWindow);
        W.OpenWindow(GameWindow.Shop);
        W.OpenWindow(GameWindow.Shop);
        Assert.True(shop.isActivate);
        W.OpenWindow(GameWindow.Shop, true);
        Assert.False(shop.isActivate);
        Assert.Equal(GameWindow.None, W.nowWindow);
    }

    [Fact]
    public void MainMenuButtonsDriveTheWindows()
    {
        // OpenHelp toggles the settings window and the button sprite and hides SettingHideOBJ
        // while open; closing opens the unlockbg tween. OpenLevelWindow hides LevelsHideOBJ.
        // OpenDaily toggles the daily window with the mask and restores LevelsHideOBJ. OpenGarage
        // closes shop and settings, and OpenShop hides the object it is given.
        var menu = Add<TestWindow>("Menu");
        menu.settingobj = Add<ClickChangeSprite>("SettingButton", menu.transform);
        Image button = menu.settingobj.gameObject.AddComponent<Image>();
        menu.settingobj.activeSprite = new Sprite();
        menu.settingobj.normalSprite = new Sprite();
        menu.Mask = Add<Image>("Mask").gameObject;
        menu.SettingHideOBJ = new[] { new GameObject("SettingHide") };
        menu.LevelsHideOBJ = new[] { new GameObject("LevelsHide") };
        Activate(menu);
        UITween bg = Tween("unlockbg");
        W setting = Window<W>(GameWindow.Setting), level = Window<LevelSelect>(GameWindow.LevelSelect);
        W daily = Window<W>(GameWindow.DailyBonus), shop = Window<W>(GameWindow.Shop);
        menu.OpenHelp();
        Assert.True(setting.isActivate);
        Assert.Same(menu.settingobj.activeSprite, button.sprite);
        Assert.False(menu.SettingHideOBJ[0].activeSelf);
        menu.OpenHelp();
        Assert.False(setting.isActivate);
        Assert.Same(menu.settingobj.normalSprite, button.sprite);
        Assert.True(menu.SettingHideOBJ[0].activeSelf);
        Assert.Equal(One, bg.transform.localScale);
        menu.OpenLevelWindow();
        Assert.True(level.isActivate);
        Assert.False(menu.LevelsHideOBJ[0].activeSelf);
        menu.OpenDaily();
        Assert.True(daily.isActivate && menu.Mask.activeSelf);
        Assert.True(menu.LevelsHideOBJ[0].activeSelf);
        menu.OpenDaily();
        Assert.False(daily.isActivate || menu.Mask.activeSelf);
        menu.OpenHelp();
        shop.OpenWindow();
        menu.OpenGarage();
        Assert.False(shop.isActivate || setting.isActivate);
        menu.OpenShop(menu.SettingHideOBJ[0]);
        Assert.False(menu.SettingHideOBJ[0].activeSelf);
    }

    [Fact]
    public void LoadingBarFollowsLoadingValue()
    {
        // GetCurrentPos records the start (-100, 7) and GetCurrentPos2 the end (300, 7). A loading
        // value of 0.5 puts the marker at -100 + 0.5 × 400 = 100 with y kept, and sets the fill to
        // 0.5.
        var bar = Add<LoadingPos>("Bar");
        bar.loadvulae = Add<Loading>("Loading");
        bar.schledule = Add<Image>("Fill", bar.transform);
        bar.rectpos = (RectTransform)Add<Image>("Marker", bar.transform).transform;
        bar.rectpos.anchoredPosition = new Vector2(-100, 7);
        bar.GetCurrentPos();
        bar.rectpos.anchoredPosition = new Vector2(300, 7);
        bar.GetCurrentPos2();
        Activate(bar);
        bar.loadvulae.value = 0.5f;
        Frames(1);
        Assert.Equal(new Vector2(100, 7), bar.rectpos.anchoredPosition);
        Assert.Equal(0.5f, bar.schledule.fillAmount);
    }

    [Fact]
    public void RandomGiftShowsOneOfItsSprites()
    {
        // The sprite is chosen at random, so only membership in giftTypes is checked.
        var gift = Add<RandomGift>("Gift");
        Image image = gift.gameObject.AddComponent<Image>();
        gift.giftTypes = new[] { new Sprite(), new Sprite() };
        Activate(gift);
        Frames(1);
        Assert.Contains(image.sprite, gift.giftTypes);
    }

    [Fact]
    public void RateButtonClicksAndAsksForTheStorePage()
    {
        // Releasing the pointer is expected to log a store-page message and play Menu_Click01.
        var rate = Activate(Add<RateShowScrpit>("Rate"));
        Assert.Contains("store page opens", Output(() => rate.OnPointerUp(new PointerEventData())));
        Assert.Contains("Menu_Click01", MasterAudio.PlayingSounds);
    }

    [Fact]
    public void WatchAdRewardsOnceAndReportsNoAd()
    {
        // The info window is wired and activated before the ad, so OnNoAd has a panel and text to
        // fill.
        var info = Add<InfoWindowsCtrl>("Info");
        info.panel = Add<Image>("Panel").gameObject;
        info.infoText = Add<Text>("InfoText", info.transform);
        info.okButton = Add<Button>("Ok", info.transform);
        Activate(info);
        var ad = Add<WatchADsGetRewardNoWait>("Ad");
        ad.watchAdButton = Add<Button>("Watch", ad.transform);
        ad.noAdButton = Add<Button>("NoAd", ad.transform);
        int rewards = 0;
        ad.OnReward.AddListener(() => rewards++);
        Activate(ad);
        Frames(1);
        // The first watch click rewards once. An immediate OnWatchVideo adds nothing, but after 30
        // frames it rewards again. With the SDK's no-video test flag set, the next frame swaps the
        // watch button for the no-ad button, and OnNoAd opens the info panel with noAdInfo.
        ad.watchAdButton.onClick.Invoke();
        Assert.Equal(1, rewards);
        ad.OnWatchVideo();
        Assert.Equal(1, rewards);
        Frames(30);
        Assert.True(ad.watchAdButton.gameObject.activeSelf);
        Assert.False(ad.noAdButton.gameObject.activeSelf);
        ad.OnWatchVideo();
        Assert.Equal(2, rewards);
        ZallalinSDK.Instance().noVideoForTest = true;
        Frames(1);
        Assert.False(ad.watchAdButton.gameObject.activeSelf);
        Assert.True(ad.noAdButton.gameObject.activeSelf);
        ad.OnNoAd();
        Assert.True(info.panel.activeSelf);
        Assert.Equal(InfoWindowsCtrl.noAdInfo, info.infoText.text);
    }
}
