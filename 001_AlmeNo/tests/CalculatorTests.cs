/*
 * Tests the line calculator of the program through its public GetPointsOnLine.
 */
using System.ComponentModel;
using System.Drawing;
using AlmeNo.Calculators;
using AlmeNo.Classes;
using Xunit;

namespace AlmeNo.Tests;

public class CalculatorTests
{
    private static string Run(int spacing, params Point[] points) =>
        string.Join(" ", Calculator.GetPointsOnLine(new BindingList<Point>(points), spacing, SpacingType.CONSTANT).Select(p => $"({p.X},{p.Y})"));

    [Fact]
    public void ConstantSpacingSpreadsPointsAlongEachSegment()
    {
        Assert.Equal("(0,0) (6,8) (12,16) (18,24) (24,32) (30,40) (30,30) (30,20) (30,10)",
            Run(10, new Point(0, 0), new Point(30, 40), new Point(30, 0)));
        // Each segment drops its remainder, so fewer points come out than the total length allows.
        Assert.Equal("(0,0) (15,0)", Run(10, new Point(0, 0), new Point(15, 0), new Point(30, 0)));
    }

    [Fact]
    public void SegmentShorterThanSpacingGivesNoPoints()
    {
        Assert.Equal("(5,0) (15,0)", Run(10, new Point(0, 0), new Point(5, 0), new Point(25, 0)));
    }
}
