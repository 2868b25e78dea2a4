using UnityEngine;
using UnityEngine.UI;

public class fog : MonoBehaviour
{
    public float fogStart;
    public float fogend;
    // Start is called before the first frame update
    void Start()
    {
        // Applied once at start, so later changes to the fields have no effect. These distances
        // are used by linear fog.
        RenderSettings.fogStartDistance = fogStart;
        RenderSettings.fogEndDistance = fogend;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
