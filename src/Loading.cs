using UnityEngine;

/// <summary>
/// LoadScene goes through the loading scene, whose Loading raises value from 0 to 1 over loadTime
/// seconds, then loads the scene asked for.
/// </summary>
public class Loading : MonoBehaviour
{
    private const string loadingScene = "Loading";

    private static string nextScene;

    public float value;

    public float loadTime = 1f;

    public static void LoadScene(string sceneName)
    {
        nextScene = sceneName;
        Application.LoadLevel(loadingScene);
    }

    void Update()
    {
        if (nextScene == null)
        {
            return;
        }
        value = Mathf.Clamp01(value + Time.unscaledDeltaTime / loadTime);
        if (value >= 1)
        {
            string scene = nextScene;
            nextScene = null;
            Application.LoadLevel(scene);
        }
    }
}
