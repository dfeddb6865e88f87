// Stand-in for the spline library's cubic Bezier spline (works: segments p0,c1,c2,p1,...; lengths by sampling).
using System.Collections.Generic;
using UnityEngine;

public class BezierSpline : BaseSpline
{
    const int Samples = 32;
    readonly Vector3[] pts;
    readonly float[] segStart;   // distance at the start of each segment, plus the total at the end
    readonly float[][] table;    // cumulative length at each sample of each segment

    public BezierSpline(IList<Vector3> points, Transform space = null)
    {
        this.space = space;
        pts = new Vector3[points.Count];
        points.CopyTo(pts, 0);
        int n = SegmentCount;
        segStart = new float[n + 1];
        table = new float[n][];
        for (int s = 0; s < n; s++)
        {
            table[s] = new float[Samples + 1];
            Vector3 prev = Point(s, 0f);
            for (int i = 1; i <= Samples; i++)
            {
                Vector3 p = Point(s, (float)i / Samples);
                table[s][i] = table[s][i - 1] + (p - prev).magnitude;
                prev = p;
            }
            segStart[s + 1] = segStart[s] + table[s][Samples];
        }
    }

    public int SegmentCount { get { return pts.Length < 4 ? 0 : (pts.Length - 1) / 3; } }
    public override float Length { get { return segStart[SegmentCount]; } }
    protected override float Step { get { return SegmentCount == 0 ? 0f : Length / (SegmentCount * Samples); } }

    public int FindSegment(float distance)
    {
        int n = SegmentCount;
        for (int s = 0; s < n - 1; s++)
            if (distance < segStart[s + 1]) return s;
        return Mathf.Max(n - 1, 0);
    }

    // Segment index and curve parameter t for a distance (clamped to the spline).
    void Locate(float distance, out int seg, out float t)
    {
        seg = FindSegment(distance);
        if (SegmentCount == 0) { t = 0f; return; }
        float d = Mathf.Clamp(distance - segStart[seg], 0f, table[seg][Samples]);
        float[] tab = table[seg];
        int i = 1;
        while (i < Samples && tab[i] < d) i++;
        float span = tab[i] - tab[i - 1];
        float f = span > 0f ? (d - tab[i - 1]) / span : 0f;
        t = (i - 1 + f) / Samples;
    }

    Vector3 Point(int s, float t)
    {
        Vector3 a = pts[s * 3], b = pts[s * 3 + 1], c = pts[s * 3 + 2], d = pts[s * 3 + 3];
        float u = 1f - t;
        return a * (u * u * u) + b * (3f * u * u * t) + c * (3f * u * t * t) + d * (t * t * t);
    }

    Vector3 Tangent(int s, float t)
    {
        Vector3 a = pts[s * 3], b = pts[s * 3 + 1], c = pts[s * 3 + 2], d = pts[s * 3 + 3];
        float u = 1f - t;
        Vector3 v = (b - a) * (3f * u * u) + (c - b) * (6f * u * t) + (d - c) * (3f * t * t);
        return v.sqrMagnitude > 0f ? v : d - a;   // a control point on its anchor: use the chord
    }

    public override Vector3 GetLocalPosition(float distance)
    {
        if (SegmentCount == 0) return pts.Length > 0 ? pts[0] : Vector3.zero;
        int s; float t;
        Locate(distance, out s, out t);
        return Point(s, t);
    }

    // Unit tangent (world space when the spline has a transform).
    public Vector3 GetForwardVector(float distance)
    {
        if (SegmentCount == 0) return Vector3.forward;
        int s; float t;
        Locate(distance, out s, out t);
        Vector3 v = Tangent(s, t);
        if (space != null) v = space.TransformDirection(v);
        return v.normalized;
    }
}
