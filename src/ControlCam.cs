using System;
using UnityEngine;

/// <summary>
/// The game's camera and door controller: the active security camera, the three doors, the
/// frames of play and the scare effects.
/// </summary>
public class ControlCam : MonoBehaviour
{
    public static ControlCam Instance;

    public GameObject[] cam;
    public int activCam;
    public int gameMode;
    public int timer;

    // Each door is closed while its object is active.
    public GameObject DoorL;
    public GameObject DoorR;
    public GameObject DoorV;
    public int countdoor;

    public GameObject WhiteNoise;
    public GameObject MonsterLight;
    public AudioClip WhiteNoiseClip;
    public AudioClip ScaryBreathClip;
    public AudioClip LookInCam;

    /// <summary>
    /// The CameraBehaviour on the active camera, null where it has none.
    /// </summary>
    public CameraBehaviour ActiveCamera
    {
        get { return cam[activCam].GetComponent<CameraBehaviour>(); }
    }

    public int CountCam
    {
        get { return cam.Length; }
    }

    /// <summary>
    /// Cameras that show no bot. A camera without a CameraBehaviour counts as free.
    /// </summary>
    public int CountFreeCam
    {
        get
        {
            int count = 0;
            foreach (GameObject c in cam)
            {
                CameraBehaviour behaviour = c.GetComponent<CameraBehaviour>();
                if (behaviour == null || !Array.Exists(Enum.GetValues<BotModel>(), behaviour.BotIsActive))
                {
                    count++;
                }
            }
            return count;
        }
    }

    void Awake()
    {
        Instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale > 0.0f)
        {
            timer++;
        }
    }

    public void openDoorL()
    {
        ToggleDoor(DoorL);
    }

    public void openDoorR()
    {
        ToggleDoor(DoorR);
    }

    public void openDoorV()
    {
        ToggleDoor(DoorV);
    }

    /// <summary>
    /// Opens a closed door or closes an open one, keeping countdoor equal to the closed doors.
    /// </summary>
    private void ToggleDoor(GameObject door)
    {
        door.SetActive(!door.activeSelf);
        countdoor += door.activeSelf ? 1 : -1;
    }

    public void MonsterLightOn()
    {
        MonsterLight.SetActive(true);
    }
}
