// Stand-in for the spline library's base spline (works: arc-length positions and iterators; no editor tools).
using UnityEngine;

public abstract class BaseSpline
{
    // Space the points are given in; null means they are already world positions.
    public Transform space;

    public abstract float Length { get; }

    // Position by distance along the spline in the spline's local space.
    public abstract Vector3 GetLocalPosition(float distance);

    public Vector3 GetPosition(float distance)
    {
        Vector3 p = GetLocalPosition(distance);
        return space != null ? space.TransformPoint(p) : p;
    }

    // Distance one Iterate() step advances.
    protected abstract float Step { get; }

    public SplineIterator GetIterator() { return new SplineIterator(this); }

    public class SplineIterator
    {
        readonly BaseSpline spline;
        Transform transform;
        float offset;

        public SplineIterator(BaseSpline spline) { this.spline = spline; transform = spline.space; }

        public void SetTransform(Transform t) { transform = t; }
        public void SetOffset(float distance) { offset = Mathf.Clamp(distance, 0f, spline.Length); }
        public void Iterate() { offset = Mathf.Min(offset + spline.Step, spline.Length); }

        public Vector3 GetPosition()
        {
            Vector3 p = spline.GetLocalPosition(offset);
            return transform != null ? transform.TransformPoint(p) : p;
        }
    }
}
