/*
 * Builds every object of the play scene in code and turns the player's text commands into calls on
 * them. The constructor wires ControlCam to its three cameras, doors and effect objects, gives
 * DoorClick its buttons and door trigger, lays out the three waypoint zones with the wall among
 * them and the cameras, and hands both monsters the same zones array. Command reads one line and
 * checks its argument against the array it indexes. It then steps frames, changes fields on
 * ControlCam or a camera behaviour, or calls the bots. No frame runs while building, so the
 * components' Awake and Start wait until the caller steps one.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built as the Unity scene holds it: the controller, three security cameras,
/// the doors and their buttons, three waypoint zones leading from far off to the doors, a wall,
/// the flashlight and two monsters. Command hands it the player's input.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Printed by Program whenever Command returns false.
    /// </summary>
    public const string Usage = "usage: wait S | door N | cam N | light B | breath N | clear N | energy | replay | pause";

    public ControlCam cc;
    public Text camText;
    public GameObject playButton;
    public DoorClick doorClick;
    public GameObject energyPanel;
    public GameObject flashlight;
    /// <summary>
    /// zones[z] is the root of zone z, from 0 farthest from the doors to 2 beside them; the bots
    /// are handed this same array.
    /// </summary>
    public GameObject[] zones = new GameObject[3];
    /// <summary>
    /// bots[0] is the ghost and bots[1] the knight; "light N" uses this index.
    /// </summary>
    public botcontroller[] bots = new botcontroller[2];

    // Each zone's root and waypoints, x and z. The wall hides zone 0 from camera 0, zones 1 and 2
    // from camera 1 and the way between them from both; camera 2 sees nearly all. Zone 2 lies in
    // the door trigger.
    private static readonly float[,] ZonePoints =
    {
        { 48, 0, 44, -3, 50, 3, 46, 4 },
        { 28, 0, 25, -3, 31, 3, 27, 4 },
        { 9, 0, 6, -2, 11, 2, 8, 3 }
    };

    public GameScene()
    {
        cc = Make("ControlCam", 0, 0).AddComponent<ControlCam>();
        // The AudioSource sits on the controller's own object, so its sounds print under the name
        // ControlCam.
        cc.gameObject.AddComponent<AudioSource>();
        cc.WhiteNoiseClip = new AudioClip { name = "WhiteNoiseClip" };
        cc.ScaryBreathClip = new AudioClip { name = "ScaryBreathClip" };
        cc.LookInCam = new AudioClip { name = "LookInCam" };
        // Array order sets the numbers that "cam", "breath" and "clear" take: 0 at (28,18), 1 at
        // (48,18) above zone 0, and 2 at (9,10) near the doors.
        cc.cam = new[] { SecurityCamera(28, 18), SecurityCamera(48, 18), SecurityCamera(9, 10) };
        // The doors start inactive, which ControlCam reads as open, so countdoor's starting 0
        // matches the closed doors.
        cc.DoorL = Make("DoorL", 1, -2, false);
        cc.DoorR = Make("DoorR", 1, 2, false);
        cc.DoorV = Make("DoorV", 1, 0, false);
        cc.WhiteNoise = Make("WhiteNoise", 0, 0, false);
        cc.MonsterLight = Make("MonsterLight", 0, 0, false);

        camText = Make("CamCount", 0, 0).AddComponent<Text>();
        playButton = Make("PlayButton", 0, 0);
        camText.gameObject.AddComponent<CamCount>().playButton = playButton;

        doorClick = Make("DoorButtons", 0, 0).AddComponent<DoorClick>();
        doorClick.OpenD = new Sprite { name = "OpenD" };
        doorClick.CloseD = new Sprite { name = "CloseD" };
        // One button image for each door, in the order "door N" uses; each starts on OpenD because
        // every door starts open.
        doorClick.buttonImage = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            doorClick.buttonImage[i] = Make("DoorButton" + i, 0, 0).AddComponent<Image>();
            doorClick.buttonImage[i].sprite = doorClick.OpenD;
        }
        // Centred on zone 2's root (9,0) with radius 6: zone 2's waypoints lie at most about 3.6
        // from the centre, and a monster's 0.5 sphere overlaps the trigger within 6.5, so a bot
        // walking zone 2 stays inside it.
        doorClick.doorKostyl = Sphere(Make("DoorTrigger", 9, 0), 6, true).gameObject.AddComponent<DoorKostylTrigger>();

        fog fogObject = Make("Fog", 0, 0).AddComponent<fog>();
        fogObject.fogStart = 5;
        fogObject.fogend = 40;
        // The panel starts off; only the "energy" command turns it on.
        energyPanel = Make("EnergyInfo", 0, 0, false);
        energyPanel.AddComponent<enegryInfo>();

        for (int z = 0; z < zones.Length; z++)
        {
            zones[z] = Make("Zone" + z, ZonePoints[z, 0], ZonePoints[z, 1]);
            // After the root, the columns come in x,z pairs, so k = 2, 4 and 6 make three
            // waypoints, each a child of its zone at its own position, e.g. zone 0's at (44,-3),
            // (50,3) and (46,4).
            for (int k = 2; k < ZonePoints.GetLength(1); k += 2)
            {
                Make("WP", ZonePoints[z, k], ZonePoints[z, k + 1], true, zones[z]);
            }
        }
        // A solid sphere of radius 7 at (38,12): not being a trigger, it exchanges no trigger
        // messages with the solid monsters, but raycasts still hit it.
        Sphere(Make("Wall", 38, 12), 7, false);
        // Built after the zones are filled because Monster gives each bot the zones array; both
        // start near zone 0, the ghost at (50,-3) and the knight at (44,2).
        bots[0] = Monster("Ghost", 2, BotModel.Foxy, 50, -3);
        bots[1] = Monster("Knight", 1, BotModel.Bear, 44, 2);

        // Waits at (60,-30), away from every other collider; its trigger of radius 1 reaches a
        // bot's 0.5 sphere only when the "light" command moves it there.
        flashlight = Make("Flashlight", 60, -30);
        flashlight.tag = "light";
        Sphere(flashlight, 1, true);
    }

    /// <summary>
    /// Does what one line of the player's input says; false, with nothing done, for a line it
    /// does not know.
    /// </summary>
    public bool Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int n = -1;
        // n holds a number only when the line has exactly two words and the second parses as 0 or
        // more; otherwise number is false and every indexed case below is skipped.
        bool number = words.Length == 2 && int.TryParse(words[1], out n) && n >= 0;
        // A blank line has no words, matches no case and returns false.
        switch (words.Length > 0 ? words[0] : "")
        {
            // The dot is read as the decimal point whatever the culture; Frames.Run rounds seconds
            // times 60, so "wait 0.1" runs 6 frames and "wait 0.001" runs none.
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0:
                Frames.Run(seconds);
                return true;
            // The bound 3 matches the three button images made in the constructor.
            case "door" when number && n < 3:
                doorClick.OnClick(n);
                return true;
            case "cam" when number && n < cc.cam.Length:
                // Only the index changes and no frame runs; the switch takes effect on the next
                // frame.
                cc.activCam = n;
                return true;
            case "light" when number && n < bots.Length:
                // The flashlight shines on the bot for one frame.
                Vector3 home = flashlight.transform.position;
                // Moving it onto the bot makes this frame send OnTriggerEnter to both; putting it
                // back makes the next frame send OnTriggerExit. Two shines on one bot with no
                // frame between send no second enter, because the pair is still marked as
                // touching.
                flashlight.transform.position = bots[n].transform.position;
                Frames.Step();
                flashlight.transform.position = home;
                return true;
            case "breath" when number && n < cc.cam.Length:
                cc.cam[n].GetComponent<CameraBehaviour>().StarBreathTimer();
                return true;
            case "clear" when number && n < cc.cam.Length:
                cc.cam[n].GetComponent<CameraBehaviour>().DeactivateOnCameraBots();
                return true;
            case "energy" when words.Length == 1:
                energyPanel.SetActive(true);
                return true;
            case "replay" when words.Length == 1:
                foreach (botcontroller bot in bots)
                {
                    bot.replay();
                }
                return true;
            case "pause" when words.Length == 1:
                // Flips between stopped and normal speed, and any other scale such as 0.5 becomes
                // 0; while it is 0, "wait" still runs frames, but each has zero deltaTime.
                Time.timeScale = Time.timeScale > 0 ? 0 : 1;
                return true;
        }
        return false;
    }

    private static GameObject Make(string name, float x, float z, bool active = true, GameObject parent = null)
    {
        GameObject made = new GameObject(name);
        // y is always 0, so every object lies on one plane and only x and z set distances.
        made.transform.position = new Vector3(x, 0, z);
        made.transform.parent = parent?.transform;
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// Every collider here is a sphere; two solid ones never exchange trigger messages, so at least
    /// one side of each overlap that matters must be a trigger.
    /// </summary>
    private static Collider Sphere(GameObject owner, float radius, bool isTrigger)
    {
        Collider collider = owner.AddComponent<Collider>();
        collider.radius = radius;
        collider.isTrigger = isTrigger;
        return collider;
    }

    private static GameObject SecurityCamera(float x, float z)
    {
        GameObject camera = Make("Camera", x, z);
        camera.tag = "Camera";
        Sphere(camera, 0.5f, true);
        camera.AddComponent<AudioSource>();
        CameraBehaviour overlays = camera.AddComponent<CameraBehaviour>();
        // Four overlays in BotModel order, each a child at the camera's own spot; all start off,
        // so every camera begins showing no model.
        overlays.HareBot = Make("HareBot", x, z, false, camera);
        overlays.FoxyBot = Make("FoxyBot", x, z, false, camera);
        overlays.BearBot = Make("BearBot", x, z, false, camera);
        overlays.ChikenBot = Make("ChikenBot", x, z, false, camera);
        return camera;
    }

    private botcontroller Monster(string name, int type, BotModel model, float x, float z)
    {
        GameObject body = Make(name, x, z);
        Sphere(body, 0.5f, false);
        body.AddComponent<NavMeshAgent>();
        body.AddComponent<AudioSource>();
        botcontroller bot = body.AddComponent<botcontroller>();
        bot.type = type;
        bot.Model = model;
        bot.WPzone = zones;
        bot.countWPNeed = 2;
        // Kept in anim, which Program and the tests read to see which clip is playing.
        bot.anim = body.AddComponent<Animation>();
        return bot;
    }
}
