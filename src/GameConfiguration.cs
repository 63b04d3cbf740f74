/*
 * Static game settings. It holds reward and cost constants, the current GameMode kept in memory,
 * and mode flags stored in PlayerPrefs under keys supplied by ModeInfo. GetNowUnLockStar caches
 * the star total in the user data and rebuilds it from level data whenever the total is zero or
 * less.
 */
using UnityEngine;

public class GameConfiguration : MonoBehaviour {

    private static GameMode gameMode = GameMode.Treasure_hunt;
 
    public static int TreasureRewardMoney = 2000;
    public static int CheckPointRewardMoney = 500;
    public static int OilConsume = 10;
    public static int NeedUnlockStar = 36;

    public static bool isFreeMode()
    {
     // Free mode counts as on only when the stored int equals 1.
     return   PlayerPrefs.GetInt(ModeInfo.GetSington().IsFreeMode)==1;
    }

    public static GameMode GetGameMode()
    {
        return gameMode;
    }

    public static void ChangeGameMode(GameMode mode)
    {
        gameMode = mode;
    }

    public static bool isNormalMode()
    {
        return gameMode == GameMode.Normal;
    }

    public static int GetNowUnLockStar()
    {
        // A cached total of zero triggers a recount, so a player with no stars rescans the levels
        // on every call.
        if (Main.Sington().GetUserData().nowStars <= 0)
        {
            int num = 0;
            var datas = Main.Sington().GetAnyData<GameDataEditor.GDELevelDataData>("LevelData");
            for (int i = 0; i < datas.Count; i++)
            {
                // Only unlocked levels whose key does not contain "school" count toward the total.
                if (datas[i].isunlcok && !datas[i].Key.Contains("school"))
                {
                    Debug.Log(datas[i].Key);
                    num += datas[i].nowStars;
                }
            }
            Main.Sington().GetUserData().nowStars = num;
        }
        return Main.Sington().GetUserData().nowStars;
    }
    static string ModeUnlock { get { return ModeInfo.GetSington().FreeModeIsUnLock; } }


    public static bool GetModeUnlockState()
    {
        // A missing key reads as 0, so the mode starts locked.
        return PlayerPrefs.GetInt(ModeUnlock, 0) == 1;
    }

    public static void SetUnlockMode()
    {
        PlayerPrefs.SetInt(ModeUnlock, 1);
    }

}
