using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's UI, which the cutscenes hide and show, and the money won in this level.
/// </summary>
public class GameUIControl : MonoBehaviour
{
    public List<GameObject> gameUIControl = new List<GameObject>();

    public int nowGameGetMoney;

    public void HideGameUI()
    {
        for (int i = 0; i < gameUIControl.Count; i++)
        {
            gameUIControl[i].SetActive(false);
        }
    }

    public void ShowGameUI()
    {
        for (int i = 0; i < gameUIControl.Count; i++)
        {
            gameUIControl[i].SetActive(true);
        }
    }
}
