using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene's message window: a text and an OK button on its panel.
/// </summary>
public class InfoWindowsCtrl : MonoBehaviour
{
    public static string notEnoughtMoney = "You don't have enough coins.";

    public static string noAdInfo = "No video is available now. Please try again later.";

    private static InfoWindowsCtrl single;

    public GameObject panel;

    public Text infoText;

    public Button okButton;

    private GameObject target;

    private string methodName;

    private bool keepOpen;

    void Awake()
    {
        single = this;
        okButton.onClick.AddListener(OnOk);
    }

    /// <summary>
    /// Shows the message. OK calls methodName on the target through SendMessage and closes the window,
    /// unless keepOpen is set.
    /// </summary>
    public static void AddInfo(GameObject target, string info, string methodName, bool keepOpen)
    {
        single.target = target;
        single.methodName = methodName;
        single.keepOpen = keepOpen;
        single.infoText.text = info;
        single.panel.SetActive(true);
    }

    public static void AddNoAd(GameObject target)
    {
        AddInfo(target, noAdInfo, null, false);
    }

    void OnOk()
    {
        if (!keepOpen)
        {
            panel.SetActive(false);
        }
        if (target != null && !string.IsNullOrEmpty(methodName))
        {
            target.SendMessage(methodName);
        }
    }
}
