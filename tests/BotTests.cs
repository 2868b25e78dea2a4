/*
 * Checks the monsters on the scene SceneTest builds. The tests cover walking between waypoints and
 * zones, holding still while paused, freezing under the active camera, and being driven back by
 * the flashlight. They also cover the shared Activebot and bbool flags, the timer, and replay.
 * Each step is a command line of the form Command takes, so "wait S" runs S times 60 frames.
 */
using UnityEngine;
using Xunit;

public class BotTests : SceneTest
{
    [Fact]
    public void MonstersWalkBetweenWaypointsAndChangeZones()
    {
        Vector3 ghostStart = ghost.transform.position;
        Vector3 knightStart = knight.transform.position;
        Assert.True(knight.anim.IsPlaying("Walking"));
        Play("wait 7");
        Assert.NotEqual(ghostStart, ghost.transform.position);
        Assert.NotEqual(knightStart, knight.transform.position);
        Assert.NotEqual(0, ghost.CurZone);
    }

    [Fact]
    public void PausedGameHoldsTheBots()
    {
        Play("wait 1", "pause");
        Vector3 held = ghost.transform.position;
        Transform ghostWP = ghost.CurrWP;
        Transform knightWP = knight.CurrWP;
        // 600 frames at timeScale 0: each has zero deltaTime, so nothing may move or change
        // waypoint.
        Play("wait 10");
        Assert.True(ghost.agent.isStopped);
        Assert.Equal(held, ghost.transform.position);
        Assert.Equal(ghostWP, ghost.CurrWP);
        Assert.Equal(knightWP, knight.CurrWP);
        Play("pause", "wait 1");
        Assert.NotEqual(held, ghost.transform.position);
    }

    [Fact]
    public void ActiveCameraFreezesTheBotsItSeesPastTheWall()
    {
        Assert.True(ghost.isActive);
        // Camera 1 sits at (48,18) above zone 0, which the wall hides from camera 0.
        Play("cam 1", "wait 0.1");
        Vector3 seen = ghost.transform.position;
        Play("wait 1");
        Assert.False(ghost.isActive);
        Assert.Equal(seen, ghost.transform.position);
        Assert.False(knight.anim.IsPlaying("Walking"));
        Play("cam 0", "wait 1");
        Assert.True(ghost.isActive);
        Assert.NotEqual(seen, ghost.transform.position);
    }

    [Fact]
    public void FlashlightPushesBotBackAZoneNeverBelowZero()
    {
        ghost.CurZone = 2;
        Activebot.ghost = true;
        Play("light 0");
        Assert.Equal(1, ghost.CurZone);
        Assert.False(Activebot.ghost);
        ghost.CurZone = 0;
        // The wait lets the next frame send OnTriggerExit for the first shine; without it, the
        // second shine would find the pair still touching and send no new enter.
        Play("wait 0.1", "light 0");
        Assert.Equal(0, ghost.CurZone);
    }

    /// <summary>
    /// Every bot's sight sets the knight's flag, so both are lit.
    /// </summary>
    [Fact]
    public void LightBlocksReactivationFor500Frames()
    {
        // Frames since the second light: about 300 at the first check, under 500, and about 300 +
        // 240 + 6 = 546 at the last, past it.
        Play("cam 1", "wait 0.1", "light 0", "light 1", "wait 5");
        Assert.True(bbool.knight);
        Assert.False(Activebot.knight);
        Play("cam 0", "wait 4", "cam 1", "wait 0.1");
        Assert.True(Activebot.knight);
    }

    [Fact]
    public void FlagsMirrorFrozenBotsAndAFrozenKnightActivates()
    {
        Assert.False(bbool.ghost || bbool.knight || Activebot.knight);
        Play("cam 1", "wait 0.1");
        Assert.True(bbool.ghost && bbool.knight && Activebot.knight);
        Assert.False(Activebot.ghost);
        Play("cam 0", "wait 0.1");
        Assert.False(bbool.ghost || bbool.knight);
    }

    [Fact]
    public void TimerAbove7000ActivatesAllButCorpse()
    {
        // Set by hand, then six frames run.
        scene.cc.timer = 7000;
        Play("wait 0.1");
        Assert.True(Activebot.knight && Activebot.ghost && Activebot.bear);
        Assert.False(Activebot.corpse);
    }

    [Fact]
    public void ReplayStartsTheBotOver()
    {
        Play("wait 7");
        Activebot.corpse = bbool.bear = true;
        Play("replay");
        Assert.Equal(0, ghost.CurZone);
        Assert.Equal(0, ghost.countWp);
        // GetComponentsInChildren includes the zone root's own Transform as well as its waypoints.
        Assert.Contains(ghost.CurrWP, scene.zones[0].GetComponentsInChildren<Transform>());
        Assert.False(Activebot.corpse || bbool.bear);
        Assert.True(ghost.agent.isStopped);
        Assert.Equal("enemy", ghost.gameObject.name);
    }
}
