/*
 * Turns a polyline of integer points into points spread along it at a given spacing. In CONSTANT
 * mode it measures every segment to size an output buffer from the total length. It then fills
 * that buffer segment by segment with points from CalculatePoints and yields the filled part as
 * integer points. SPEED has no case, so it yields an empty sequence.
 */
using System.ComponentModel;
using System.Drawing;
using AlmeNo.Classes;

namespace AlmeNo.Calculators;

public static partial class Calculator
{
    public static IEnumerable<Point> GetPointsOnLine(BindingList<Point> points, int spacing, SpacingType spacingType)
    {
        switch (spacingType)
        {
            case SpacingType.CONSTANT:
                float totalPointsLength = 0;
                for (int i = 1; i < points.Count; i++)
                {
                    Point point = points[i];
                    Point lastPoint = points[i - 1];
                    // Euclidean segment length; the same formula is repeated below so that each
                    // segment's point count matches this measurement.
                    float length = MathF.Sqrt(MathF.Pow((point.X - lastPoint.X), 2) + MathF.Pow((point.Y - lastPoint.Y), 2));
                    totalPointsLength += length;
                }

                PointF[] pointsOut = new PointF[(int)(totalPointsLength / spacing)];

                int countOut = 0;
                for (int i = 1; i < points.Count; i++)
                {
                    Point point = points[i];
                    Point lastPoint = points[i - 1];
                    float length = MathF.Sqrt(MathF.Pow((point.X - lastPoint.X), 2) + MathF.Pow((point.Y - lastPoint.Y), 2));
                    // A segment from (0,0) to (30,40) with spacing 10 has length 50 and gets 5
                    // points; each segment's fractional remainder is dropped.
                    int pointCount = (int)(length / spacing);
                    PointF[] pointsToAdd = CalculatePoints(pointCount, point, lastPoint);
                    foreach (PointF pointToAdd in pointsToAdd)
                    {
                        pointsOut[countOut] = pointToAdd;
                        countOut++;
                    }
                }

                foreach (PointF pointOut in pointsOut.Take(countOut))
                {
                    // Casting truncates toward zero, so (2.7, -1.4) becomes (2, -1).
                    yield return new Point((int)pointOut.X, (int)pointOut.Y);
                }

                break;
        }
    }

    private static PointF[] CalculatePoints(int pointCount, Point point, Point lastPoint)
    {
        // The first point lies on lastPoint and each next one 1/pointCount further toward point,
        // which itself starts the next segment.
        PointF[] pointsOut = new PointF[pointCount];
        for (int i = 0; i < pointCount; i++)
        {
            pointsOut[i] = new PointF(
                lastPoint.X + (float)(point.X - lastPoint.X) * i / pointCount,
                lastPoint.Y + (float)(point.Y - lastPoint.Y) * i / pointCount);
        }

        return pointsOut;
    }
}
