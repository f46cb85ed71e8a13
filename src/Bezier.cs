/*
 * Treats points as a chain of cubic Bézier segments that share endpoints, with segment k using
 * points[3k] through points[3k+3]. Evaluate gives one point on a curve. The sampling methods step
 * t by 0.05 per segment and keep samples by forward z distance or by accumulated turning angle.
 * The loop test part*3 < Length-3 yields floor((n-1)/3) segments, so 7 points give segments 0 and
 * 1, and extra trailing points are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bezier : MonoBehaviour
{
    public Vector3[] points;

    /// <summary>
    /// Uses the cubic Bernstein form: t = 0 returns points[3*segment] and t = 1 returns
    /// points[3*segment+3], so 3*segment+3 must stay inside the array.
    /// </summary>
    public Vector3 Evaluate(int segment, float t)
    {
        var basePoint = segment*3;

        var inv = 1f - t;
        return inv*inv*inv*points[basePoint] + 3f*t*inv*inv*points[basePoint + 1] + 3f*t*t*inv*points[basePoint + 2] + t*t*t*points[basePoint + 3];
    }

    public Vector3[] GetPoints(float minSegment)
    {
        var points = new List<Vector3>();
        // Each segment's start and end are added, so the point shared by two segments appears
        // twice in the result.
        for (var part = 0; part*3 < this.points.Length - 3; part++)
        {
            const float delta = 0.05f;
            points.Add(Evaluate(part, 0f));
            var summ = 0f;
            for (var t = delta; t < 0.95f; t += delta)
            {
                var p2 = Evaluate(part, t);
                var p3 = Evaluate(part, t + delta);
                // Only z progress counts, so sideways curving adds nothing and backward z movement
                // subtracts.
                summ += p3.z - p2.z;
                if (summ > minSegment)
                {
                    points.Add(p3);
                    summ = 0f;
                }
            }
            points.Add(Evaluate(part, 1f));
        }
        return points.ToArray();
    }

    public Vector3[] GetPylonsPoints(float minSegment)
    {
        var points = new List<Vector3>();
        // Starting far above any normal minSegment makes the first sample of the first segment
        // emit at once. dist is never reset per segment, so spacing carries across segment
        // borders, and no endpoints are added.
        var dist = 10000f;

        for (var part = 0; part*3 < this.points.Length - 3; part++)
        {
            const float delta = 0.05f;
            for (var t = delta; t < 0.95f; t += delta)
            {
                var p2 = Evaluate(part, t);
                var p3 = Evaluate(part, t + delta);
                dist += p3.z - p2.z;
                if (dist > minSegment)
                {
                    points.Add(p3);
                    dist = 0f;
                }
            }
        }
        return points.ToArray();
    }

    public delegate void SegmentHandler(Vector3[] points);

    public void EachSegment(float minSegment, SegmentHandler handler)
    {
        var points = new List<Vector3>();
        for (var part = 0; part*3 < this.points.Length - 3; part++)
        {
            const float delta = 0.05f;
            points.Add(Evaluate(part, 0f));
            var angle = 0f;
            var dist = 0f;
            for (var t = delta; t < 0.95f; t += delta)
            {

                var p1 = Evaluate(part, t - delta);
                var p2 = Evaluate(part, t);
                var p3 = Evaluate(part, t + delta);
    
                dist += (p3 - p2).magnitude;
                // Adds the turning at p2 in degrees: 0 on a straight run and larger on bends.
                angle += 180f - Vector3.Angle(p1 - p2, p3 - p2);
    
                // && binds tighter than ||, so a point is emitted after more than 5 degrees of
                // turning once dist exceeds minSegment, or after more than 10 degrees at any
                // distance. A straight segment yields only its two endpoints.
                if (angle > 5f && dist > minSegment || angle > 10f)
                {
                    points.Add(p3);
                    angle = 0f;
                    dist = 0f;
                }
            }
            points.Add(Evaluate(part, 1f));
            // The handler gets one array per segment; the list is then cleared and reused for the
            // next segment.
            handler(points.ToArray());
            points.Clear();
        }
    }

    public Vector3[] GetSpline2(float minSegment)
    {
        var points = new List<Vector3>();
        for (var part = 0; part*3 < this.points.Length - 3; part++)
        {
            const float delta = 0.05f;
            points.Add(Evaluate(part, 0f));
            // Output interleaves positions and unit directions: even indices are points and odd
            // indices the tangent there, taken from the nearest 0.05 chord.
            points.Add((Evaluate(part, 0.05f) - Evaluate(part, 0f)).normalized);
            var angle = 0f;
            var dist = 0f;
            for (var t = delta; t < 0.95f; t += delta)
            {
                var p1 = Evaluate(part, t - delta);
                var p2 = Evaluate(part, t);
                var p3 = Evaluate(part, t + delta);

                dist += (p3 - p2).magnitude;
                angle += 180f - Vector3.Angle(p1 - p2, p3 - p2);

                if (angle > 5f && dist > minSegment || angle > 10f)
                {
                    points.Add(p3);
                    points.Add((p3 - p2).normalized);
                    angle = 0f;
                    dist = 0f;
                }
            }
            points.Add(Evaluate(part, 1f));
            points.Add((Evaluate(part, 1f) - Evaluate(part, 0.95f)).normalized);
        }

        return points.ToArray();
    }

    public Vector3[] GetSpline(float minSegment)
    {
        var points = new List<Vector3>();

        for (var part = 0; part*3 < this.points.Length - 3; part++)
        {
            const float delta = 0.05f;
            points.Add(Evaluate(part, 0f));
            var angle = 0f;
            var dist = 0f;
            for (var t = delta; t < 0.95f; t += delta)
            {
                var p1 = Evaluate(part, t - delta);
                var p2 = Evaluate(part, t);
                var p3 = Evaluate(part, t + delta);

                dist += (p3 - p2).magnitude;
                angle += 180f - Vector3.Angle(p1 - p2, p3 - p2);

                if (angle > 5f && dist > minSegment || angle > 10f)
                {
                    points.Add(p3);
                    angle = 0f;
                    dist = 0f;
                }
            }
            points.Add(Evaluate(part, 1f));
        }
        return points.ToArray();
    }

    public void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // Draws a red reference line along the z axis, from 10 units before the first point to 10
        // units after the last.
        Gizmos.DrawLine(new Vector3(0f, 0f, points[0].z-10f), new Vector3(0f, 0f, points[points.Length - 1].z+10f));
        Gizmos.color = Color.yellow;
        for (var part = 0; part*3 < points.Length - 3; part++)
        {
            const float delta = 0.05f;
            var prevT = 0f;
            for (var t = delta; t < 1f; t += delta)
            {
                Gizmos.DrawLine(Evaluate(part, prevT), Evaluate(part, t));
                prevT += delta;
            }
        }
    }

    public void Clean()
    {
        // The last point keeps its old z; e.g. z 0..100 over 5 points gives steps of 25.
        var dist = (points[points.Length - 1].z - points[0].z)/(points.Length - 1);
        for (var i = 1; i < points.Length; i++)
        {
            // Every point takes the x and y of points[0], so the curve becomes a straight, evenly
            // spaced line along z.
            points[i] = points[i - 1] + new Vector3(0f, 0f, dist);
        }
    }
}
