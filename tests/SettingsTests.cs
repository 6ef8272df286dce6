/*
 * Checks that prefs saved before "Map" loads are applied, that taps in the settings menu toggle
 * values and save them on close, and how the sun's light intensity changes for each MOD value.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
    [Fact]
    public void LoadRestoresTheSavedProgressAndEachChangeIsSaved()
    {
        foreach (var (key, value) in new[] { ("SKIN", 3), ("MANE", 5), ("EXTRA", 2), ("SHOWNAME", 1), ("SHADOWS", 1), ("INVERTX", 1), ("INVERTY", 1), ("MOD", 4) })
            PlayerPrefs.SetInt(key, value);
        PlayerPrefs.SetString("NAME", "star");
        Map();
        // The rendered picture must reflect every saved pref, such as SHADOWS 1 showing as Hard
        // and SKIN 3 as skin3.
        Assert.Contains("shadows Hard | skin skin3 | mane mane5 | extras extra2 | name \"star\" | gravity -4.5", Host.Picture());
        Tap("settingsO0");
        Assert.True(Shows("Shadows:\nOn") && Shows("X: On") && Shows("Y: On"));
        // Tapping "Y: On" turns inverted Y off and closing saves it, so after the reset INVERTY
        // reads 0 while untouched keys keep their values.
        Tap("Y: On");
        Tap("settingsX1");
        Engine.Reset(prefs);
        Assert.Equal(0, PlayerPrefs.GetInt("INVERTY"));
        Assert.Equal(3, PlayerPrefs.GetInt("SKIN"));
        Assert.Equal("star", PlayerPrefs.GetString("NAME"));
    }

    // The sun's intensity, once a frame for that long, in a new "Map" with that mod saved.
    static List<float> Sun(int mod, double seconds)
    {
        PlayerPrefs.SetInt("MOD", mod);
        Map();
        var seen = new List<float>();
        // One sample per frame at 60 frames a second, so 10 seconds gives 600 readings.
        for (var frames = 0; frames < seconds * 60; frames++)
        {
            Engine.Frame();
            seen.Add(Brain.gameObjects[0].light.intensity);
        }
        return seen;
    }

    [Fact]
    public void TheDayClimbsFrom03To07AndBackTo0TenTimesFasterWithShortDays()
    {
        var day = Sun(0, 10);
        // On normal days the light starts above 0.3, stays under 0.4 and never drops during the
        // first 10 seconds.
        Assert.True(day[0] > 0.3f && day[^1] < 0.4f);
        Assert.Equal(day.OrderBy(i => i), day);
        var shortDays = Sun(3, 10);
        // With MOD 3, the first frame at exactly 0.7 must come between frame 270 and 300, and the
        // light must later fall to 0.
        var noon = shortDays.IndexOf(0.7f);
        Assert.InRange(noon / 60.0, 4.5, 5.0);
        Assert.Equal(0, shortDays.Skip(noon).Min());
    }

    [Theory]
    [InlineData(1, 0f)]
    [InlineData(2, 0.7f)]
    public void AlwaysNightAndMegaSunnyHoldTheLight(int mod, float intensity)
    {
        Assert.All(Sun(mod, 2), i => Assert.Equal(intensity, i));
    }

    [Fact]
    public void TheSunTurnsOnlyWithShadowsAndTheFloatingNameFacesTheCamera()
    {
        Map();
        var sun = Brain.gameObjects[0].transform;
        var up = sun.up;
        Host.Run("wait 1");
        // With shadows off, the sun's direction stays fixed.
        Assert.Equal(up, sun.up);
        Tap("settingsO0");
        Tap("Shadows:\nOff");
        Tap("settingsX1");
        Host.Run("wait 1");
        Assert.NotEqual(up, sun.up);
        var name = Brain.lookArray[5].transform;
        // The label's up axis must stay perpendicular to the direction toward
        // Brain.gameObjects[3], to within three decimal places.
        Assert.Equal(0, Vector3.Dot(name.up, Brain.gameObjects[3].transform.position - name.position), 3);
    }

    [Fact]
    public void TheSettingsMenuStopsControlAndTogglesAndSavesTheSettings()
    {
        Map();
        Tap("settingsO0");
        Assert.False(Player.canControl);
        // Opening the menu mutes both audio sources.
        Assert.Equal(0, Player.gameObjects[6].audio.volume + Player.gameObjects[7].audio.volume);
        // Each label shows the current state, and a tap flips it: Off becomes Hard and On becomes
        // None.
        Tap("Shadows:\nOff");
        Assert.Contains("shadows Hard", Host.Picture());
        Tap("Shadows:\nOn");
        Assert.Contains("shadows None", Host.Picture());
        Tap("Shadows:\nOff");
        Tap("X: Off");
        Tap("Y: Off");
        Assert.True(Shows("X: On") && Shows("Y: On"));
        Host.Run("key JoystickButton7");
        Assert.True(Player.canControl);
        Assert.False(Shows("Quit"));
        Engine.Reset(prefs);
        // A total of 3 means all three toggles were saved as 1.
        Assert.Equal(3, PlayerPrefs.GetInt("SHADOWS") + PlayerPrefs.GetInt("INVERTX") + PlayerPrefs.GetInt("INVERTY"));
    }
}
