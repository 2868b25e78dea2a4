/*
 * Keeps a list of botcontroller objects inside this trigger and reacts to the door. Closing
 * schedules one delayed ResetZone on the bots present when it fires. Opening cancels that and
 * sends each listed bot straight to SetLastZone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorKostylTrigger : MonoBehaviour
{
    private Coroutine coroutine;
    [SerializeField] private float maxWaitTime = 5f;

    [SerializeField] private List<botcontroller> triggeredBots = new List<botcontroller>();

    public void OnCloseDoor()
    {
        // Only one timer runs; further closes while it waits do not restart it.
        if (coroutine == null)
        {
            coroutine = StartCoroutine(DelayedTrigger());
        }
    }

    public void OnOpenDoor()
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;
        }
        
        for (int i = 0; i < triggeredBots.Count; i++)
        {
            triggeredBots[i].SetLastZone();
        }
    }

    private IEnumerator DelayedTrigger()
    {
        // With the default maxWaitTime of 5, the wait is a random 1 to 5 seconds.
        yield return new WaitForSeconds(Random.Range(1f, maxWaitTime));
        for (int i = 0; i < triggeredBots.Count; i++)
        {
            triggeredBots[i].ResetZone();
        }

        // Clearing the handle lets the next close start a new timer.
        coroutine = null;
    }

    private void OnTriggerEnter(Collider other)
    {
        var botController = other.GetComponent<botcontroller>();
        if (botController != null)
        {
            if (!triggeredBots.Contains(botController))
            {
                triggeredBots.Add(botController);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        var botController = other.GetComponent<botcontroller>();
        if (botController != null)
        {
            triggeredBots.Remove(botController);
        }
    }
}
