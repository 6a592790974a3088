/*
 * Sets the application's target frame rate to target each time this component is enabled.
 */
using UnityEngine;

public class FrameRate : MonoBehaviour
{
    public int target;
    void OnEnable()
    {
        Application.targetFrameRate = target;
    }
}
