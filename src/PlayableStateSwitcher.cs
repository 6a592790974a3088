/*
 * Pairs an eSection with a StateDetails snapshot and applies that snapshot when EnforceState is
 * called.
 */
using UnityEngine;

public class PlayableStateSwitcher : MonoBehaviour
{
    public eSection section;
    public StateDetails State;
    
    public void EnforceState()
    {
        this.State.EnforceState();
    }
}
