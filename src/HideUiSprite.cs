/*
 * Adds its object to the game UI list when the game rule singleton exists.
 */
using UnityEngine;

public class HideUiSprite : MonoBehaviour
{
	void Start()
	{
		if (CarParkGameRule.single)
		{
			CarParkGameRule.single.uiCtrl.gameUIControl.Add(this.gameObject);
		}
	}
}
