/*
 * Animates a LeanPinchCamera's zoom to a clamped target over 0.5 seconds, but only on screens that
 * are not wider than tall. A new request cancels the animation already running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Lean.Touch;

public class ZoomController : MonoBehaviour {
    float lerpTime = 0.5f;

    LeanPinchCamera pinchZoom;
    Coroutine zoomRoutine;

    private void Awake() {
        pinchZoom = GetComponent<LeanPinchCamera>();
    }

    public void SetZoom(float val) {
        if (Screen.height < Screen.width) return;

        if (zoomRoutine != null) StopCoroutine(zoomRoutine);

        zoomRoutine = StartCoroutine(Zoom(val));
    }

    IEnumerator Zoom(float val) {
        float cur = pinchZoom.Zoom;
        float target = Mathf.Clamp(val, pinchZoom.ClampMin, pinchZoom.ClampMax);
        // Example: zooming from 10 to 20 gives 15 halfway through. The loop stops before its ratio
        // reaches 1, so the line after it sets the exact target.
        for(float timer = 0; timer < lerpTime; timer += Time.deltaTime) {
            pinchZoom.Zoom = Mathf.Lerp(cur, target, timer/lerpTime);
            yield return null;
        }
        pinchZoom.Zoom = target;
    }
}
