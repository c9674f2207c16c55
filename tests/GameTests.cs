using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One short test a job, played through example's scenes and the stand-in's frames.</summary>
public class GameTests
{
    static GameObject Boat => GameObject.FindGameObjectWithTag("Player");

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
}
