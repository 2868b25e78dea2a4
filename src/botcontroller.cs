/*
 * Moves one enemy with a NavMeshAgent through groups of waypoints called zones, freezing it while
 * the active camera has a clear line to it. Each unpaused frame, visible() sets isActive and
 * seen() copies it into the shared static bbool and Activebot flags. Update then walks type 1 and
 * type 2 bots through the current zone, changing zone after countWPNeed waypoints. Light pushes
 * the bot back a zone, DoorKostylTrigger calls ResetZone or SetLastZone, and replay clears the
 * state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using System;

public class botcontroller : MonoBehaviour
{
    public ControlCam cc;
    public int type = 0; // 0-corpse 1-knight 2-ghost 3-bear
    private enum AnimationState
    {
        Walk = 0,
        Run = 1,
        ScreamRun = 2,
        Stay = 3,
        Scream = 4
    };
    private AnimationState animState = AnimationState.Walk;

    public BotModel Model;
    public bool isActive;
    public NavMeshAgent agent;

    public Transform[] WP;
    public Transform CurrWP;

    public Transform Player;
    public Transform[] TrWP;
    public GameObject[] PlayerWP;
    public GameObject[] TrWPcnst;
    public Transform CurrWPT;
    public bool translate = false;
    public int countWp = 0;
    public int countWPNeed;
    public int transcount;
    public bool choose = false;
    public float botspeed;

    /// <summary>
    /// The light trigger sets spot with spotcount 500. Update decrements spotcount every unpaused
    /// frame and clears spot once it drops below zero, so spot lasts about 500 frames.
    /// </summary>
    private bool spot = false;
    private int spotcount = 0;

    public GameObject[] WPzone;
    public int CurZone = 0;
    public int timerchange = 0;
    /// <summary>
    /// Set while the camera sees the bot, so the one-in-twenty roll in visible() happens once per
    /// stretch of being seen.
    /// </summary>
    private bool _botChecked;
    public Animation anim;
    /// <summary>
    /// WPzone must be non-empty and CurZone a valid index. GetComponentsInChildren also returns the
    /// zone's own transform, so the zone root itself can be picked as a waypoint.
    /// </summary>
    private void Awake()
    {
        cc = FindObjectOfType<ControlCam>();
        agent = GetComponent<NavMeshAgent>();
        WP = WPzone[CurZone].GetComponentsInChildren<Transform>();
        CurrWP = WP[UnityEngine.Random.Range(0, WP.Length)];
    }
    private void StartC()
    {
        cc = FindObjectOfType<ControlCam>();
        agent = GetComponent<NavMeshAgent>();
        WP = WPzone[CurZone].GetComponentsInChildren<Transform>();
        CurrWP = WP[UnityEngine.Random.Range(0, WP.Length)];
    }
    private void Update()
    {
        // With timeScale 0 nothing is counted and the agent is stopped. visible() runs first
        // because seen(), AnimUpdate and the movement all read the isActive it sets.
        if (Time.timeScale > 0.0f)
        {
            visible();
            seen();
            spotcount--;
            timerchange++;
            AnimUpdate();
            if (isActive)
            {
                if (spot)
                {
                    if (spotcount < 0)
                    {
                        spot = false;
                    }
                }
                agent.isStopped = false;
                switch (type)
                {
                    case 2:
                        // Trace: with cc.gameMode 0 the period is 350, so a new waypoint and a
                        // random animation state come at timerchange 1, 351, 701. After ResetZone
                        // or SetLastZone the count restarts, so the first pick comes on the next
                        // frame.
                        if (timerchange % (350 - cc.gameMode / 2 * 50) == 1)
                        {
                            CurrWP = changer(WP);
                            countWp++;
                            animState = (AnimationState)UnityEngine.Random.Range(0, 5);
                        }
                        agent.SetDestination(CurrWP.position);
                        // Trace with four zones: zone 0 always becomes 1. In the same frame an
                        // unflagged ghost then adds -1, 0 or 1, giving zone 0, 1 or 2, while a
                        // flagged ghost goes to 2. The last zone is never left here.
                        if (countWp >= countWPNeed)
                        {
                            if (CurZone == 0)
                            {
                                CurZone++;
                            }
                            if (!Activebot.ghost)
                            {
                                if (CurZone > 0 && CurZone < WPzone.Length - 1)
                                {
                                    CurZone += UnityEngine.Random.Range(-1, 2);
                                }
                            }
                            else
                            {
                                if (CurZone > 0 && CurZone < WPzone.Length - 1)
                                {
                                    CurZone++;
                                }
                            }
                            WP = WPzone[CurZone].GetComponentsInChildren<Transform>();
                            countWp = 0;
                        }
                        break;
                    case 1:
                        // The knight times picks by the global Time.frameCount, every 200 frames
                        // since start rather than by timerchange, so resets do not shift its
                        // schedule.
                        if (Time.frameCount % 200 == 1)
                        {
                            CurrWP = changer(WP);
                            countWp++;
                        }
                        agent.SetDestination(CurrWP.position);
                        if (countWp >= countWPNeed)
                        {
                            translate = true;
                            if (CurZone == 0)
                            {
                                CurZone++;
                            }
                            if (!Activebot.knight)
                            {
                                if (CurZone > 0 && CurZone < WPzone.Length - 1)
                                {
                                    // The integer Random.Range excludes its upper bound, so this
                                    // adds -1 or 0: an unflagged knight stays or steps back, while
                                    // a flagged one steps forward.
                                    CurZone += UnityEngine.Random.Range(-1, 1);
                                }
                            }
                            else
                            {
                                if (CurZone > 0 && CurZone < WPzone.Length - 1)
                                {
                                    CurZone ++;
                                }
                            }
                            WP = WPzone[CurZone].GetComponentsInChildren<Transform>();
                            countWp = 0;
                        }
                        break;
                }
            }
            else
            {
                // Reached whenever isActive is false, such as while the camera sees the bot, so it
                // stands still while watched.
                agent.isStopped = true;
            }
        }
        else
        {
            agent.isStopped = true;
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Camera")
        {
            isActive = false;
        }
        // Light sends the bot one zone back, never below 0, starts about 500 frames of spot and
        // clears its type's Activebot flag. During spot, seen() does not set Activebot again.
        if (other.tag == "light")
        {
            spot = true;
            spotcount = 500;
            Player = null;
            choose = false;
            if (CurZone > 0)
            {
                CurZone--;
            }

            WP = WPzone[CurZone].GetComponentsInChildren<Transform>();

            switch (type)
            {
                case 1:
                    Activebot.knight = false;
                    break;
                case 3:
                    Activebot.bear = false;
                    break;
                case 2:
                    Activebot.ghost = false;
                    break;
                case 0:
                    Activebot.corpse = false;
                    break;
            }

        }

    }

    /// <summary>
    /// Each clip is started only when it is not already playing, so calling this every frame does
    /// not restart it. Scream reuses the Walking clip, and an inactive bot stops all animation.
    /// </summary>
    public void AnimUpdate()
    {
        if (isActive)
        {
            switch (animState)
            {
                case AnimationState.Walk:
                    if (!anim.IsPlaying("Walking"))
                    {
                        anim.Play("Walking");
                    }
                    break;
                case AnimationState.Run:
                    if (!anim.IsPlaying("Running"))
                    {
                        anim.Play("Running");
                    }
                    break;
                case AnimationState.ScreamRun:
                    if (!anim.IsPlaying("RunsAndScream"))
                    {
                        anim.Play("RunsAndScream");
                    }
                    break;
                case AnimationState.Scream:
                    if (!anim.IsPlaying("Walking"))
                    {
                        anim.Play("Walking");
                    }
                    break;
                case AnimationState.Stay:
                    if (!anim.IsPlaying("StandBy"))
                    {
                        anim.Play("StandBy");
                    }
                    break;
            }
        }
        else
        {
            anim.Stop();
        }
    }
    private Transform changer(Transform[] Ch)
    {
        Transform next = Ch[UnityEngine.Random.Range(0, Ch.Length)];
        while (CurrWP == next)
        {
            next = Ch[UnityEngine.Random.Range(0, Ch.Length)];
        }
        return next;
    }
    /// <summary>
    /// The start candidate is random, and only objects within squared distance 10000, that is 100
    /// units, replace it. With none that close a random one is returned; an empty array gives null.
    /// </summary>
    private GameObject closestObject(GameObject[] obj)
    {
        float closestDist = 10000f;
        if (obj.Length > 0)
        {
            GameObject closest = obj[UnityEngine.Random.Range(0, obj.Length)];
            for (int i = 0; i < obj.Length; i++)
            {
                Vector3 diff = gameObject.transform.position - obj[i].transform.position;
                float curDist = diff.sqrMagnitude;
                if (curDist < closestDist)
                {
                    closestDist = curDist;
                    closest = obj[i];
                }
            }
            return closest;
        }
        return null;
    }
    /// <summary>
    /// Same as closestObject but for transforms, with a limit of about 316 units (100000 squared).
    /// </summary>
    private Transform closestPoint(Transform[] obj)
    {
        float closestDist = 100000f;
        if (obj.Length > 0)
        {
            Transform closest = obj[UnityEngine.Random.Range(0, obj.Length)];
            for (int i = 0; i < obj.Length; i++)
            {
                Vector3 diff = gameObject.transform.position - obj[i].position;
                float curDist = diff.sqrMagnitude;
                if (curDist < closestDist)
                {
                    closestDist = curDist;
                    closest = obj[i];
                }
            }
            return closest;
        }
        return null;
    }
    /// <summary>
    /// Takes every transform under the parent of the nearest WP-tagged object and drops the first
    /// entry, the parent's own transform, so WP holds only the children.
    /// </summary>
    private void Wpchoose()
    {
        GameObject[] objWP = GameObject.FindGameObjectsWithTag("WP");
        GameObject closest = closestObject(objWP);
        Transform[] wpp = closest.transform.parent.GetComponentsInChildren<Transform>();
        WP = new Transform[wpp.Length - 1];
        for (int i = 0; i < wpp.Length - 1; i++)
        {
            WP[i] = wpp[i + 1];
        }
    }
    /// <summary>
    /// Called by DoorKostylTrigger after its delay: back to zone 0 with a random waypoint, forced
    /// active and moving. timerchange 0 makes a ghost pick again on the next frame.
    /// </summary>
    public void ResetZone()
    {
        CurZone = 0;
        timerchange = 0;
        WP = WPzone[CurZone].GetComponentsInChildren<Transform>();
        CurrWP = WP[UnityEngine.Random.Range(0, WP.Length)];
        isActive = true;
        agent.isStopped = false;
        agent.SetDestination(CurrWP.position);
    }
    /// <summary>
    /// Jumps to the last zone and heads at once for the last transform in that zone's hierarchy
    /// order.
    /// </summary>
    public void SetLastZone()
    {
        CurZone = WPzone.Length -1;
        timerchange = 0;
        WP = WPzone[CurZone].GetComponentsInChildren<Transform>();
        CurrWP = WP[WP.Length - 1];
        isActive = true;
        agent.isStopped = false;
        agent.SetDestination(CurrWP.position);
    }
    /// <summary>
    /// bbool for this type mirrors whether the camera currently sees the bot. Outside spot, a seen
    /// knight sets Activebot.knight, and cc.timer above 7000 sets the knight, ghost and bear flags
    /// but not corpse.
    /// </summary>
    private void seen()
    {
        if (!isActive)
        {
            switch (type)
            {
                case 1:
                    bbool.knight = true;
                    break;
                case 3:
                    bbool.bear = true;
                    break;
                case 2:
                    bbool.ghost = true;
                    break;
                case 0:
                    bbool.corpse = true;
                    break;
            }
        }
        else
        {
            switch (type)
            {
                case 1:
                    bbool.knight = false;
                    break;
                case 3:
                    bbool.bear = false;
                    break;
                case 2:
                    bbool.ghost = false;
                    break;
                case 0:
                    bbool.corpse = false;
                    break;
            }

        }
        if (!spot)
        {
            if (bbool.knight)
            {
                Activebot.knight = true;
            }

            if (cc.timer > 7000)
            {
                Activebot.knight = true;
                Activebot.ghost = true;
                Activebot.bear = true;
            }
        }

    }
    /// <summary>
    /// The static flags are shared, so one bot's replay clears them for all four types. StartC then
    /// reloads zone 0, and the agent stays stopped until Update runs with the bot active.
    /// </summary>
    public void replay()
    {
        CurZone = 0;
        countWp = 0;
        translate = false;
        spot = false;
        Activebot.bear = false;
        Activebot.knight = false;
        Activebot.ghost = false;
        Activebot.corpse = false;
        choose = false;
        bbool.bear = false;
        bbool.knight = false;
        bbool.ghost = false;
        bbool.corpse = false;
        StartC();
        agent.isStopped = true;
        gameObject.name = "enemy";
    }
    private void OnTriggerStay(Collider other)
    {
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Camera")
        {
            isActive = true;
        }
    }
    /// <summary>
    /// After two seconds, turns on cc.WhiteNoise and plays WhiteNoiseClip from this bot's
    /// AudioSource; while WhiteNoise is active, visible() makes no new rolls.
    /// </summary>
    private System.Collections.IEnumerator OnNoise()
    {
        yield return new WaitForSeconds(2f);
        cc.WhiteNoise.SetActive(true);
        GetComponent<AudioSource>().clip = cc.WhiteNoiseClip;
        GetComponent<AudioSource>().Play();
    }
    private void visible()
    {
        // name is the game object's own name, used here as scratch: it starts as Camera and takes
        // the name of the last hit collider not called Camera, so any such hit means the view is
        // blocked.
        name = "Camera";
        RaycastHit[] hits;
        Vector3 direction = (cc.cam[cc.activCam].transform.position - transform.position); // направление вектора
        float dist = direction.magnitude;
        hits = Physics.RaycastAll(transform.position, direction, dist);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.name != "Camera")
            {
                name = hits[i].collider.name;
            }
        }
        if (hits.Length < 1)
        {
            gameObject.name = "enemy";
            isActive = true;
            _botChecked = false;
        }
        if (name != "Camera")
        {
            gameObject.name = "enemy";
            isActive = true;
            _botChecked = false;
        }
        else
        {
            // On the first frame seen, with a camera, no figure for this model and no white noise:
            // Random.Range(0, 20) gives 0 to 19, so a 1 in 20 chance shows the figure, plays
            // LookInCam, calls MonsterLightOn and starts OnNoise.
            if (!_botChecked && cc.ActiveCamera != null && !cc.ActiveCamera.BotIsActive(Model) && !cc.WhiteNoise.activeSelf)
            {
                int ran = UnityEngine.Random.Range(0, 20);
                if (ran == 0)
                {
                    cc.ActiveCamera.ActivateOnCameraBot(Model);
                    cc.ActiveCamera.GetComponent<AudioSource>().PlayOneShot(cc.LookInCam);
                    cc.MonsterLightOn();
                    StartCoroutine(OnNoise());
                }
            }

            isActive = false;
            _botChecked = true;
        }
    }
}
