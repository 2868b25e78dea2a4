/*
 * Drives the door commands and checks that closing a door sends a bot standing in the door trigger
 * back to zone 0, but only after a delay. Each test places the knight, presses doors with Play,
 * then reads either the doors and their buttons through AssertDoors or the knight's zone and
 * waypoint.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DoorTests : SceneTest
{
    /// <summary>
    /// Both patterns list DoorL, DoorR and DoorV in that order. An active door object reads as C
    /// (closed), and the buttons string is matched against the first letter of each button sprite's
    /// name.
    /// </summary>
    private void AssertDoors(string doors, string buttons)
    {
        GameObject[] all = { scene.cc.DoorL, scene.cc.DoorR, scene.cc.DoorV };
        Assert.Equal(doors, string.Concat(all.Select(door => door.activeSelf ? "C" : "O")));
        Assert.Equal(doors.Count(c => c == 'C'), scene.cc.countdoor);
        Assert.Equal(buttons, string.Concat(scene.doorClick.buttonImage.Select(image => image.sprite.name[0])));
    }

    [Fact]
    public void EachPressTogglesItsDoorAndOneStaysClosedAtMost()
    {
        Play("door 0");
        AssertDoors("COO", "COO");
        Play("door 0");
        AssertDoors("OOO", "OOO");
        Play("door 0");
        AssertDoors("COO", "COO");
        // Pressing door 1 while door 0 is closed opens door 0, so at most one C ever appears.
        Play("door 1");
        AssertDoors("OCO", "OCO");
        Play("door 1");
        AssertDoors("OOO", "OOO");
    }

    /// <summary>
    /// Puts the knight in the door trigger, in the last zone, where camera 0 sees it hold.
    /// </summary>
    private void KnightAtTheDoors()
    {
        knight.transform.position = new Vector3(8, 0, 0);
        knight.CurZone = 2;
        Play("wait 0.1");
    }

    [Fact]
    public void ClosingSendsBotsAtTheDoorsBackAfterADelay()
    {
        KnightAtTheDoors();
        Play("door 0", "wait 0.9");
        Assert.Equal(2, knight.CurZone);
        // At 0.9 seconds after closing the knight is still in zone 2; after 4.2 more seconds, 5.1
        // in all, it stands on one of zone 0's transforms.
        Play("wait 4.2");
        Assert.Equal(0, knight.CurZone);
        Assert.Contains(knight.CurrWP, scene.zones[0].GetComponentsInChildren<Transform>());
    }

    [Fact]
    public void ClosingAgainDoesNotRestartTheDelay()
    {
        KnightAtTheDoors();
        Play("door 0");
        for (int i = 0; i < 6; i++)
        {
            // Alternating door 1 and door 2 keeps one door closed the whole time. Six rounds of
            // 0.9 seconds reach 5.4 seconds, which passes the delay counted from the first close.
            Play("wait 0.9", i % 2 == 0 ? "door 1" : "door 2");
        }
        Assert.Equal(0, knight.CurZone);
    }

    [Fact]
    public void OpeningCancelsAndSendsBotsToTheLastWaypoint()
    {
        KnightAtTheDoors();
        knight.CurZone = 1;
        // Closing 0, switching to 1 and pressing 1 again leaves every door open. This moves the
        // knight from zone 1 to the last transform of zone 2, and it does not return.
        Play("door 0", "door 1", "door 1");
        AssertDoors("OOO", "OOO");
        Assert.Equal(2, knight.CurZone);
        Assert.Equal(scene.zones[2].GetComponentsInChildren<Transform>().Last(), knight.CurrWP);
        Play("wait 5.1");
        Assert.Equal(2, knight.CurZone);
    }

    [Fact]
    public void BotThatLeftIsUntouched()
    {
        KnightAtTheDoors();
        // Moved to x 28 after standing in the trigger, the knight keeps zone 1 through the close,
        // the wait and the reopening.
        knight.transform.position = new Vector3(28, 0, 0);
        knight.CurZone = 1;
        Play("wait 0.1", "door 0", "wait 5.1", "door 0");
        Assert.Equal(1, knight.CurZone);
    }
}
