/*
 * Shows, queries and hides four per-camera bot figures chosen by BotModel, and plays a delayed
 * breath sound through the ControlCam audio source. Awake caches the ControlCam that the breath
 * coroutine later uses. botcontroller checks BotIsActive before calling ActivateOnCameraBot, so a
 * figure is turned on only once per camera.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CameraBehaviour : MonoBehaviour
{

    public GameObject HareBot;
    public GameObject FoxyBot;
    public GameObject BearBot;
    public GameObject ChikenBot;

    private ControlCam cc;

    public int Looks;

    /// <summary>
    /// After five seconds of scaled time, plays cc.ScaryBreathClip once at full volume on the
    /// AudioSource found on the ControlCam object.
    /// </summary>
    public void StarBreathTimer()
    {
        StartCoroutine(ScaryBreath());
    }

    public void StartNotYourCamAdsTimer()
    {
        StartCoroutine(NotYourCamLookAds());
    }

    private IEnumerator NotYourCamLookAds()
    {
        yield return new WaitForSeconds(10);
    }

    private IEnumerator ScaryBreath()
    {
        yield return new WaitForSeconds(5);
        
        cc.GetComponent<AudioSource>().PlayOneShot(cc.ScaryBreathClip, 1);
    }

    /// <summary>
    /// Turns on only the figure matching model and leaves the others as they are; a value outside
    /// the four cases changes nothing.
    /// </summary>
    public void ActivateOnCameraBot(BotModel model)
    {
        switch (model)
        {
            case BotModel.Bear:
                BearBot.SetActive(true);
                break;
            case BotModel.Chiken:
                ChikenBot.SetActive(true);
                break;
            case BotModel.Foxy:
                FoxyBot.SetActive(true);
                break;
            case BotModel.Hare:
                HareBot.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Reads activeSelf, so a figure counts as shown even when a parent object is inactive; unknown
    /// models report false.
    /// </summary>
    public bool BotIsActive(BotModel model)
    {
        switch (model)
        {
            case BotModel.Bear:
                if (BearBot.activeSelf)
                    return true;
                else
                    return false;
            case BotModel.Chiken:
                if (ChikenBot.activeSelf)
                    return true;
                else
                    return false;
            case BotModel.Foxy:
                if (FoxyBot.activeSelf)
                    return true;
                else
                    return false;
            case BotModel.Hare:
                if (HareBot.activeSelf)
                    return true;
                else
                    return false;
            default:
                return false;
        }
    }

    /// <summary>
    /// Hides all four figures whatever model was shown.
    /// </summary>
    public void DeactivateOnCameraBots()
    {
        HareBot.SetActive(false);
        FoxyBot.SetActive(false);
        BearBot.SetActive(false);
        ChikenBot.SetActive(false);
    }

    public void Awake()
    {
        cc = FindObjectOfType<ControlCam>();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
