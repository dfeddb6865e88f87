// Stand-in for the vehicle asset's CarControl (works: a small kinematic car model on flat ground; no wheels, tyres or physics solving).
using UnityEngine;

public class CarControl : MonoBehaviour
{
    // Inputs: motor, brake and handbrake 0..1 (brake up to brakeMax), steer -1..1.
    public float motorInput;
    public float brakeInput;
    public float steerInput;
    public float handbrakeInput;

    public float motorPerformancePeak = 50f; // top speed, m/s
    public float motorMax = 10f;             // acceleration from standstill, m/s²
    public float brakeMax = 1f;              // full brake input
    public float brakeDeceleration = 15f;    // m/s² at full brake
    public float drag = 0.5f;                // m/s² rolling loss while coasting
    public float steerMax = 35f;             // degrees of wheel angle at steerInput 1
    public float wheelBase = 2.5f;           // m

    // Speed along the car's forward in units of 100 km/h (the game's scale: 1.1 counts as over speed).
    public float currentSpeed;
    // Forward speed in m/s.
    public float speed;
    // Metres travelled since the car was created.
    public float carDistance;

    float steerL, steerR;

    // Wheel angles in degrees wanted by the game's steering (difference to the track heading).
    public void setSteerL(float angle) { steerL = Mathf.DeltaAngle(0f, angle); }
    public void setSteerR(float angle) { steerR = Mathf.DeltaAngle(0f, angle); }

    void FixedUpdate()
    {
        float dt = Time.fixedDeltaTime;
        Rigidbody rb = GetComponent<Rigidbody>();
        // A Rigidbody's velocity may have been set from outside (revive, spawned cop): start from it.
        if (rb != null) speed = Vector3.Dot(rb.velocity, transform.forward);

        float top = Mathf.Max(motorPerformancePeak, 0.01f);
        float accel = Mathf.Clamp01(motorInput) * motorMax * Mathf.Clamp01(1f - speed / top);
        float decel = (Mathf.Max(brakeInput, 0f) + Mathf.Max(handbrakeInput, 0f)) / Mathf.Max(brakeMax, 0.01f) * brakeDeceleration;
        if (motorInput <= 0f) decel += drag;
        speed += accel * dt;
        speed = speed > 0f ? Mathf.Max(0f, speed - decel * dt) : Mathf.Min(0f, speed + decel * dt);

        // Bicycle model: yaw rate = speed * tan(wheel angle) / wheel base.
        float angle = Mathf.Clamp((steerL + steerR) * 0.5f + steerInput * steerMax, -steerMax, steerMax);
        float yaw = speed * Mathf.Tan(angle * Mathf.Deg2Rad) / wheelBase * Mathf.Rad2Deg * dt;
        if (Mathf.Abs(yaw) > Mathf.Abs(angle)) yaw = angle; // never turn past the wanted heading in one step
        transform.Rotate(0f, yaw, 0f, Space.World);

        if (rb != null) rb.velocity = transform.forward * speed;
        else transform.position += transform.forward * (speed * dt);
        carDistance += Mathf.Abs(speed) * dt;
        currentSpeed = speed * 3.6f / 100f;
    }
}
