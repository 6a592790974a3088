/*
 * Fires the fade animator triggers, but only while the public timer is at most 0.1; nothing here
 * changes timer.
 */
using UnityEngine;

public class ScreenFade : MonoBehaviour
{
    [SerializeField]
    public Animator ani;

    public float timer = 0;

    public void FadeIn()
    {
        if (timer <= 0.1f)
        {
            ani.SetTrigger("In");
        }
    }

    public void FadeOutAndIn()
    {
        if (timer <= 0.1f)
        {
            ani.SetTrigger("FadeOutAndIn");
        }
    }
}
