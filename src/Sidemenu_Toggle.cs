using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sidemenu_Toggle : MonoBehaviour
{
    public Animator ani;

    public float hideDelay = 1.5f; // the seconds to wait before the toggle is hidden

    private Coroutine DelayCoro;
    
    private bool Locked = false;

    public void ShowToggle()
    {
        ani.SetBool("Hide", false);

        if (!Locked)
        {
            if (DelayCoro != null)
            {
                StopCoroutine(DelayCoro);
            }
            DelayCoro = StartCoroutine(DelayAndHide());
        }
    }

    public void HideToggle()
    {
        ani.SetBool("Hide", true);
    }

    /// <summary>
    /// Locking stops any pending delayed hide; unlocking shows the toggle again.
    /// </summary>
    public void ToggleLockHideToggle(bool _lock)
    {
        Locked = _lock;
        
        if (Locked)
        {
            if (DelayCoro != null)
            {
                StopCoroutine(DelayCoro);
                DelayCoro = null; // clear so that the function can detect slider coro being NULL for missed clears
            }
        }
        else
        {
            ShowToggle();
        }
    }

    /// <summary>
    /// Clears DelayCoro when finished, so a later lock finds no pending hide to stop.
    /// </summary>
    private IEnumerator DelayAndHide()
    {
        yield return new WaitForSecondsRealtime(hideDelay); // wait before the toggle is hidden
            
        HideToggle(); // hide the toggle after the delay
        
        DelayCoro = null; // clear so that the function can detect slider coro being NULL for missed clears
    }
}
