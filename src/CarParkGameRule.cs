using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The rules of a level: the player's control of the car, the level timer, the cutscenes' skip
/// button and the game UI. It starts the level by starting its first mission node.
/// </summary>
public class CarParkGameRule : MonoBehaviour
{
    public static CarParkGameRule single;

    public bool CarControl = true;

    public GameUIControl uiCtrl;

    public Button skipAnimationButton;

    public MissionNode firstNode;

    public string busUITweenName = "BusUI";

    /// <summary>
    /// The level's time in seconds, counted while the timer runs.
    /// </summary>
    public float levelTime;

    private bool isTimeRun = true;

    void Awake()
    {
        single = this;
    }

    void Start()
    {
        if (firstNode != null)
        {
            firstNode.MissionInit();
            firstNode.MissionStart();
        }
    }

    void Update()
    {
        if (isTimeRun)
        {
            levelTime += Time.deltaTime;
        }
    }

    public void StopTime()
    {
        isTimeRun = false;
    }

    public void StartTime()
    {
        isTimeRun = true;
    }

    public void ResetTime()
    {
        levelTime = 0;
    }

    /// <summary>
    /// Shows or hides the skip button; its click calls onSkip.
    /// </summary>
    public void ToggleSkipAnimationButton(bool show, Action onSkip)
    {
        skipAnimationButton.gameObject.SetActive(show);
        skipAnimationButton.onClick.RemoveAllListeners();
        if (onSkip != null)
        {
            skipAnimationButton.onClick.AddListener(() => onSkip());
        }
    }

    public void StartBusUIShow()
    {
        UITween.ShowTween(busUITweenName);
    }
}
