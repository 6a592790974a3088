/*
 * Forwards the skip button's click to the VideoController's SkipVideo.
 */
using UnityEngine;

public class Skip_Video : MonoBehaviour
{
    public VideoController vc;

    public void SkipVideoButton()
    {
       vc.SkipVideo();
    }
}
