/*
 * Editor helper: pressing the inspector button adds timeToAdd to the playDelay of every listed
 * delayevents entry, so all of them shift by the same amount.
 */
using System.Collections.Generic;
using UnityEngine;

public class DelayTimeEdit : MonoBehaviour
{
    public List<delayevents> events;
    public float timeToAdd;

    [InspectorButton("ButtonEvent")]
    public bool PlayEvent;
    private void ButtonEvent()
    {

        foreach(delayevents e in events)
        {
            e.playDelay += timeToAdd;
        }
    }
}
