// Stand-in for the spline library's scene component (works: builds a BezierSpline from local points; no gizmos).
using System.Collections.Generic;
using UnityEngine;

public class BezierSplineComponent : MonoBehaviour
{
    // Local-space points as the scene gives them: p0, c1, c2, p1, c1, c2, p2, ...
    public List<Vector3> points = new List<Vector3>();

    [System.NonSerialized] BezierSpline spline;
    int builtCount = -1;

    // Positions come out in world space through this component's transform (rebuilt for clones or new points).
    public BezierSpline Spline
    {
        get
        {
            if (spline == null || builtCount != points.Count || spline.space != transform)
            {
                spline = new BezierSpline(points, transform);
                builtCount = points.Count;
            }
            return spline;
        }
    }
}
