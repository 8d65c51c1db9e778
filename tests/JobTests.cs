/*
 * Plays the example scene through Program.Run and checks movement, the health display, item
 * discovery, both endings, the HUD texts, saved progress, the bird, the keys, the reload button
 * and the camera. Each test begins with Fresh. Walk and PlayRound then steer the raven with stick
 * commands. Scene, Time, Input and PlayerPrefs are static and shared across tests, so the assembly
 * attribute turns off parallel runs. A load does not reset Time.time, so game time keeps counting
 * from one test to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the example's scene afresh, with saved progress cleared through clearprocess,
// and plays it through the example's commands.
public class JobTests
{
    /// <summary>
    /// These are looked up on each use, because a reload replaces Scene.raven and the other scene
    /// objects.
    /// </summary>
    static playercontrol player => Scene.raven.GetComponent<playercontrol>();
    static float light => player.light.GetComponent<Light>().range;
    static GameObject[] revealed => Scene.items.Where(g => g.activeSelf).ToArray();

    // found: items saved by earlier runs.
    static void Fresh(int found = 0, int perfect = 0)
    {
        // Application.Load leaves timeScale alone, so a pause left by an earlier test would
        // otherwise freeze this one.
        Time.timeScale = 1;
        Scene.Load();
        // New clears saved progress within its own frame, so the values written after it survive.
        // The R press then reloads the scene, which drops the menu object and starts the rebuilt
        // scene with the seeded progress.
        Program.Run("new");
        for (int i = 0; i < found; i++)
        {
            PlayerPrefs.SetInt("item" + i, 1);
        }
        PlayerPrefs.SetInt("perfect", perfect);
        Program.Run("key R");
    }

    /// <summary>
    /// The stick is the unit direction halved, which walks at 3 units/s, held for length / 3
    /// seconds. For example, from (0, 0) to (4, 0) this gives move 0.5 0 1.333, which is 67 frames
    /// of 0.06 units and ends at 4.02.
    /// </summary>
    static void Walk(Vector3 to)
    {
        Vector3 d = to - Scene.raven.transform.position;
        float length = ((Vector2)d).magnitude;
        // Invariant formatting writes dots as decimal separators, which is what Number parses.
        Program.Run(FormattableString.Invariant($"move {d.x / length / 2} {d.y / length / 2} {length / 3}"));
    }

    // Enters each newly revealed item in turn until an ending shows; returns the order.
    static List<int> PlayRound()
    {
        // Each entered item must reveal exactly one more, checked against the count on every pass.
        // The loop ends once either ending shows.
        List<int> order = new List<int>();
        while (!Scene.ending.activeSelf && !Scene.ending2.activeSelf)
        {
            Assert.Equal(order.Count + 1, revealed.Length);
            // Picks the first revealed item not yet entered, identified by its index in
            // Scene.items.
            GameObject next = revealed.First(g => !order.Contains(Array.IndexOf(Scene.items, g)));
            order.Add(Array.IndexOf(Scene.items, next));
            Walk(next.transform.position);
        }
        return order;
    }

    static void AssertEndingHidesTheGame()
    {
        Assert.False(player.bloodhud.activeSelf);
        Assert.False(Scene.joystick.activeSelf);
        Assert.False(Scene.enemy.activeSelf);
    }

    [Fact]
    public void JoystickWalksOrRunsAndHealthDrains()
    {
        Fresh();
        Animator anim = Scene.raven.GetComponent<Animator>();
        // A half stick for 1 s walks 3 units and costs 2 health. A full stick runs 6 units, from 3
        // to -3, for 3 health. Idling 1 s costs 1.
        Program.Run("move 0 0.5 1");
        Assert.Equal(3, Scene.raven.transform.position.y, 0.05);
        Assert.Equal(98, player.currenthealth, 0.05);
        Assert.Equal(false, anim.parameters["isrunning"]);
        Assert.True(player.footsteps.activeSelf);
        Program.Run("move 0 -1 1");
        Assert.Equal(-3, Scene.raven.transform.position.y, 0.05);
        Assert.Equal(95, player.currenthealth, 0.05);
        Assert.Equal(true, anim.parameters["isrunning"]);
        Program.Run("wait 1");
        Assert.Equal(94, player.currenthealth, 0.05);
        Assert.Equal(false, anim.parameters["iswalking"]);
        Assert.False(player.footsteps.activeSelf);

        player.currenthealth = 40; // too weak to run: a full stick walks
        Program.Run("move 0 1 1");
        Assert.Equal(0, Scene.raven.transform.position.y, 0.05);
        Assert.Equal(false, anim.parameters["isrunning"]);
    }

    [Fact]
    public void HealthShowsAsLightBloodAndHeartbeatUntilDeath()
    {
        Fresh();
        Program.Run("wait 1");
        // The expected values fit range = 50 + health / 10 and alpha = (100 − health) / 100. At 99
        // health these give 59.9 and 0.01; at 30, alpha is 0.7. 200 damage floors the range at 50,
        // and 300 healing caps it at 60.
        Assert.Equal(59.9, light, 0.005);
        Assert.Equal(0.01, player.bloodhud.GetComponent<UnityEngine.UI.Image>().color.a, 0.001);
        Assert.False(player.heart.isPlaying);
        player.currenthealth = 30.02f;
        Program.Run("wait 0.02");
        Assert.Equal(0.7, player.bloodhud.GetComponent<UnityEngine.UI.Image>().color.a, 0.001);
        Assert.True(player.heart.isPlaying);

        player.currenthealth = 0.5f;
        // At 0.5 health the raven dies within half a second of idling. The ending mask is expected
        // only after a further second, and a move in between leaves the raven where it is.
        Program.Run("wait 1");
        Assert.False(player.endingmask.activeSelf);
        Program.Run("move 0 0.5 1");
        Assert.Equal(0, Scene.raven.transform.position.y);
        Program.Run("wait 1");
        Assert.True(player.endingmask.activeSelf);

        player.decreaseHealth(200);
        Assert.Equal(50, light);
        player.increaseHealth(300);
        Assert.Equal(60, light);
        Assert.False(player.heart.isPlaying);
        player.lightsOff();
        Assert.False(player.light.activeSelf);
        player.lightsOn();
        Assert.True(player.light.activeSelf);
    }

    [Fact]
    public void EnteringARevealedItemFindsItOnce()
    {
        Fresh();
        // This is 355 frames. The manager shows between 5.9 and 6.1 s, and exactly one item is out
        // by 7.1 s.
        Program.Run("wait 7.1");
        GameObject item = Assert.Single(revealed);
        int index = Array.IndexOf(Scene.items, item);
        ItemTrigger trigger = item.GetComponent<ItemTrigger>();
        Walk(item.transform.position);
        Assert.True(Scene.dialogs[index].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("item" + index));
        Assert.False(trigger.sounddetector.activeSelf);
        Assert.True(trigger.sound_find.activeSelf);
        Assert.Equal("新物品 1/9", Scene.sisterHud.text);
        Assert.Equal(2, revealed.Length);
        // The halfway point lies |position| / 2 from the item, which is at least 2 units for every
        // item and beyond the 1.5 contact distance, so the exit closes the dialog.
        Walk(item.transform.position * 0.5f);
        Assert.False(Scene.dialogs[index].activeSelf);

        Walk(item.transform.position); // found already: the dialog opens, nothing more is revealed
        Assert.True(Scene.dialogs[index].activeSelf);
        Assert.Equal(2, revealed.Length);
    }

    [Fact]
    public void ManagerRevealsFourDistinctItemsThenTheFinalZone()
    {
        Fresh();
        Program.Run("wait 5.9");
        Assert.False(player.manager.activeSelf);
        Program.Run("wait 0.2");
        Assert.True(player.manager.activeSelf);
        Assert.Empty(revealed);
        Program.Run("wait 1");
        List<int> order = PlayRound();
        Assert.Equal(5, order.Count);
        // The round gives four distinct items, then the final zone at index 9, whatever order the
        // reveals take.
        Assert.Equal(4, order.Take(4).Distinct().Count());
        Assert.Equal(9, order[4]);
    }

    [Fact]
    public void FinalZoneWithFewerThanNineFoundHealsAndEnds()
    {
        Fresh();
        Program.Run("wait 7.1");
        PlayRound();
        Assert.InRange(player.currenthealth, 99, 100);
        Assert.InRange(light, 59.9f, 60);
        Assert.True(Scene.ending.activeSelf);
        Assert.False(Scene.ending2.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("perfect"));
        AssertEndingHidesTheGame();
    }

    [Fact]
    public void NineFoundEndPerfectlyThenRevealInOrderAndEndTheSecondWay()
    {
        // With nine items saved, the first round takes the first ending and records perfect. R
        // keeps that in PlayerPrefs, so the next round reveals items in index order and ends with
        // ending2.
        Fresh(found: 9);
        Program.Run("wait 7.1");
        PlayRound();
        Assert.True(Scene.ending.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("perfect"));
        AssertEndingHidesTheGame();

        Program.Run("key R");
        Program.Run("wait 7.1");
        Assert.Equal(Enumerable.Range(0, 10), PlayRound());
        Assert.True(Scene.ending2.activeSelf);
        Assert.False(Scene.ending.activeSelf);
        AssertEndingHidesTheGame();
    }

    [Fact]
    public void ProgressHudShowsCountSearchOrFarewell()
    {
        Fresh(found: 3);
        Program.Run("wait 0.02");
        Assert.Equal("已发现物品 3/9", Scene.itemHud.text);
        Fresh(found: 9);
        Program.Run("wait 0.02");
        Assert.Equal("寻找", Scene.itemHud.text);
        Assert.True(Scene.enemymanager.activeSelf);

        Fresh(found: 9, perfect: 1);
        Program.Run("wait 0.02");
        Assert.Equal("道别", Scene.itemHud.text);
        Assert.False(Scene.enemymanager.activeSelf);
        Assert.Equal(true, Scene.itemHud.GetComponent<Animator>().parameters["trigger"]);
        Assert.Equal("theme", Scene.music.clip.name);
        // Once perfect is saved, the HUD switches the music to the farewell clip at volume 0.178
        // within 7 s.
        Program.Run("wait 7");
        Assert.Equal("farewell", Scene.music.clip.name);
        Assert.Equal(0.178f, Scene.music.volume);
        Assert.True(player.manager.GetComponent<objectmanager>().isfinal);
    }

    [Fact]
    public void NewGameClearsSavedProgress()
    {
        Fresh(found: 9, perfect: 1);
        Program.Run("new");
        Assert.All(Enumerable.Range(0, 9), i => Assert.Equal(0, PlayerPrefs.GetInt("item" + i)));
        Assert.Equal(0, PlayerPrefs.GetInt("perfect"));
    }

    [Fact]
    public void DepthFollowsHeight()
    {
        Fresh();
        Program.Run("move 0 0.5 1");
        // At y = 3, depth is expected at 0.03, a hundredth of the height.
        Assert.Equal(0.03, Scene.raven.transform.position.z, 0.0005);
    }

    [Fact]
    public void BirdFliesOnlyFromThePlayer()
    {
        Fresh();
        // A stone created after the load joins the scene list and overlaps the bird, yet sets no
        // Animator parameter; only walking the raven there sets Fly.
        GameObject stone = new GameObject("stone");
        stone.transform.position = Scene.bird.transform.position;
        stone.AddComponent<Collider2D>().radius = 1;
        Program.Run("wait 0.1");
        Assert.Empty(Scene.bird.GetComponent<Animator>().parameters);
        Walk(Scene.bird.transform.position);
        Assert.Equal(true, Scene.bird.GetComponent<Animator>().parameters["Fly"]);
        Assert.True(Scene.bird.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void KeysRestartPauseAndEnd()
    {
        Fresh(found: 2);
        // At timeScale 0 the stub skips FixedUpdate and trigger checks and freezes Time.time. The
        // raven is expected neither to move nor to lose health until a second Space.
        Program.Run("key Space");
        Assert.Equal(0, Time.timeScale);
        float health = player.currenthealth;
        Program.Run("move 0.5 0 1");
        Assert.Equal(0, Scene.raven.transform.position.x);
        Assert.Equal(health, player.currenthealth);
        Program.Run("key Space");
        Program.Run("move 0.5 0 1");
        Assert.Equal(3, Scene.raven.transform.position.x, 0.05);

        // R restarts the raven at the origin but keeps saved item1. T shows the ending and hides
        // the joystick at once.
        Program.Run("key R");
        Assert.Equal(0, Scene.raven.transform.position.x);
        Assert.Equal(1, PlayerPrefs.GetInt("item1"));
        Program.Run("key T");
        Assert.True(Scene.ending.activeSelf);
        Assert.False(Scene.joystick.activeSelf);
    }

    [Fact]
    public void ReloadButtonShowsAndReloads()
    {
        Fresh();
        Program.Run("wait 0.02");
        Assert.True(Scene.reloadUI.activeSelf);
        GameObject raven = Scene.raven;
        // The click rebuilds the scene, so Scene.raven becomes a new object.
        Program.Run("click reload");
        Assert.NotSame(raven, Scene.raven);
    }

    [Fact]
    public void CameraEasesAfterTheRaven()
    {
        Fresh();
        // After 1 s at 3 units/s the camera trails the raven at x = 3. Two idle seconds let it
        // settle there within 0.01, with z left at -10.
        Program.Run("move 0.5 0 1");
        Assert.InRange(Scene.camera.transform.position.x, 1, 2.9f);
        Program.Run("wait 2");
        Assert.Equal(3, Scene.camera.transform.position.x, 0.01);
        Assert.Equal(0, Scene.camera.transform.position.y, 0.01);
        Assert.Equal(-10, Scene.camera.transform.position.z);
    }
}
