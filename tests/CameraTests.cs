/*
 * Drives CameraManager, the drag and pinch controllers and SmoothFollower through EngineHost steps
 * and checks the camera's transform, field of view and zoom. MakeCameraManager builds a manager on
 * an inactive object, wires a fresh camera, a one-second duration and a linear ease, then
 * activates it and keeps the camera for the assertions. The second test makes the same drag and
 * zoom calls without the portrait screen size and shows they leave the camera alone.
 */
using Lean.Touch;
using UnityEngine;
using Xunit;

public class CameraTests : SceneTest
{
    private Camera camera;

    private CameraManager MakeCameraManager()
    {
        camera = new GameObject("Main Camera").AddComponent<Camera>();
        // Wiring is done while the object is inactive, so the values are in place before
        // activation runs its setup.
        var manager = Make("Cameras").AddComponent<CameraManager>();
        manager.cameraObject = camera.gameObject;
        manager.Duration = 1;
        manager.Ease = AnimationCurve.Linear(0, 0, 1, 1);
        manager.gameObject.SetActive(true);
        return manager;
    }

    [Fact]
    public void Job18_CameraEasesFieldOfViewHeldDragResetZoomAndFollow()
    {
        var manager = MakeCameraManager();
        var target = new GameObject("Board").transform;
        target.position = new Vector3(0, 10, 0);
        target.rotation = Quaternion.Euler(30, 0, 0);
        EngineHost.Step();
        manager.MoveToTransform(target);
        // With a one-second linear ease from the origin toward y 10, half a second puts the camera
        // at y 5.
        EngineHost.Run(0.5f);
        Assert.Equal(5, camera.transform.position.y, 0);
        Assert.Equal(45, camera.fieldOfView);
        // 0.6 s more passes the full duration, so the camera sits exactly on the target and has
        // taken its 30 degree tilt.
        EngineHost.Run(0.6f);
        Assert.Equal(target.position, camera.transform.position);
        Assert.Equal(30, camera.transform.eulerAngles.x, 2);
        manager.SetPosition(new GameObject("Overview").transform);
        Assert.Equal(Vector3.zero, camera.transform.position);

        // In portrait, the drag reset pulls x from 4 back to 0 and keeps y at 1, and SetZoom(100)
        // ends clamped at ClampMax.
        EngineHost.SetScreenSize(1080, 1920);
        camera.transform.localPosition = new Vector3(4, 1, 0);
        var drag = new GameObject("Drag").AddComponent<LeanDragController>();
        drag.Reset();
        var pinch = Make("Pinch").AddComponent<LeanPinchCamera>();
        var zoom = pinch.gameObject.AddComponent<ZoomController>();
        pinch.gameObject.SetActive(true);
        zoom.SetZoom(100);
        EngineHost.Run(0.6f);
        Assert.Equal(new Vector3(0, 1, 0), camera.transform.localPosition);
        Assert.Equal(pinch.ClampMax, pinch.Zoom);

        var follower = Make("Follower").AddComponent<SmoothFollower>();
        follower.target = target;
        follower.gameObject.SetActive(true);
        EngineHost.Step();
        target.position = new Vector3(2, 10, 0);
        // After the target moves 2 along x, two seconds of following bring the follower to within
        // two decimal places of it.
        EngineHost.Run(2);
        Assert.Equal(2, follower.transform.position.x, 2);
    }

    [Fact]
    public void DragResetAndZoomIgnoreLandscape()
    {
        MakeCameraManager();
        camera.transform.localPosition = new Vector3(4, 1, 0);
        new GameObject("Drag").AddComponent<LeanDragController>().Reset();
        var pinch = Make("Pinch").AddComponent<LeanPinchCamera>();
        var zoom = pinch.gameObject.AddComponent<ZoomController>();
        pinch.gameObject.SetActive(true);
        // Without the portrait size, x stays at 4 and a request of 20 leaves Zoom at 50.
        zoom.SetZoom(20);
        EngineHost.Run(0.6f);
        Assert.Equal(4, camera.transform.localPosition.x);
        Assert.Equal(50, pinch.Zoom);
    }
}
