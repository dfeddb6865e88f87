/*
 * Frees a hinged object when a car or a traffic vehicle hits it, or when called from the context
 * menu. Detaching removes the hinge and destroys the MobCar's target object. It also marks that
 * MobCar dead and turns off its light. When a car caused the hit, the body is launched along the
 * MobCar's facing at its speed.
 */
using System;
using UnityEngine;

public class CarCollideJoint : MonoBehaviour
{
    private void Start()
    {
    }

    [ContextMenu("detach phys")]
    public void Detach()
    {
        this.DetachFromJoint(null);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Car"))
        {
            this.DetachFromJoint(collision.gameObject);
            return;
        }
        if (collision.gameObject.layer == LayerMask.NameToLayer("MobLayer"))
        {
            this.DetachFromJoint(null);
        }
    }

    private void DetachFromJoint(GameObject other = null)
    {
        HingeJoint joint = GetComponent<HingeJoint>();
        if (joint == null)
        {
            // Once the hinge is gone, later hits do nothing.
            return;
        }
        joint.breakForce = 0f;
        UnityEngine.Object.Destroy(joint);
        MobCar mobCar = GetComponent<MobCar>();
        if (mobCar != null && mobCar.target != null)
        {
            UnityEngine.Object.Destroy(mobCar.target.gameObject);
            mobCar.target = null;
        }
        if (other != null && mobCar != null)
        {
            // Only a car-layer hit passes a GameObject, so only it sets the launch velocity.
            rigidbody.velocity = mobCar.transform.forward * mobCar.m_speed;
        }
        if (mobCar != null)
        {
            mobCar.isAlive = false;
            mobCar.disableLight();
        }
    }
}
