/*
 * Check invokes mobileEvent when the screen is no wider than tall, e.g. 1080 by 1920 gives 0.56,
 * and desktopEvent otherwise.
 */
using UnityEngine;
using UnityEngine.Events;

public class screenSize : MonoBehaviour
{
    public UnityEvent mobileEvent;
    public UnityEvent desktopEvent;
    public void Check()
    {
        float val = (float)Screen.width / (float)Screen.height;
        if (val <= 1f)
        {
            mobileEvent.Invoke();
        }
        else
        {
            desktopEvent.Invoke();
        }
        
    }
}
