using UnityEngine;

/// <summary>
/// Covers the school bus mode while it is locked.
/// </summary>
public class Cover : MonoBehaviour
{
    public void CheckSchoolBusModeIsUnlock()
    {
        gameObject.SetActive(!ModeInfo.GetSington().UnlockSchoolBusMode());
    }
}
