/*
 * Checks the two levels and the moves between them: the Menu's flashing title, music and loading;
 * the Map's spawn point and sleeping rigidbodies; and the settings buttons Restart, Website and
 * Quit. The last test checks that an enabled parental lock stops the level from drawing.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void TheTitleFlashesStartAndAClickLoadsTheMap()
    {
        // Start is not drawn by 0.9 s but is by 1.1 s; music read at 1.1 s must be above 0 and
        // rise by 1.6 s.
        Host.Run("wait 0.9");
        Assert.False(Shows("Start !"));
        var music = Host.Find("Music").audio;
        Host.Run("wait 0.2");
        Assert.True(Shows("Start !"));
        var volume = music.volume;
        Host.Run("wait 0.5");
        Assert.True(music.volume > volume && volume > 0);
        Tap("blank6");
        Assert.True(Shows("Loading..."));
        // The Map must be loaded 2.5 s after the tap that shows Loading.
        Host.Run("wait 2.5");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void ThePlayerAndCameraRigSpawnTogetherAndEveryRigidbodySleeps()
    {
        Map();
        // The player must be at one of these four spawn points, with the camera rig on the same
        // spot.
        var points = new[] { new Vector3(132, -0.4f, 132), new Vector3(-92, 9.5f, 40), new Vector3(-92, -0.5f, -191), new Vector3(146, -0.4f, -141) };
        Assert.Contains(Player.transform.position, points);
        Assert.Equal(Player.transform.position, Host.Find("CameraRig").transform.position);
        var rigidbodies = (Rigidbody[])UnityEngine.Object.FindObjectsOfType(typeof(Rigidbody));
        Assert.Equal(6, rigidbodies.Length);
        Assert.All(rigidbodies, r => Assert.True(r.IsSleeping()));
    }

    [Fact]
    public void RestartReloadsTheMapWebsiteOpensTheAddressAndQuitGoesToTheMenuKeepingTheAdverts()
    {
        Map();
        var brain = Brain;
        var adverts = Host.Find("AdvertManager");
        Tap("settingsO0");
        Tap("Restart");
        Assert.Equal(1, Application.loadedLevel);
        // The Restart reload destroyed the old Brain, so it tests false.
        Assert.False(brain);
        Tap("settingsO0");
        // Website prints the address instead of opening it, so the console output is captured to
        // check it.
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { Tap("Website"); }
        finally { Console.SetOut(console); }
        Assert.Contains("http://studio.example/portfolio.php", output.ToString());
        Tap("Quit");
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(adverts);
        // DontDestroyOnLoad kept the same AdvertManager object through the load of the Menu.
        Assert.Same(adverts, Host.Find("AdvertManager"));
    }

    [Fact]
    public void WhileTheParentalLockIsOnTheLevelDrawsNothing()
    {
        Map();
        Brain.parentalLockSte.enabled = true;
        Host.Run("key JoystickButton7");
        // The key press must draw nothing and must not take control from the player.
        Assert.Empty(Engine.drawn);
        Assert.True(Player.canControl);
    }
}
