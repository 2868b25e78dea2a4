/*
 * Runs the scene as a console loop. It builds GameScene, steps one frame so that Awake and Start
 * have run, and prints the state. It then echoes each input line and passes it to Command,
 * printing either the new state or, for a line Command rejects, the usage text. Reading stops at
 * the end of input.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: builds the game's scene, runs its first frame, then takes the player's input from
/// standard input, one command a line, and prints the scene's state after each.
/// </summary>
public static class Program
{
    /// <summary>
    /// Tried in this order against each bot's Animation; a clip not listed here prints as none.
    /// </summary>
    private static readonly string[] Clips = { "Walking", "Running", "RunsAndScream", "StandBy" };

    public static void Main()
    {
        GameScene scene = new GameScene();
        Frames.Step();
        Print(scene);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Echoing the input makes the output read as a transcript.
            Console.WriteLine("> " + line);
            if (scene.Command(line))
            {
                Print(scene);
            }
            else
            {
                Console.WriteLine(GameScene.Usage);
            }
        }
    }

    private static void Print(GameScene scene)
    {
        ControlCam cc = scene.cc;
        // Lists the models the active camera's overlays show, e.g. "Foxy Bear", or none.
        string shown = string.Join(" ", Enum.GetValues<BotModel>().Where(cc.ActiveCamera.BotIsActive));
        Console.WriteLine("time {0:F2} s, timer {1} | cameras free {2}, play button {3} | camera {4} shows {5}",
            Time.time, cc.timer, scene.camText.text, OnOff(scene.playButton), cc.activCam, shown == "" ? "none" : shown);
        Console.WriteLine("doors L {0}, R {1}, V {2}, countdoor {3}, buttons {4}", Door(cc.DoorL), Door(cc.DoorR), Door(cc.DoorV),
            cc.countdoor, string.Join(" ", scene.doorClick.buttonImage.Select(image => image.sprite.name)));
        Console.WriteLine("white noise {0}, monster light {1}, energy panel {2}, fog {3} to {4}", OnOff(cc.WhiteNoise),
            OnOff(cc.MonsterLight), OnOff(scene.energyPanel), RenderSettings.fogStartDistance, RenderSettings.fogEndDistance);
        Console.WriteLine("Activebot knight {0}, ghost {1}, bear {2}, corpse {3} | bbool knight {4}, ghost {5}, bear {6}, corpse {7}",
            Activebot.knight, Activebot.ghost, Activebot.bear, Activebot.corpse, bbool.knight, bbool.ghost, bbool.bear, bbool.corpse);
        foreach (botcontroller bot in scene.bots)
        {
            Console.WriteLine("bot {0} (type {1}): zone {2}, {3} at {4}, clip {5}", bot.Model, bot.type, bot.CurZone,
                bot.agent.isStopped ? "holds" : "moves", bot.transform.position, Clips.FirstOrDefault(bot.anim.IsPlaying) ?? "none");
        }
    }

    private static string OnOff(GameObject shown)
    {
        return shown.activeSelf ? "on" : "off";
    }

    private static string Door(GameObject door)
    {
        // An active door object means a closed door.
        return door.activeSelf ? "closed" : "open";
    }
}
