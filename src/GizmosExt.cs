/*
 * Draws a solid or wire cube gizmo with a rotation by drawing at the origin under a temporary TRS
 * matrix.
 */
using UnityEngine;

public static class GizmosExt
{
    public static void DrawCube(Vector3 position, Vector3 size, Quaternion rotation, bool wired = false)
    {
        var old = Gizmos.matrix;
        Gizmos.matrix = Matrix4x4.TRS(position, rotation, Vector3.one);
        if (!wired)
        {
            Gizmos.DrawCube(Vector3.zero, size);
        }
        else
        {
            Gizmos.DrawWireCube(Vector3.zero, size);
        }
        // Restoring the previous matrix keeps later gizmos from inheriting this rotation.
        Gizmos.matrix = old;
    }
}
