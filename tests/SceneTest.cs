/*
 * Builds a fresh GameScene for each test after resetting the static state it reads, and takes its
 * first two bots as ghost and knight. Tests drive the scene only through text commands passed to
 * Play. Parallel runs are disabled for the assembly because that static state is shared between
 * tests.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays a new scene of the example's, through its commands where the player has one.
/// </summary>
public abstract class SceneTest
{
    protected GameScene scene;
    protected botcontroller ghost;
    protected botcontroller knight;
    protected StringWriter sounds = new StringWriter();

    protected SceneTest()
    {
        Frames.Clear();
        Activebot.knight = Activebot.ghost = Activebot.bear = Activebot.corpse = false;
        bbool.knight = bbool.ghost = bbool.bear = bbool.corpse = false;
        // Fog distances start at zero so that FogTakesItsDistancesAtStart can see the scene set
        // them.
        RenderSettings.fogStartDistance = RenderSettings.fogEndDistance = 0;
        // A fixed seed makes UnityEngine.Random results repeat across runs.
        UnityEngine.Random.InitState(1);
        // Console output is captured in sounds instead of being printed.
        Console.SetOut(sounds);
        scene = new GameScene();
        ghost = scene.bots[0];
        knight = scene.bots[1];
        Frames.Step();
    }

    protected void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            // A command the scene rejects fails the test, with that line as the message.
            Assert.True(scene.Command(line), line);
        }
    }

    /// <summary>
    /// Switches between the cameras that hide and see the bots until one scares the player.
    /// </summary>
    protected void Scare()
    {
        // Each round is 0.2 seconds of waiting, so the loop gives up after 10 seconds.
        for (int i = 0; i < 50 && !scene.cc.MonsterLight.activeSelf; i++)
        {
            Play("cam 0", "wait 0.1", "cam 1", "wait 0.1");
        }
        Assert.True(scene.cc.MonsterLight.activeSelf);
    }
}

public class SceneTests : SceneTest
{
    [Fact]
    public void FogTakesItsDistancesAtStart()
    {
        Assert.Equal(5, RenderSettings.fogStartDistance);
        Assert.Equal(40, RenderSettings.fogEndDistance);
    }

    [Fact]
    public void EnergyPanelHidesTwoSecondsAfterEachShowing()
    {
        Play("energy", "wait 1.9");
        Assert.True(scene.energyPanel.activeSelf);
        Play("wait 0.2");
        Assert.False(scene.energyPanel.activeSelf);
        // Showing the panel again restarts the two seconds, so it is hidden 2.1 seconds after each
        // showing.
        Play("energy", "wait 1.5");
        Assert.True(scene.energyPanel.activeSelf);
        Play("wait 0.6");
        Assert.False(scene.energyPanel.activeSelf);
    }

    [Fact]
    public void TimerCountsFramesOfPlayOnly()
    {
        Play("wait 1");
        Assert.Equal(61, scene.cc.timer);
        // Pausing stops the timer, so another second leaves it at 61.
        Play("pause", "wait 1");
        Assert.Equal(61, scene.cc.timer);
    }
}
