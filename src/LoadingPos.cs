/*
 * Each frame copies a Loading value into an Image fill and, when rectpos is set, moves rectpos
 * along x between MinPos and MaxPos. Example: MinPos 0, MaxPos 200 and value 0.25 give x 50.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingPos : MonoBehaviour {
	
	public Loading loadvulae;
	public float MaxPos;
	public float MinPos;
	public Image schledule;
	public RectTransform rectpos;

	public void SetPos(float value)
	{
		if (rectpos)
		{
			Vector2 vec = new Vector2(MinPos + (MaxPos - MinPos) * value, rectpos.anchoredPosition.y);
			rectpos.anchoredPosition = vec;
		}
		schledule.fillAmount = value;
	}

	void Update()
	{
		SetPos(loadvulae.value);
	}

	/// <summary>
	/// Editor menu items that record the marker's current x as the start or end point.
	/// </summary>
	[ContextMenu("获取MinPos")]
    public void GetCurrentPos()
	{
		MinPos = rectpos.anchoredPosition.x;
	}


	[ContextMenu("获取MaxPos")]
	public void GetCurrentPos2()
	{
		MaxPos = rectpos.anchoredPosition.x;
	}


}
