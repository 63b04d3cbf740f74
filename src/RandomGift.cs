/*
 * On start shows a random sprite from giftTypes on this object's Image; the integer Range excludes
 * the length, so the index stays in bounds.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Random gift.
/// </summary>
public class RandomGift : MonoBehaviour
{
	public Sprite[] giftTypes;

	Image giftImage;

	void Start()
	{
		giftImage = GetComponent<Image>();
		ShowGift();
	}

	void ShowGift()
	{
		int num = Random.Range(0, giftTypes.Length);
		Debug.Log(" length"+ giftTypes.Length+"      "+num);
		giftImage.sprite = giftTypes[num];
	}
}
