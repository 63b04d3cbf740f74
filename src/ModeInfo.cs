using UnityEngine;

/// <summary>
/// The PlayerPrefs keys of the game modes, and the checks on them: a flag is on when it is stored as 1.
/// </summary>
public class ModeInfo
{
    private static ModeInfo sington;

    public readonly string IsFreeMode = "IsFreeMode";
    public readonly string FreeModeIsUnLock = "FreeModeIsUnLock";
    public readonly string IsSchoolBusMode = "IsSchoolBusMode";
    public readonly string SchoolBusModeIsUnlock = "SchoolBusModeIsUnlock";

    public static ModeInfo GetSington()
    {
        if (sington == null)
        {
            sington = new ModeInfo();
        }
        return sington;
    }

    public bool IsInSchoolBusMode()
    {
        return PlayerPrefs.GetInt(IsSchoolBusMode) == 1;
    }

    public bool UnlockSchoolBusMode()
    {
        return PlayerPrefs.GetInt(SchoolBusModeIsUnlock) == 1;
    }

    public bool UnlockFreeMode()
    {
        return PlayerPrefs.GetInt(FreeModeIsUnLock) == 1;
    }

    public bool HasEnterFreeMode()
    {
        return PlayerPrefs.GetInt(IsFreeMode) == 1;
    }

    public bool CanAutoMaticUnlockFreeMode()
    {
        return GameConfiguration.GetNowUnLockStar() >= GameConfiguration.NeedUnlockStar;
    }
}
