using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One short test a job, played through example's scenes and the stand-in's frames.</summary>
public class GameTests
{
    static GameObject Boat => GameObject.FindGameObjectWithTag("Player");
    static StatManager Stats => GameObject.FindGameObjectWithTag("SCRIPTS").GetComponent<StatManager>();

    /// <summary>Plays frames as a player who holds the keys of each prompt on screen.</summary>
    static void Clear(int frames)
    {
        for (int i = 0; i < frames && Engine.stop == null; i++) { Game.Play("1 " + string.Join(" ", Game.Keys())); }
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
        Game.Begin("main");
        Game.Play("60");
        float x = Boat.transform.position.x;
        Game.Play("60");
        Assert.Equal(x + 2.5f, Boat.transform.position.x, 3);
        Game.Play("1 escape");
        Assert.Equal("quit", Engine.stop);
    }

    [Fact]
    public void PromptIsClearedOnceWhenAllItsKeysAreHeldAndEveryThirdRaisesTheSpeed()
    {
        Game.Begin("main");
        bool twoKeys = false;
        while (Stats.GetWavesJumped() < 3 || !twoKeys)
        {
            Game.Play("1");
            string[] keys = Game.Keys();
            int jumped = Stats.GetWavesJumped();
            if (keys.Length == 2 && !twoKeys)
            {
                Game.Play("10 " + keys[0]);
                Assert.Equal(keys, Game.Keys());
                twoKeys = true;
            }
            if (keys.Length == 0) { continue; }
            Game.Play("10 " + string.Join(" ", keys));
            Assert.Empty(Game.Keys());
            Assert.Equal(jumped + 1, Stats.GetWavesJumped());
            Assert.Equal(2.5f + 0.5f * (Stats.GetWavesJumped() / 3), Boat.GetComponent<PlayerControl>().PlayerSpeed);
        }
    }

    [Fact]
    public void FinishLogsTheTotalsWithTheWavesJumpedAndPauses()
    {
        var log = new StringWriter();
        Console.SetOut(log);
        Game.Begin("main");
        Clear(3000);
        Assert.Equal("pause", Engine.stop);
        Assert.True(Stats.GetWavesJumped() > 0);
        Assert.Contains("Waves jumper :" + Stats.GetWavesJumped(), log.ToString());
    }
}
