/*
 * Moves a camera object to a given or looked-up transform, either instantly or with an eased
 * coroutine, and holds the main camera's field of view at a fixed value. MoveToPosition asks
 * StateController for the transform of a named position and passes it to MoveToTransform, which
 * starts LerpToPosition. SetPosition jumps straight there. Start must run before Update, because
 * Update reads the camera cached in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CameraManager : MonoBehaviour
{
    public float Duration;

    public AnimationCurve Ease;

   public GameObject cameraObject;

    Camera cam;
   /// <summary>
   /// Update writes this back whenever the camera's field of view differs, so any other change to
   /// the main camera's field of view is undone on the next frame.
   /// </summary>
   float desiredFov = 45;
    
    // Start is called before the first frame update
    void Start()
    {
        cam = Camera.main; 
    }

    // Update is called once per frame
    void Update()
    {
        if(cam.fieldOfView!=desiredFov)
        {
            cam.fieldOfView = desiredFov; 
        }
    }

    public void SetPosition(Transform position)
    {
        cameraObject.transform.position = position.position;
        cameraObject.transform.rotation = position.rotation;
    }

    public void MoveToPosition(ECameraPosition _cameraPosition)
    {

        MoveToTransform(StateController.instance.GetCameraPosition(_cameraPosition));
    }

    public void MoveToTransform(Transform t)
    {
        StartCoroutine(LerpToPosition(t));
    }

    System.Collections.IEnumerator LerpToPosition(Transform position)
    {
        Vector3 startPos = cameraObject.transform.position;
        Quaternion startRot = cameraObject.transform.rotation;

        // Elapsed time runs through the Ease curve before blending. For example, with Duration 2
        // and age 1, rawPercent is 0.5 and the blend uses Ease(0.5). If Duration is 0 or less, the
        // body never runs and only the final snap applies.
        for (float age = 0f; age < Duration; age += Time.deltaTime)
        {
            float rawPercent = Mathf.Clamp01(age / Duration);
            float percent = Ease.Evaluate(rawPercent);

            // The target is read every frame, so if it moves during the blend the camera follows
            // it.
            cameraObject.transform.position = Vector3.Lerp(startPos, position.position, percent);
            cameraObject.transform.rotation = Quaternion.Lerp(startRot, position.rotation, percent);
            yield return null;
        }

        // The loop ends before age reaches Duration, so the last blend stops short of 1; these
        // lines place the camera exactly on the target.
        cameraObject.transform.position = position.position;
        cameraObject.transform.rotation = position.rotation;
    }
}
