using System;
using System.IO;
using System.Linq;
using AppodealAds.Unity.Api;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays through the host with its own PlayerPrefs folder; the engine's and the
/// scripts' static state is shared, so tests run one at a time.</summary>
public abstract class Play : IDisposable
{
    protected readonly Host host = new Host();
    readonly string folder = Directory.CreateTempSubdirectory().FullName;

    protected Play()
    {
        Application.persistentDataPath = folder;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Time.timeScale = 1;
        SplashUpDown.startTimer = false;
        Appodeal.show(Appodeal.INTERSTITIAL);
        Appodeal.show(Appodeal.REWARDED_VIDEO);
    }

    protected static T Get<T>(string name) => Host.Get<T>(name);
    protected static bool Shown(string name) => Host.Find(name).activeInHierarchy;
    protected static string Sprite(string name) => Host.Get<SpriteRenderer>(name).sprite.name;
    protected static string Text(string name) => Host.Get<UnityEngine.UI.Text>(name).text;

    protected static int Count(string name) => Engine.Objects.Count(g => g.name == name);

    protected void Run(params string[] commands)
    {
        foreach (string command in commands) host.Run(command);
    }

    /// <summary>Ends the test's scene before its folder goes.</summary>
    public void Dispose()
    {
        foreach (GameObject g in Engine.Objects.ToArray()) UnityEngine.Object.Destroy(g);
        host.Frame();
        Directory.Delete(folder, true);
    }
}
