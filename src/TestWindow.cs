/*
 * Main-menu button handlers. They open or close windows through GameWindowInterface and pass
 * callbacks that show or hide related scene objects and tweens. The static test field holds the
 * most recently awakened instance.
 */
using UnityEngine;
using DG.Tweening;

public class TestWindow : MonoBehaviour {

    public ClickChangeSprite settingobj;

    public GameObject Mask;

    public GameObject[] SettingHideOBJ;
    public GameObject[] LevelsHideOBJ;
    public GameObject[] ShopHideOBJ;

    public static TestWindow test;

    bool isOpen = false;

    void HideSettingOBJ(bool bol)
    {
        for(int i = 0; i < SettingHideOBJ.Length; i++)
        {
            SettingHideOBJ[i].SetActive(bol);
        }

    }

    public void HideLevelOBJ(bool bol)
    {
        for(int i = 0; i < LevelsHideOBJ.Length; i++)
        {
            LevelsHideOBJ[i].SetActive(bol);
        }
    }

    void HideShopOBJ(bool bol)
    {
        for (int i = 0; i < ShopHideOBJ.Length; i++)
        {
            ShopHideOBJ[i].SetActive(bol);
        }
    }

    void Awake()
    {
        test = this;
    }


    public void OpenShop( GameObject but)
    {
       
         but.SetActive(false);

    }

    public void OpenHelp()
    {
       
        // Acts as a toggle: an inactive Setting window is opened and an active one is closed.
        if (!GameWindowInterface.GetWindow(GameWindow.Setting).isActivate)
        {
            settingobj.ActivateState();

            UITween.SetTweenHide("unlockbg");

            // The third argument is closeEvent and the fourth is openEvent. Closing restores the
            // button state, the "unlockbg" tween and the setting objects; opening hides them.
            GameWindowInterface.OpenWindow(GameWindow.Setting,false, ()=> {
                settingobj.NoActivateState();

                UITween.SetTweenTarget("unlockbg");

                HideSettingOBJ(true);
            

                }

                , () =>{

                    UITween.SetTweenHide("unlockbg");

                    HideSettingOBJ(false);

                    Debug.Log("关闭设置按钮");

                });
        }
        else
        {
            GameWindowInterface.CloseWindow(GameWindow.Setting);

        }
    }

    public void OpenLevelWindow()
    {
        // The cast requires the LevelSelect window's component to be a LevelSelect.
        LevelSelect level=(LevelSelect)GameWindowInterface.OpenWindow(GameWindow.LevelSelect, false, ()=> {
            HideLevelOBJ(true);
        }, () => {
            HideLevelOBJ(false);
        });

    }

    public void OpenDaily()
    {
        // With bol true, a second press while DailyBonus is open closes it and runs the new close
        // callback, which hides Mask.
        GameWindowInterface.OpenWindow(GameWindow.DailyBonus, true, ()=> {
            Mask.SetActive(false);
        }, () => {
            Mask.SetActive(true);
        });
    }

    public void OpenGarage()
    {

        GameWindowInterface.CloseWindow(GameWindow.Shop);

        GameWindowInterface.CloseWindow(GameWindow.Help);




    }
}
