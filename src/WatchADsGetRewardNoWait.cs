/*
 * Rewarded-ad button pair: each frame shows the watch button when the SDK reports a video ready
 * and the no-ad button otherwise. On completion it invokes OnReward and ignores further completion
 * calls for half a second of unscaled time.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;

public class WatchADsGetRewardNoWait :ZallalinComponent {
	[System.Serializable]
	public class WatchAdEvent : UnityEvent
	{
		
	}
	
	[Header("观看广告的按钮.")]
	public Button watchAdButton;
	[Header("没广告的按钮.")]
	public Button noAdButton;
	private bool nowAdState = false;
	private float keepTime;
	
	public string keyWord= String.Empty;
	public WatchAdEvent OnReward = new WatchAdEvent();
	
	void Start() {
		watchAdButton.onClick.AddListener(OnWatchVideo);
		nowAdState = ZallalinSDK.Instance().IsRewardUnityVideoAdReady();
		FreshButtonState();
	}
	
	void Update() {
		nowAdState = ZallalinSDK.Instance().IsRewardUnityVideoAdReady();
		FreshButtonState();
		// Counts down in unscaled time, so the guard keeps working while the time scale is zero.
		if (keepTime > 0) {
			keepTime -= Time.unscaledDeltaTime;
		}
	}
	
	public void OnWatchVideo() {
		ZallalinSDK.Instance().WatchRewardUnityVideoAd(this);
	}
	
	public override void OnUnityVideoAdCompleted(){
		if (keepTime > 0) {
			return;
		}
		keepTime = 0.5f;
		// Forced false at once; the next Update reads it from the SDK again.
		nowAdState = false;
		FreshButtonState();
		if (OnReward != null){
			OnReward.Invoke();
		}
	}
	
	[ContextMenu("FreshButtonState")]
	void FreshButtonState(){
		ToggleButton(watchAdButton,nowAdState);
		ToggleButton(noAdButton,!nowAdState);
	}
	
	
	
	public void OnNoAd(){
		InfoWindowsCtrl.AddNoAd(gameObject);
	}

	public void ToggleButton(Button target, bool flag)
	{
		if (target != null)
		{
			// SetActive runs only when the state changes.
			if (target.gameObject.activeSelf != flag)
			{
				target.gameObject.SetActive(flag);
			}
		}
	}
}
