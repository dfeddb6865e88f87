/*
 * Turns this object every late update toward a camera, the main one unless another is assigned,
 * either by copying the camera's rotation or by yawing to face it.
 */
using UnityEngine;

public class Billboard : MonoBehaviourExt
{
    public bool lookAt;
    public Transform cam;
    void Start()
    {
        if (cam == null)
        {
            cam = Camera.main.transform;
        }
    }

    void LateUpdate()
    {
        if (cam != null)
        {
            if (lookAt)
            {
                var angle = transform.eulerAngles;
                transform.LookAt(cam);
                // Only the yaw comes from LookAt; pitch and roll stay as they were.
                transform.eulerAngles = new Vector3(angle.x, transform.eulerAngles.y, angle.z);
            }
            else
            {
                transform.rotation = cam.rotation;
            }
        }
    }
}
