/*
 * On pointer release over this object, plays the menu click sound and opens the rating handler's
 * game page.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using VascoGames.Common;
using VascoGames.Rateme;

public class RateShowScrpit : MonoBehaviour ,IPointerUpHandler{

    public void OnPointerUp(PointerEventData eventData)
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Menu_Click01");

        Singleton<RatemeHandler>.Instance.ShowGamePage();

    }
}
