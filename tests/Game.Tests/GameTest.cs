/*
 * Base for the scene tests. Each test builds the scene, runs one frame, and then drives it through
 * Program's commands, path lookups, saved-data calls and the game's singletons. Parallel runs are
 * switched off because every test shares PlayerPrefs, the singletons and the redirected console.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using _Scripts.UI._UIBase;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from empty saved data and builds the host's scene; the scene is driven
/// with the host's own commands.</summary>
public abstract class GameTest
{
    protected StringWriter log = new StringWriter();

    protected GameTest()
    {
        // xUnit creates a new instance for every test, so this runs before each one.
        PlayerPrefs.DeleteAll();
        Advertisements.Instance.interstitialAvailable = true;
        Advertisements.Instance.rewardVideoAvailable = true;
        // Tests search log for messages the game prints, such as AD Exit or last 3 sec.
        System.Console.SetOut(log);
    }

    protected static void Build()
    {
        Scene.Build();
        // Runs one frame of the freshly built scene before a test inspects it.
        Engine.Tick(Program.Frame);
    }

    protected static string Do(string command) { return Program.Run(command); }
    protected static void Wait(float seconds) { Program.Wait(seconds); }
    protected static GameObject Find(string path) { return Program.Find(path); }
    protected static bool Active(string path) { return Find(path).activeInHierarchy; }
    protected static int Data(LocalDataType type) { return LocalDataManager.GetLocalData(type); }
    protected static void Set(LocalDataType type, int value) { LocalDataManager.SetLocalData(type, value); }
    protected static string Menu() { return ShellManager.Instance.activeMenu.name; }
    protected static GameManager Game { get { return GameManager.Instance; } }

    protected static string Text(string path)
    {
        Text text = Find(path).GetComponent<Text>();
        // Falls back to the UILabel when the object has no Text component.
        return text != null ? text.text : Find(path).GetComponent<UILabel>().text;
    }

    protected static bool Playing(SoundIds id)
    {
        foreach (AudioSource source in AudioManager.Instance.GetComponentsInChildren<AudioSource>())
        {
            // True when any AudioSource under the AudioManager is playing a clip named after the
            // id.
            if (source.clip.name == id.ToString() && source.isPlaying)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>The shop carousel's item object under the menu.</summary>
    protected static GameObject ShopItemObj(string menu)
    {
        return Find("Shell/" + menu + "/mainController/ShopItem(Clone)");
    }

    /// <summary>Starts a time-mode match with the AI standing still.</summary>
    protected static void StartMatch()
    {
        // A Tutor value of 1 skips the tutorial that StartAction otherwise opens first, as the
        // tutorial job test shows.
        Set(LocalDataType.Tutor, 1);
        Game.isTest = true;
        Do("call MainUIMenu.StartAction");
    }
}
