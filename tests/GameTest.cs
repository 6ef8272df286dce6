using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example on a fresh engine and a fresh PlayerPrefs file, with the video
// service's answer back at 1 (watched), and plays as a player would.
public abstract class GameTest : IDisposable
{
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

    protected GameTest()
    {
        AdvertManager.rewardStatus = 1;
        Host.Start(prefs);
    }

    public void Dispose()
    {
        AdvertManager.rewardStatus = 1;
        File.Delete(prefs);
    }

    protected static void Map()
    {
        Application.LoadLevel("Map");
        Host.Run("wait 0.1");
    }

    protected static Brain Brain => Host.Find("Brain").GetComponent<Brain>();
    protected static PlayerScript Player => Brain.playerScript;

    protected static bool Shows(string text) => Engine.drawn.Any(d => d.text == text);
    protected static string Said => Engine.drawn.First(d => d.control == "label").text;

    // Clicks the middle of the label or button drawn with that text or style.
    protected static void Tap(string textOrStyle)
    {
        var rect = Engine.drawn.First(d => d.text == textOrStyle || d.style == textOrStyle).rect;
        Host.Run(string.Create(CultureInfo.InvariantCulture, $"click {rect.x + rect.width / 2} {rect.y + rect.height / 2}"));
    }
}
