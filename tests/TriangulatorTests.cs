/*
 * Checks that a Triangulator splits simple polygons into triangles whose combined area equals the
 * polygon's own. It also checks that a self-crossing polygon still returns within five seconds,
 * with fewer triangles than a full triangulation. Areas come from the shoelace formula in Area.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TriangulatorTests
{
    private static float Area(Vector2[] points, params int[] corners)
    {
        float sum = 0;
        // p starts at the last corner, so the closing edge back to the first corner is counted
        // too.
        for (int p = corners.Length - 1, q = 0; q < corners.Length; p = q++)
        {
            sum += points[corners[p]].x * points[corners[q]].y - points[corners[q]].x * points[corners[p]].y;
        }
        // The absolute value makes either winding order give a positive area, e.g.
        // (0,0),(4,0),(4,3) sums to 12, giving 6.
        return Math.Abs(sum / 2);
    }

    [Theory]
    [InlineData(new float[] { 0, 0, 4, 0, 4, 3, 0, 3 })]
    [InlineData(new float[] { 0, 0, 0, 3, 2, 1, 4, 3, 4, 0 })]
    [InlineData(new float[] { 0, 0, 6, 0, 6, 1, 1, 1, 1, 4, 0, 4 })]
    public void TrianglesOfASimplePolygonCoverIt(float[] coordinates)
    {
        Vector2[] points = Enumerable.Range(0, coordinates.Length / 2).Select(i => new Vector2(coordinates[2 * i], coordinates[2 * i + 1])).ToArray();

        int[] triangles = new Triangulator(points).Triangulate();

        // A simple polygon with n corners always yields n−2 triangles, e.g. the six-corner L gives
        // 4 triangles, or 12 indices.
        Assert.Equal(3 * (points.Length - 2), triangles.Length);
        float covered = Enumerable.Range(0, triangles.Length / 3).Sum(t => Area(points, triangles[3 * t], triangles[3 * t + 1], triangles[3 * t + 2]));
        // The areas are compared to three decimal places.
        Assert.Equal(Area(points, Enumerable.Range(0, points.Length).ToArray()), covered, 3);
    }

    [Fact]
    public void ASelfCrossingPolygonEndsWithWhatWasFound()
    {
        Vector2[] bowTie = { new Vector2(0, 0), new Vector2(2, 2), new Vector2(2, 0), new Vector2(0, 2), new Vector2(1, 3), new Vector2(-1, 1) };

        // Running on a task lets a hang fail the test after five seconds instead of stalling the
        // whole run.
        Task<int[]> triangulating = Task.Run(() => new Triangulator(bowTie).Triangulate());

        Assert.True(triangulating.Wait(5000));
        Assert.True(triangulating.Result.Length < 3 * (bowTie.Length - 2));
    }
}
