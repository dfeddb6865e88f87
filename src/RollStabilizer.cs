using UnityEngine;

public class RollStabilizer : MonoBehaviour
{
    public float stability = 0.3f;

    public float speed = 2f;

    private void FixedUpdate()
    {
        // Up is predicted ahead along the current spin, and torque pulls it back toward world up.
        Vector3 predictedUp = Quaternion.AngleAxis(rigidbody.angularVelocity.magnitude * Mathf.Rad2Deg * this.stability / this.speed, rigidbody.angularVelocity) * transform.up;
        Vector3 torque = Vector3.Cross(predictedUp, Vector3.up);
        rigidbody.AddTorque(torque * this.speed * this.speed);
    }
}
