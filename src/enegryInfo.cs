/*
 * Hides its own game object two seconds of scaled time after each enable, since OnEnable restarts
 * the countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
public class enegryInfo : MonoBehaviour
{

    private float t;

    private void OnEnable()
    {
        t = 2;
    }

    void Update()
    {

        t = t - Time.deltaTime;
        if (t <= 0)
        {
            gameObject.SetActive(false);
        }

    }
}
