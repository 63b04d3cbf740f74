using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Swaps the sprite of its Image between the active and the normal one.
/// </summary>
public class ClickChangeSprite : MonoBehaviour
{
    public Sprite activeSprite;

    public Sprite normalSprite;

    public void ActivateState()
    {
        GetComponent<Image>().sprite = activeSprite;
    }

    public void NoActivateState()
    {
        GetComponent<Image>().sprite = normalSprite;
    }
}
