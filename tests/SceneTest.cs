using System;
using System.IO;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene, with empty PlayerPrefs, the data file's user data and the
/// stand-ins' defaults; it plays the host: builds objects, activates them and runs frames.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        PlayerLoop.Clear();
        PlayerPrefs.DeleteAll();
        global::Main.Sington().GetUserData().ResetAll();
        GameWindowInterface.ChangeLastWindow(GameWindow.None);
        GameConfiguration.ChangeGameMode(GameMode.Treasure_hunt);
        ZallalinSDK.Instance().paysForTest = false;
        ZallalinSDK.Instance().noVideoForTest = false;
        ZallalinSDK.Instance().interstitialClosed = ZallalinSDK.Instance().bannerClosed = false;
        MasterAudio.MixerMuted = MasterAudio.PlaylistsMuted = false;
        MasterAudio.PlayingSounds.Clear();
    }

    public void Dispose()
    {
        PlayerLoop.Clear();
    }

    /// <summary>
    /// A new object with one component: a root starts inactive, a child is inactive with its parent.
    /// </summary>
    protected static T Add<T>(string name = "Object", Transform parent = null) where T : Component, new()
    {
        var go = new GameObject(name);
        if (parent == null)
        {
            go.SetActive(false);
        }
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    protected static T Activate<T>(T component) where T : Component
    {
        component.gameObject.SetActive(true);
        return component;
    }

    protected static void Frames(int count, float deltaTime = 0.02f)
    {
        for (int i = 0; i < count; i++)
        {
            PlayerLoop.RunFrame(deltaTime);
        }
    }

    /// <summary>
    /// What the action writes to the console.
    /// </summary>
    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return writer.ToString();
    }
}
