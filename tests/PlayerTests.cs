/*
 * Checks that a ragdolling player counts hits from outside objects but not from its own named body
 * parts, and that the floating name label finds the tagged player and follows its position.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void ARagdollReportsOneHitAndNotThePlayersOwnParts()
    {
        Map();
        // Each call delivers OnCollisionEnter with a fresh GameObject of the given name, the way a
        // real collision would arrive.
        void Hit(string name) => Player.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject(name) });
        Hit("tree");
        // While ragdolling is 0, a hit leaves the counter untouched.
        Assert.Equal(0, Player.ragdolling);
        Player.ragdolling = 1;
        // Once counting starts at 1, none of these twelve names adds to it, while a later "tree"
        // hit raises it to 2.
        foreach (var part in new[] { "leghindlower_R", "leghindlower_L", "leghindupper_R", "leghindupper_L", "spinemid", "head",
            "legforelower_R", "legforelower_L", "legforeupper_R", "legforeupper_L", "PlayerHolder", "neckbase" })
            Hit(part);
        Assert.Equal(1, Player.ragdolling);
        Hit("tree");
        Assert.Equal(2, Player.ragdolling);
    }

    [Fact]
    public void TheFloatingNameFindsThePlayerAndKeepsToIt()
    {
        PlayerPrefs.SetInt("SHOWNAME", 1);
        Application.LoadLevel("Map");
        Engine.Frame();
        new GameObject("Player(Clone)") { tag = "Player" };
        // The label is only expected to have found the tagged player after this wait.
        Host.Run("wait 0.1");
        var name = Host.Find("FloatingName").transform;
        Assert.Equal(Player.transform.position, name.position);
        Player.transform.position = new Vector3(1, 2, 3);
        Host.Run("wait 0.1");
        Assert.Equal(new Vector3(1, 2, 3), name.position);
    }
}
