using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows free and total cameras. The play button appears only when every camera is free.
/// </summary>
public class CamCount : MonoBehaviour
{
    Text text;
    public GameObject playButton;
    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        text.text = ControlCam.Instance.CountFreeCam + "/" + ControlCam.Instance.CountCam;
        if (ControlCam.Instance.CountFreeCam == ControlCam.Instance.CountCam)
        {
            playButton.SetActive(true);
        }
        else
        {
            playButton.SetActive(false);
        }
    }
}
