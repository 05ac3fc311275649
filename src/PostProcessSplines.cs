using UnityEngine;

/// <summary>
/// Spline helpers for motion paths.
/// </summary>
public class PostProcessSplines
{
    /// <summary>
    /// A Catmull-Rom spline through every point, with segments points per stretch between two
    /// control points (the first of them the control point itself), ending on the last point. The
    /// end stretches use their own end point as the missing outer control point. For example 5
    /// points and 6 segments give 4 * 6 + 1 = 25 points.
    /// </summary>
    public static Vector3[] CatmullRom(Vector3[] points, int segments)
    {
        if (points == null || points.Length == 0)
        {
            return new Vector3[0];
        }
        if (points.Length == 1 || segments < 1)
        {
            return (Vector3[])points.Clone();
        }
        int n = points.Length;
        Vector3[] result = new Vector3[(n - 1) * segments + 1];
        int k = 0;
        for (int i = 0; i < n - 1; i++)
        {
            Vector3 p0 = points[i == 0 ? 0 : i - 1];
            Vector3 p1 = points[i];
            Vector3 p2 = points[i + 1];
            Vector3 p3 = points[i + 2 < n ? i + 2 : n - 1];
            for (int j = 0; j < segments; j++)
            {
                result[k++] = Point(p0, p1, p2, p3, (float)j / segments);
            }
        }
        result[k] = points[n - 1];
        return result;
    }

    /// <summary>
    /// The point at t (0 gives p1, 1 gives p2) of the uniform Catmull-Rom curve through p1 and p2.
    /// </summary>
    public static Vector3 Point(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        float t2 = t * t;
        float t3 = t2 * t;
        return 0.5f * ((2f * p1)
            + (-p0 + p2) * t
            + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2
            + (-p0 + 3f * p1 - 3f * p2 + p3) * t3);
    }
}
