/*
 * Shows the day objects and hides the night objects while the singleton's hour lies strictly
 * between dayTimeStart and dayTimeEnd, and does the reverse otherwise, rechecking on enable and
 * every frame.
 */
using UnityEngine;

public class DayNightItem : MonoBehaviour
{
	public GameObject[] nightItem;
	public GameObject[] dayItem;

	public float dayTimeStart = 9;
	public float dayTimeEnd = 18;

	void Update()
	{
		Freash();
	}

	void OnEnable()
	{
		Freash();
	}

	void Freash()
	{
		if (LanvozaDayTimeSystem.GetSington() == null)
		{
			return;
		}
		if (LanvozaDayTimeSystem.GetSington().nowTime > dayTimeStart && LanvozaDayTimeSystem.GetSington().nowTime < dayTimeEnd)
		{
			ChangeToDay();
		}
		else
		{
			ChangeToNight();
		}
	}

	[ContextMenu("ChangeToDay")]
	void ChangeToDay()
	{
		// No state is kept here, so SetActive runs on every listed object each frame; the context
		// menu entries allow the swap by hand.
		for (int i = 0; i < nightItem.Length; i++)
		{
			nightItem[i].SetActive(false);
		}
		for (int i = 0; i < dayItem.Length; i++)
		{
			dayItem[i].SetActive(true);
		}
	}

	[ContextMenu("ChangeToNight")]
	private void ChangeToNight()
	{
		for (int i = 0; i < nightItem.Length; i++)
		{
			nightItem[i].SetActive(true);
		}
		for (int i = 0; i < dayItem.Length; i++)
		{
			dayItem[i].SetActive(false);
		}
	}
}
