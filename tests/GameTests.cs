/*
 * Plays the menu and main scenes through Game and checks the rules of play by what the scripts
 * leave behind: boat speed, the net, spawn spacing, camera follow, removal behind the screen,
 * prompts, crashes, fish catches, the end menu and the finish. Each test restarts through
 * Game.Begin, which reloads the engine's shared static state, so parallel runs are turned off. The
 * Play helper drives frames one at a time, by default holding whatever keys the prompt shows, and
 * Log captures console output to check sounds and logged totals.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game played through example's scenes and the stand-in's frames.</summary>
public class GameTests
{
    static GameObject Boat => GameObject.FindGameObjectWithTag("Player");
    static Transform Scripts => GameObject.FindGameObjectWithTag("SCRIPTS").transform;
    static StatManager Stats => Scripts.GetComponent<StatManager>();

    /// <summary>Plays up to that many frames, or until done, holding the keys of each prompt on screen, or these keys.</summary>
    static void Play(int frames, Func<bool> done = null, string keys = null)
    {
        // done is checked before each frame, so a condition already true plays nothing; keys ""
        // holds no key, while null holds the keys Game.Keys shows before that frame.
        for (int i = 0; i < frames && done?.Invoke() != true && Engine.stop == null; i++) { Game.Play("1 " + (keys ?? string.Join(" ", Game.Keys()))); }
    }

    /// <summary>What the folder got while playing, with where the spawner stood in the frame it came.</summary>
    static List<(Transform spawned, Vector2 spawner)> Spawned(string folder, int frames)
    {
        var spawned = new List<(Transform spawned, Vector2 spawner)>();
        for (int i = 0; i < frames; i++)
        {
            // Taken before the frame, so it is where the spawner stood when the frame spawned; the
            // folder must exist after the first frame.
            Vector2 spawner = Scripts.position;
            Play(1);
            foreach (Transform t in GameObject.Find(folder).transform)
            {
                // Children are matched by reference, so each is recorded once, in the frame it
                // first appears.
                if (!spawned.Any(s => s.spawned == t)) { spawned.Add((t, spawner)); }
            }
        }
        return spawned;
    }

    /// <summary>A new game in the main scene, with the same random draws each time.</summary>
    static void Begin()
    {
        // Seeding before the load makes the scripts' draws repeat from run to run.
        UnityEngine.Random.InitState(3);
        Game.Begin("main");
    }

    static StringWriter Log()
    {
        var log = new StringWriter();
        // Console stays redirected afterwards; AudioSource.Play writes "sound: " plus the clip
        // name, and Debug.Log writes here too.
        Console.SetOut(log);
        return log;
    }

    [Fact]
    public void MenuStartLoadsTheMainSceneAndQuitEndsTheRun()
    {
        Game.Begin("menu");
        Game.Play("start");
        Assert.Equal("main", Engine.scene);
        Game.Begin("menu");
        Game.Play("quit");
        Assert.Equal("quit", Engine.stop);
    }

    [Fact]
    public void BoatSailsRightAtItsSpeedAndEscapeQuits()
    {
        Begin();
        // 60 frames of 1/60 s are one second of game time, so the next 60 frames must move the
        // boat 2.5 units.
        Game.Play("60");
        float x = Boat.transform.position.x;
        Game.Play("60");
        Assert.Equal(x + 2.5f, Boat.transform.position.x, 3);
        Game.Play("1 escape");
        Assert.Equal("quit", Engine.stop);
    }

    [Fact]
    public void SpaceShowsTheNetAndLettingGoOrAPromptKeyTakesItIn()
    {
        Begin();
        Game.Play("1 space");
        Assert.NotNull(GameObject.Find("Net"));
        Assert.Equal("BoatNET", Boat.GetComponent<SpriteRenderer>().sprite.name);
        // Letting go of Space for one frame hides the net and restores the Boat sprite.
        Game.Play("1");
        Assert.Null(GameObject.Find("Net"));
        Assert.Equal("Boat", Boat.GetComponent<SpriteRenderer>().sprite.name);
        Game.Play("1 space");
        // Pressing A while Space is still held also takes the net in.
        Game.Play("1 space a");
        Assert.Null(GameObject.Find("Net"));
    }

    [Fact]
    public void WavesAndFishComeAheadOfTheSpawnerOnceTheLastIsFarEnough()
    {
        Begin();
        Vector2 wave = default, fish = default;
        // 900 frames are 15 seconds.
        var spawned = Spawned("Folder", 900);
        foreach (var (t, spawner) in spawned)
        {
            bool isFish = t.gameObject.name == "Fish";
            Assert.Contains(t.gameObject.name, isFish ? new[] { "Fish" } : new[] { "WaveSmall", "WaveNorm", "WaveBig" });
            // Copies appear ahead of the spawner, by at most 3 units for waves and 5 for fish, and
            // at least 8 or 12 from the last of their kind; fish starts at (0, 0), so even the
            // first fish needs the spawner 12 from the origin.
            Assert.Equal(isFish ? -3.5f : -2f, t.position.y);
            Assert.InRange(t.position.x - spawner.x, -0.01f, isFish ? 5.01f : 3.01f);
            if (isFish || wave.x != 0) { Assert.InRange(Vector2.Distance(spawner, isFish ? fish : wave), isFish ? 12 : 8, isFish ? 12.1f : 8.1f); }
            if (isFish) { fish = t.position; } else { wave = t.position; }
        }
        Assert.InRange(spawned.Count(s => s.spawned.gameObject.name == "Fish"), 2, 4);
    }

    [Fact]
    public void CloudsEvery22FromZeroAndSmallWavesEvery192From984()
    {
        Begin();
        var spawned = Spawned("Clouds Folder", 600).Select(s => s.spawned).ToList();
        // Clone names come from Instantiate's "(Clone)" suffix.
        Assert.Equal(new[] { 0f, 22f }, spawned.Where(t => t.gameObject.name == "Clouds(Clone)").Select(t => t.position.x));
        var waves = spawned.Where(t => t.gameObject.name == "littleWave(Clone)").ToList();
        Assert.Equal(13, waves.Count);
        // Small waves step 1.92 from 9.84, so the thirteenth sits at 9.84 + 1.92 × 12 = 32.88.
        for (int i = 0; i < waves.Count; i++) { Assert.Equal(9.84f + 1.92f * i, waves[i].position.x, 3); }
    }

    [Fact]
    public void CameraWaitsUntilTheBoatPassesMinusFiveThenKeepsFiveAheadAndTheSpawnerItsOffset()
    {
        Begin();
        // Stops at the first frame the boat is past -5 or the camera has moved; the next assert
        // shows the camera had stayed at 0 until then.
        Play(3000, () => Boat.transform.position.x > -5 || Camera.main.transform.position.x != 0);
        Assert.InRange(Boat.transform.position.x, -5, -4.9f);
        Play(60);
        Assert.Equal(Boat.transform.position.x + 5, Camera.main.transform.position.x, 3);
        Assert.Equal(Boat.transform.position.x + 16, Scripts.position.x, 3);
    }

    [Fact]
    public void WhatFallsBehindTheScreenIsRemovedAndAFishSoRemovedIsMissed()
    {
        Begin();
        Transform fish = null;
        Play(3000, () => (fish = GameObject.Find("Folder")?.transform.Find("Fish")) != null);
        float behind = 0;
        // The left edge of view is the camera x minus orthographicSize 5 times aspect 16/9, about
        // 8.89, then a further 5.5; e.g. camera at 20 gives 20 - 8.89 - 5.5 = 5.61.
        Play(3000, () => (behind = Camera.main.transform.position.x - 5 * 16f / 9 - 5.5f - fish.position.x) > 0 || !fish);
        Assert.False(fish);
        Assert.InRange(behind, 0, 0.1f);
        // A fish removed this way counts as one missed.
        Assert.Equal(1, Stats.GetFishMissed());
    }

    [Fact]
    public void PromptIsClearedOnceWhenAllItsKeysAreHeldAndEveryThirdRaisesTheSpeed()
    {
        Begin();
        bool twoKeys = false;
        // Runs until three waves are jumped and a two-key prompt has been tested.
        for (int i = 0; i < 3000 && (Stats.GetWavesJumped() < 3 || !twoKeys); i++)
        {
            Game.Play("1");
            string[] keys = Game.Keys();
            int jumped = Stats.GetWavesJumped();
            if (keys.Length == 2 && !twoKeys)
            {
                // Holding only the first of two keys for ten frames must leave the prompt as it
                // was.
                Game.Play("10 " + keys[0]);
                Assert.Equal(keys, Game.Keys());
                twoKeys = true;
            }
            if (keys.Length == 0) { continue; }
            Game.Play("10 " + string.Join(" ", keys));
            Assert.Empty(Game.Keys());
            Assert.Equal(jumped + 1, Stats.GetWavesJumped());
            // Speed rises 0.5 for each third jump by integer division; e.g. 4 jumps give 2.5 + 0.5
            // × 1 = 3.
            Assert.Equal(2.5f + 0.5f * (Stats.GetWavesJumped() / 3), Boat.GetComponent<PlayerControl>().PlayerSpeed);
        }
        Assert.True(twoKeys);
    }

    [Fact]
    public void ThreeKeyPromptNeedsAllThreeAndAWrongKeyClearsNothing()
    {
        Begin();
        Play(3000, () => Game.Keys().Length == 3);
        string[] keys = Game.Keys();
        int jumped = Stats.GetWavesJumped();
        Assert.Equal(3, keys.Distinct().Count());
        // The wrong key is the first letter of A S D J K L not in the prompt.
        string wrong = "ASDJKL".Select(c => c.ToString()).First(k => !keys.Contains(k));
        Game.Play($"1 {keys[0]} {keys[1]}");
        // Two right keys alone, or the other two with a wrong key, clear nothing.
        Game.Play($"1 {wrong} {keys[1]} {keys[2]}");
        Assert.Equal(keys, Game.Keys());
        Game.Play($"1 {keys[0]} {keys[1]} {keys[2]}");
        Assert.Empty(Game.Keys());
        Assert.Equal(jumped + 1, Stats.GetWavesJumped());
    }

    [Fact]
    public void ReachingAWaveWithThePromptOpenCostsOneHPCountsACrashAndHidesTheKeys()
    {
        StringWriter log = Log();
        Begin();
        // Holding nothing, first until a prompt shows, then until it closes on the crash.
        Play(3000, () => Game.Keys().Length > 0, "");
        Play(3000, () => Game.Keys().Length == 0, "");
        Assert.Equal(1, Stats.GetWavesCrashes());
        // HP starts at 3, so one crash leaves 2.
        Assert.Equal(2, Stats.GetPlayerHP());
        Assert.Contains("sound: crash", log.ToString());
    }

    [Fact]
    public void NetCatchesTheFishForTwentyFiveAndTheFishGoesAfterItsSound()
    {
        StringWriter log = Log();
        Begin();
        Play(3000, () => GameObject.Find("SpaceBar"));
        Transform fish = GameObject.Find("Folder").transform.Find("Fish");
        Play(3000, () => Stats.GetFishCount() > 0, "space");
        Assert.Equal(25, Stats.GetFishCount());
        Assert.Null(GameObject.Find("SpaceBar"));
        Assert.Contains("sound: fish", log.ToString());
        // The caught fish outlives 29 more frames and is gone two later, about the fish clip's 0.5
        // s.
        Game.Play("29");
        Assert.True(fish);
        Game.Play("2");
        Assert.False(fish);
    }

    [Fact]
    public void ThirdCrashStopsTheBoatAndShowsTheEndMenuWhoseStartBeginsANewGame()
    {
        Begin();
        // With no keys held, crashes go on until HP reaches 0.
        Play(3000, () => Stats.GetPlayerHP() == 0, "");
        Game.Play("1");
        float x = Boat.transform.position.x;
        Game.Play("60");
        // The boat stands still over a further second.
        Assert.Equal(x, Boat.transform.position.x);
        Assert.True(Boat.GetComponent<Animator>().enabled);
        Assert.Equal(Stats.GetFishCount().ToString(), GameObject.Find("Score").GetComponent<Text>().text);
        // start reaches EndMenu's Menu, which Play prefers; the new game has full HP and the end
        // menu hidden.
        Game.Play("start");
        Assert.Equal(3, Stats.GetPlayerHP());
        Assert.Null(GameObject.Find("EndMenu"));
    }

    [Fact]
    public void FinishLogsTheTotalsWithTheWavesJumpedAndPauses()
    {
        StringWriter log = Log();
        Begin();
        // Holding each prompt's keys, the boat reaches the finish within 3000 frames and the run
        // pauses.
        Play(3000);
        Assert.Equal("pause", Engine.stop);
        Assert.Equal(0, Stats.GetWavesCrashes());
        Assert.True(Stats.GetWavesJumped() > 0);
        Assert.Contains("Waves jumper :" + Stats.GetWavesJumped(), log.ToString());
    }
}
