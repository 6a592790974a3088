/*
 * Forwards map-scroll toggles to GameManager, which enables or disables its LeanDragCamera.
 */
using UnityEngine;

public class ScrollPauser : MonoBehaviour
{
    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }
    
    public void DisableMapScrolling()
    {
        GameManager.Instance.DisableMapScrolling();
    }

    public void EnableMapScrolling()
    {
        GameManager.Instance.EnableMapScrolling();
    }
}
