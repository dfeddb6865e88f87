// Stand-in for the smooth-follow camera script (works: follows its target from behind, damped; no collision avoidance).
using UnityEngine;

public class CamSmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 6f;
    public float height = 2.5f;
    public float smoothTime = 0.15f;
    // Yaw in degrees the camera looks along; the game sets it to the track heading every frame.
    public float wantedRotationAngle;
    public Vector3 currentVelocity;
    // Local position this script set last (the shake script adds its offset to it).
    public Vector3 myLastPos;

    void LateUpdate()
    {
        if (target == null) return;
        Quaternion rot = Quaternion.Euler(0f, wantedRotationAngle, 0f);
        Vector3 wanted = target.position - rot * Vector3.forward * distance + Vector3.up * height;
        transform.position = SmoothDamp(transform.position, wanted, Time.deltaTime);
        transform.LookAt(target);
        myLastPos = transform.localPosition;
    }

    // Critically damped spring, as Unity's Vector3.SmoothDamp.
    Vector3 SmoothDamp(Vector3 current, Vector3 goal, float dt)
    {
        if (dt <= 0f) return current;
        float omega = 2f / Mathf.Max(0.0001f, smoothTime);
        float x = omega * dt;
        float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
        Vector3 change = current - goal;
        Vector3 temp = (currentVelocity + change * omega) * dt;
        currentVelocity = (currentVelocity - temp * omega) * exp;
        return goal + (change + temp) * exp;
    }
}
