/*
 * Checks the five characters' dialogs on the Map by touching them and tapping their buttons.
 * Chestnut, Charlie and Mac give a skin, a mane or an extra; Bonnie gives mods that change the
 * light, gravity and pushing; Daisy lets the player edit the horse's name. The video service's
 * answer decides whether a reward is given at all. Each test reads the result from the drawn
 * controls, the world line of Host.Picture or the game's objects.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CharacterTests : GameTest
{
    /// <summary>
    /// The bool test skips the null slot 0 and any destroyed extra.
    /// </summary>
    static string[] ActiveExtras => Brain.extras.Where(e => e && e.activeSelf).Select(e => e.name).ToArray();

    [Fact]
    public void ACharacterGreetsOnlyWhenNoOtherTalksAndMaybeLaterClosesIt()
    {
        Map();
        // The Pushable object is untagged, so touching it opens nothing.
        Host.Run("touch chestnutPushable");
        Assert.Equal("", Player.npc);
        Host.Run("touch chestnut");
        // Chestnut is already talking, so this touch is ignored and Chestnut's text stays.
        Host.Run("touch mac");
        Assert.StartsWith("Hi there, my name is Chestnut.", Said);
        Tap("Maybe later..");
        Assert.Equal("", Player.npc);
        Assert.Null(Player.tempObject);
        Assert.True(Shows("") && !Shows("Win !"));
    }

    [Fact]
    public void AWatchedVideoGivesANewSkinManeOrExtraEachTime()
    {
        Map();
        // For each of the three characters, twelve wins in a row must each change what the horse
        // wears.
        foreach (var (npc, worn) in new (string, Func<string>)[] {
            ("chestnut", () => Brain.playerMesh.renderer.material.name),
            ("charlie", () => Brain.maneMesh.renderer.material.name),
            ("mac", () => string.Join(",", ActiveExtras)) })
            for (var win = 0; win < 12; win++)
            {
                var before = worn();
                Host.Run("touch " + npc);
                Tap("Win !");
                Assert.NotEqual(before, worn());
                Assert.Equal("", Player.npc);
                // Slot 19 holds RewardEffect: it shows after a win and is hidden again within 3 s.
                Assert.True(Player.gameObjects[19].activeSelf);
                Host.Run("wait 3");
                Assert.False(Player.gameObjects[19].activeSelf);
            }
        // Each extra replaces the last, so exactly one is active after all the wins.
        Assert.Single(ActiveExtras);
    }

    [Theory]
    [InlineData(2, "Neighh You seemed to have skipped the video before it reached the end.")]
    [InlineData(3, "Neigghh something went wrong.")]
    public void ASkippedOrFailedVideoGivesNothingAndSaysWhy(int status, string message)
    {
        Map();
        AdvertManager.rewardStatus = status;
        Host.Run("touch chestnut");
        Tap("Win !");
        Assert.StartsWith(message, Said);
        // skin1 is the skin that Map starts with from a fresh prefs file; a skipped or failed
        // video leaves it unchanged.
        Assert.Equal("skin1", Brain.playerMesh.renderer.material.name);
        Assert.False(Player.gameObjects[19].activeSelf);
    }

    [Fact]
    public void BonnieGivesADifferentModWithItsEffectAndRemoveUndoesThemAll()
    {
        Map();
        var sun = Brain.gameObjects[0].light;
        Host.Run("touch bonnie");
        var previous = 0;
        for (var win = 0; win < 20; win++)
        {
            Tap("Win !");
            // The arguments are read left to right, so the old value is taken before the
            // assignment; starting at 0, every win must give a different mod from the previous
            // one.
            Assert.NotEqual(previous, previous = staticV.mod);
            Assert.StartsWith("Congratulations, you have won the mod", Said);
            if (staticV.mod == 1) Assert.Equal(0, sun.intensity);
            if (staticV.mod == 2) Assert.Equal(0.7f, sun.intensity);
            // Mod 4 sets gravity to -4.5; every other mod leaves it at -9.81.
            Assert.Equal(staticV.mod == 4 ? -4.5f : -9.81f, Physics.gravity.y);
            Assert.Equal(staticV.mod == 5 ? 3 : 1, Player.multiplyerPush);
            // Mod 6 makes the characters movable and shows their Pushable colliders.
            Assert.All(Brain.npcs, n => Assert.Equal(staticV.mod != 6, n.rigidbody.isKinematic));
            Assert.All(Brain.npcColliders, c => Assert.Equal(staticV.mod == 6, c.activeSelf));
        }
        Tap("Remove");
        Assert.Equal("Removed all the mods. Neighhh!", Said);
        Assert.False(Shows("Remove"));
        Assert.Equal(-9.81f, Physics.gravity.y);
        Assert.Equal(1, Player.multiplyerPush);
        Assert.All(Brain.npcs, n => Assert.True(n.rigidbody.isKinematic));
        Assert.All(Brain.npcColliders, c => Assert.False(c.activeSelf));
    }

    [Fact]
    public void MacsRemoveHidesEveryExtra()
    {
        // Set before the Map loads, so the Brain reads EXTRA 3 when it starts and shows extra3.
        PlayerPrefs.SetInt("EXTRA", 3);
        Map();
        Assert.Equal(new[] { "extra3" }, ActiveExtras);
        Host.Run("touch mac");
        Tap("Remove");
        Assert.Equal("Removed all your horses extras, Eeyup.", Said);
        Assert.Empty(ActiveExtras);
        Assert.False(Shows("Remove"));
    }

    /// <summary>
    /// Single fails unless exactly one text field was drawn.
    /// </summary>
    static string Field => Engine.drawn.Single(d => d.control == "field").text;

    [Fact]
    public void DaisysNameIsLowercasedAndFilteredCloseKeepsItAndRemoveRestoresMyHorse()
    {
        Map();
        Host.Run("touch daisy");
        Tap("Win !");
        Assert.Equal("my horse", Field);
        // Eight backspaces empty "my horse", which is eight characters long.
        for (var i = 0; i < 8; i++) Host.Run("key Backspace");
        Host.Run("type BadSEX Pony");
        // The typed text is lowercased and the filtered word replaced.
        Assert.Equal("badneighh pony", Field);
        Tap("Close");
        Assert.Contains("name \"badneighh pony\"", Host.Picture());
        Host.Run("touch daisy");
        Tap("Win !");
        Tap("Remove");
        Assert.DoesNotContain("name \"", Host.Picture());
        Assert.Equal("My Horse", Brain.textMesh.text);
        Assert.Equal("", Player.npc);
        Host.Run("touch daisy");
        Tap("Win !");
        Assert.Equal("my horse", Field);
        // The joystick button closes the dialog the way Close does, keeping the name.
        Host.Run("key JoystickButton1");
        Assert.Equal("", Player.npc);
        Assert.Contains("name \"my horse\"", Host.Picture());
    }

    [Fact]
    public void AnEmptiedNameIsMyHorseAgainInTheNextRun()
    {
        Map();
        Host.Run("touch daisy");
        Tap("Win !");
        for (var i = 0; i < 8; i++) Host.Run("key Backspace");
        Tap("Close");
        Assert.Contains("name \"\"", Host.Picture());
        // Host.Start reads the same prefs file back, so this is the next run.
        Host.Start(prefs);
        Map();
        Assert.Contains("name \"My Horse\"", Host.Picture());
    }
}
