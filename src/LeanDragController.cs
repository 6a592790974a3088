/*
 * On portrait or square screens, Reset eases the main camera's local x back to zero over half a
 * second, restarting any easing already running; landscape screens are left alone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeanDragController : MonoBehaviour
{
    public void Reset()
    {
        if (Screen.width > Screen.height)
            return;

        if (routine != null)
            StopCoroutine(routine);

        routine = StartCoroutine(ResetCamera());
    }

    float duration = 0.5f;
    Coroutine routine;
    IEnumerator ResetCamera()
    {
        float curX = Camera.main.transform.localPosition.x;

        // Lerps from the starting x, e.g. from 3 at timer 0.25 gives 1.5; the final assignment
        // lands exactly on zero.
        for (float timer = 0; timer < duration; timer += Time.deltaTime)
        {
            float xPos = Mathf.Lerp(curX, 0, timer/duration);
            Camera.main.transform.localPosition = new Vector3(xPos, Camera.main.transform.localPosition.y, Camera.main.transform.localPosition.z);
            yield return null;
        }

        Camera.main.transform.localPosition = new Vector3(0, Camera.main.transform.localPosition.y, Camera.main.transform.localPosition.z);
    }
}
