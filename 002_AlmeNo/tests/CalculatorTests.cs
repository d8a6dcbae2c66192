/*
 * Checks Calculator's line sampling, Bezier curve building and Bezier sampling by comparing each
 * result, turned into text, with an expected string. Path builds point lists from flat coordinates
 * and the two Text overloads format results.
 */
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using AlmeNo.Calculators;
using AlmeNo.Classes;
using Xunit;

namespace AlmeNo.Tests
{
  /// <summary>
  /// Tests the library's line and Bezier jobs.
  /// </summary>
  public class CalculatorTests
  {
    /// <summary>
    /// Reads flat x,y pairs, so Path(0,0,30,40) gives (0,0) and (30,40); a trailing odd value is
    /// dropped.
    /// </summary>
    private static BindingList<Point> Path(params int[] xy) =>
      new BindingList<Point>(Enumerable.Range(0, xy.Length / 2).Select(i => new Point(xy[2 * i], xy[2 * i + 1])).ToList());

    private static string Text(System.Collections.Generic.IEnumerable<Point> points) =>
      string.Join(" ", points.Select(p => $"({p.X},{p.Y})"));

    /// <summary>
    /// Invariant culture keeps a dot as decimal sign; 0.## prints 60 as 60 and 33.333 as 33.33.
    /// </summary>
    private static string Text(PointF[] points) =>
      string.Join(" ", points.Select(p => string.Format(CultureInfo.InvariantCulture, "({0:0.##},{1:0.##})", p.X, p.Y)));

    /// <summary>
    /// With CONSTANT and spacing 10, the 50-long first segment steps by (6,8).
    /// </summary>
    [Theory]
    [InlineData(10, SpacingType.CONSTANT, "(0,0) (6,8) (12,16) (18,24) (24,32) (30,40) (30,30) (30,20) (30,10)")]
    [InlineData(3, SpacingType.SPEED, "(0,0) (8,10) (15,20) (22,30) (30,40) (30,30) (30,20) (30,10)")]
    public void GetPointsOnLine(int spacing, SpacingType spacingType, string expected)
    {
      Assert.Equal(expected, Text(Calculator.GetPointsOnLine(Path(0, 0, 30, 40, 30, 0), spacing, spacingType)));
    }

    [Fact]
    public void BezierThroughFourPointsIsSampled()
    {
      // This one sampled curve feeds both GetPointsOnBezier checks below.
      PointF[] curve = Calculator.GetBezierPoints(Path(0, 0, 30, 60, 60, 0, 90, 60));

      // Ten samples start and end at the first and last control points.
      Assert.Equal("(0,0) (10,33.33) (20,66.67) (30,60) (40,53.33) (50,6.67) (60,0) (70,-6.67) (80,26.67) (90,60)", Text(curve));
      Assert.Equal("(0,1) (6,20) (12,39) (21,57) (35,55) (43,37) (50,18) (60,1) (73,12) (80,31) (86,50)",
        Text(Calculator.GetPointsOnBezier(curve, 20, SpacingType.CONSTANT)));
      Assert.Equal("(0,0) (10,32) (20,55) (30,60) (40,43) (50,17) (60,0) (70,5) (80,28)",
        Text(Calculator.GetPointsOnBezier(curve, 2, SpacingType.SPEED)));
    }

    [Fact]
    public void BezierThroughThreePointsBendsSmoothlyThroughTheMiddle()
    {
      // The expected curve passes through the middle point (50,50).
      Assert.Equal("(0,0) (16.67,25) (33.33,50) (50,50) (66.67,50) (83.33,25) (100,0)",
        Text(Calculator.GetBezierPoints(Path(0, 0, 50, 50, 100, 0))));
    }
  }
}
