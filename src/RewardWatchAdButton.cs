using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Its button's click asks for the video; the watched video runs finishWatchAdAction.
/// </summary>
[RequireComponent(typeof(Button))]
public class RewardWatchAdButton : ZallalinComponent
{
    public Action<RewardWatchAdButton> availableActionButton;

    public Action finishWatchAdAction;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    void OnClick()
    {
        if (availableActionButton != null)
        {
            availableActionButton(this);
        }
    }

    public override void OnUnityVideoAdCompleted()
    {
        if (finishWatchAdAction != null)
        {
            finishWatchAdAction();
        }
    }
}
