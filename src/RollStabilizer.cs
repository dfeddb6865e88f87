using UnityEngine;

public class RollStabilizer : MonoBehaviour
{
    public float stability = 0.3f;

    public float speed = 2f;

    private void FixedUpdate()
    {
        // 57.29578 converts radians to degrees. Up is predicted ahead along the current spin, and
        // torque pulls it back toward world up.
        Vector3 predictedUp = Quaternion.AngleAxis(rigidbody.angularVelocity.magnitude * 57.29578f * this.stability / this.speed, rigidbody.angularVelocity) * transform.up;
        Vector3 torque = Vector3.Cross(predictedUp, Vector3.up);
        rigidbody.AddTorque(torque * this.speed * this.speed);
    }
}
