using UnityEngine;

public class SmoothFollower : MonoBehaviour
{
    public Transform target;
    public float positionSmoothing = 5.0f;
    public float rotationSmoothing = 5.0f;

    private Vector3 previousPosition;
    private Quaternion previousRotation;

    void Start()
    {
        // Store the initial position and rotation of the target
        previousPosition = target.position;
        previousRotation = target.rotation;
    }

    void LateUpdate()
    {
        // Calculate the velocity and angular velocity of the target
        Vector3 velocity = target.position - previousPosition;
        // Euler differences can jump by 360 when an angle wraps, giving a large spurious step.
        Vector3 angularVelocity = target.eulerAngles - previousRotation.eulerAngles;

        // Update the previous position and rotation for the next frame
        previousPosition = target.position;
        previousRotation = target.rotation;

        // Apply the velocity and angular velocity to the follower's position and rotation
        transform.position -= velocity;
        transform.eulerAngles -= angularVelocity;

        // Smoothly interpolate the follower's position and rotation towards the target's
        transform.position = Vector3.Lerp(transform.position, target.position, positionSmoothing * Time.deltaTime);
        transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, rotationSmoothing * Time.deltaTime);
    }
}
