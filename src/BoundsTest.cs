/*
 * Draws a sphere gizmo at the contact point whenever the two assigned colliders intersect.
 */
using UnityEngine;
using ME;



public class BoundsTest : MonoBehaviour
{
    public MECollider col1;
    public MECollider col2;

    public void OnDrawGizmos()
    {
        var hit = new ME.MEMath.Bounds.HitInfo();
        if (col1.Intersects(col2, out hit))
            Gizmos.DrawSphere(hit.collisionPoint, 1f);
    }
}
