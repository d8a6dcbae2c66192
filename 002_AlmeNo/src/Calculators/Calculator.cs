/*
 * Turns a polyline or a chain of cubic Bezier segments into a sequence of integer points spaced
 * along it. GetBezierPoints fits a smooth curve through the user's points:
 * GetControlPointsForBezier solves a linear system for spline points, and these are expanded into
 * a 3n+1 Bezier array that GetPointsOnBezier then samples. CONSTANT spacing keeps a fixed distance
 * between emitted points by flattening a Bezier into a polyline and walking it with
 * GetPointsOnLine. SPEED spacing puts a fixed count of points on every segment, so the gaps grow
 * with segment length. The point methods are lazy iterators, so nothing runs until the result is
 * enumerated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using AlmeNo.Classes;

namespace AlmeNo.Calculators
{
  /// <summary>
  /// Calculator of points for the path
  /// </summary>
  public static class Calculator
  {
    /// <summary>
    /// Get the points for a given line
    /// </summary>
    /// <param name="points">Given line</param>
    /// <param name="spacing">Spacing between points</param>
    /// <param name="spacingType">Type of spacing</param>
    /// <returns>Enumerable list of points</returns>
    public static IEnumerable<Point> GetPointsOnLine(BindingList<Point> points, int spacing, SpacingType spacingType)
    {
      // The start point is emitted first; points[1] below needs at least two input points.
      yield return points.First();

      // currentSpace is the distance still to travel before the next emitted point, and it carries
      // across segment boundaries.
      double currentSpace = spacing;
      Point lastPoint = points[0];
      Point nextPoint = points[1];
      int index = 2;

      switch (spacingType)
      {
        case SpacingType.CONSTANT:
          // Neither case falls through to the next: each loop is left only by yield break.
          while (true)
          {
            Point point = new Point();
            double distance;
            while (true)
            {
              distance = Math.Sqrt(Math.Pow(nextPoint.X - lastPoint.X, 2) + Math.Pow(nextPoint.Y - lastPoint.Y, 2));

              // If the remaining space fits inside the current segment, a point is placed in it;
              // otherwise the segment's length is used up and the walk moves to the next segment,
              // ending when none is left, so the last input point is not added as such.
              if (currentSpace < distance)
              {
                break;
              }
              else if (points.Count > index)
              {
                lastPoint = points[index - 1];
                nextPoint = points[index];
                index++;
                currentSpace -= distance;
              }
              else
              {
                yield break;
              }
            }

            // Example: from (0,0) toward (10,0) with spacing 4, ratio 0.4 gives (4,0); the next
            // walk starts there and gives (8,0); the remaining 2 units are too short, so the walk
            // ends.
            double ratio = currentSpace / distance;

            point.X = Convert.ToInt32((1 - ratio) * lastPoint.X + ratio * nextPoint.X);
            point.Y = Convert.ToInt32((1 - ratio) * lastPoint.Y + ratio * nextPoint.Y);
            yield return point;
            // Restarting from the rounded emitted point measures the next spacing from where the
            // previous point actually landed.
            lastPoint = point;
            currentSpace = spacing;
          }
        case SpacingType.SPEED:
          while (true)
          {
            Point point = new Point();
            double distance = Math.Sqrt(Math.Pow(nextPoint.X - lastPoint.X, 2) + Math.Pow(nextPoint.Y - lastPoint.Y, 2));
            double part = distance / (spacing + 1);

            for (int i = 0; i < spacing; i++)
            {
              // ratio works out to (i+1)/(spacing+1), so spacing 4 on (0,0)-(10,0) yields x = 2,
              // 4, 6, 8.
              double ratio = part * (i + 1) / distance;
              point.X = Convert.ToInt32((1 - ratio) * lastPoint.X + ratio * nextPoint.X);
              point.Y = Convert.ToInt32((1 - ratio) * lastPoint.Y + ratio * nextPoint.Y);
              yield return point;
            }

            if (points.Count > index)
            {
              lastPoint = points[index - 1];
              nextPoint = points[index];
              index++;
              // The joint shared by two segments is emitted after the first segment's interior
              // points; the final input point is not emitted.
              yield return lastPoint;
            }
            else
            {
              yield break;
            }
          }
      }
    }

    /// <summary>
    /// Get the points for a given bezier curve
    /// </summary>
    /// <param name="bezierPoints">Given array of points that fit the bezier curve</param>
    /// <param name="spacing">Spacing between points</param>
    /// <param name="spacingType">Type of spacing</param>
    /// <returns>Enumerable list of point</returns>
    internal static IEnumerable<Point> GetPointsOnBezier(PointF[] bezierPoints, int spacing, SpacingType spacingType)
    {
      switch (spacingType)
      {
        case SpacingType.CONSTANT:
          // The Bezier chain is flattened into short straight pieces with flatness 0.1 so the
          // constant-distance walk can run on a polyline; the matrix also shifts every point by
          // one unit in Y.
          var path = new System.Drawing.Drawing2D.GraphicsPath();
          path.AddBeziers(bezierPoints);
          var graphicsMatrix = new System.Drawing.Drawing2D.Matrix();
          graphicsMatrix.Translate(0, 1);
          path.Flatten(graphicsMatrix, 0.1f);
          graphicsMatrix.Dispose();

          // Flattened coordinates are rounded to whole pixels to match the Point input of
          // GetPointsOnLine.
          var points = new BindingList<Point>();
          foreach (var point in path.PathPoints)
          {
            points.Add(Point.Round(point));
          }
          path.Dispose();

          return GetPointsOnLine(points, spacing, spacingType);
        case SpacingType.SPEED:
          return GetPointsOnBezier(bezierPoints, spacing);
      }
      // Reached only for a SpacingType value outside the two handled cases.
      return null;
    }

    /// <summary>
    /// Get the points for a given bezier curve
    /// </summary>
    /// <param name="points">Given array of points that fit the bezier curve</param>
    /// <param name="spacing">Spacing between points</param>
    /// <returns>Enumerable list of point</returns>
    internal static IEnumerable<Point> GetPointsOnBezier(PointF[] points, int spacing)
    {
      yield return Point.Round(points.First());

      Point lastPoint = Point.Round(points[0]);
      Point controlPoint1 = Point.Round(points[1]);
      Point controlPoint2 = Point.Round(points[2]);
      Point nextPoint = Point.Round(points[3]);
      int index = 4;
      // ratio is the step in the curve parameter t: spacing 3 gives t = 0.25, 0.5, 0.75 in each
      // segment, never 0 or 1.
      double ratio = 1.0 / (Convert.ToDouble(spacing) + 1);
      while (true)
      {
        Point point = new Point();
        for (int i = 0; i < spacing; i++)
        {
          double t = ratio * (i + 1);
          // Cubic Bernstein form of the segment; its four points were rounded to integers before
          // evaluation.
          point.X = Convert.ToInt32(
            Math.Pow((1 - t), 3) * lastPoint.X
            + 3 * t * Math.Pow(1 - t, 2) * controlPoint1.X
            + 3 * t * t * (1 - t) * controlPoint2.X
            + t * t * t * nextPoint.X);
          point.Y = Convert.ToInt32(
            Math.Pow(1 - t, 3) * lastPoint.Y
            + 3 * t * Math.Pow(1 - t, 2) * controlPoint1.Y
            + 3 * t * t * (1 - t) * controlPoint2.Y
            + t * t * t * nextPoint.Y);
          yield return point;
        }

        // Segments share endpoints, so the next one starts at points[index-1] and takes three new
        // points; this expects a length of 3k+1, as GetBezierPoints builds.
        if (points.Length > index)
        {
          lastPoint = Point.Round(points[index - 1]);
          controlPoint1 = Point.Round(points[index]);
          controlPoint2 = Point.Round(points[index + 1]);
          nextPoint = Point.Round(points[index + 2]);
          index += 3;
          yield return lastPoint;
        }
        else
        {
          yield break;
        }
      }
    }


    /// <summary>
    /// Builds Bezier segments passing through every input point: segment k runs from point k to
    /// point k+1, with inner control points at one and two thirds between neighbouring solved
    /// spline points, using the first and last input points at the ends. n points give 3(n-1)+1
    /// entries, and at least three are needed because controlPoints[0] is read.
    /// </summary>
    internal static PointF[] GetBezierPoints(BindingList<Point> listOfPoints)
    {
      int listLength = listOfPoints.Count;
      var controlPoints = GetControlPointsForBezier(listOfPoints);
      var bezierCurveArray = new PointF[controlPoints.Length * 3 + 4];

      int bezierCurveArrayPos = 3;

      // Example with (0,0), (4,4), (8,0) and solved point (4,6): the array is (0,0), (1.33,2),
      // (2.67,4), (4,4), (5.33,4), (6.67,2), (8,0).
      bezierCurveArray[0] = listOfPoints[0];
      bezierCurveArray[1] = GetFirstThirdPoint(listOfPoints[0], controlPoints[0]);
      bezierCurveArray[2] = GetSecondThirdPoint(listOfPoints[0], controlPoints[0]);

      for (int i = 1; i < controlPoints.Length; i++)
      {
        bezierCurveArray[bezierCurveArrayPos] = listOfPoints[i];
        bezierCurveArrayPos++;
        bezierCurveArray[bezierCurveArrayPos] = GetFirstThirdPoint(controlPoints[i - 1], controlPoints[i]);
        bezierCurveArrayPos++;
        bezierCurveArray[bezierCurveArrayPos] = GetSecondThirdPoint(controlPoints[i - 1], controlPoints[i]);
        bezierCurveArrayPos++;
      }

      // listLength - 2 is the joint where the final segment begins.
      bezierCurveArray[bezierCurveArrayPos] = listOfPoints[listLength - 2];
      bezierCurveArrayPos++;
      bezierCurveArray[bezierCurveArrayPos] = GetFirstThirdPoint(controlPoints[controlPoints.Length - 1], listOfPoints[listLength - 1]);
      bezierCurveArrayPos++;
      bezierCurveArray[bezierCurveArrayPos] = GetSecondThirdPoint(controlPoints[controlPoints.Length - 1], listOfPoints[listLength - 1]);
      bezierCurveArrayPos++;
      bezierCurveArray[bezierCurveArrayPos] = listOfPoints[listLength - 1];

      return bezierCurveArray;
    }

    #region Bezier specific calculation methods

    /// <summary>
    /// Solves B[k-1] + 4B[k] + B[k+1] = 6P[k+1] for the n-2 inner spline points, with P0 and the
    /// last point known at the ends and moved to the right side. The first index is the column and
    /// the second the equation: columns 0..n-3 hold coefficients, column n-2 the X right side and
    /// column n-1 the Y right side, so both coordinates are solved together.
    /// </summary>
    private static PointF[] GetControlPointsForBezier(BindingList<Point> listOfPoints)
    {
      PointF[] controlPointsArray = new PointF[listOfPoints.Count - 2];

      int numberOfControlPoints = listOfPoints.Count - 2;
      int numberOfIterations = listOfPoints.Count;

      double[,] helpSquareArray = new double[numberOfIterations, numberOfControlPoints];

      for (int i = 0; i < numberOfControlPoints; i++)
      {
        for (int j = 0; j < numberOfIterations; j++)
        {
          if (j == i)
          {
            helpSquareArray[j, i] = 4;
            if (j - 1 >= 0)
            {
              helpSquareArray[j - 1, i] = 1;
            }
            // For the last equation j+1 is the X column; this 1 is overwritten later in the same
            // pass when j reaches that column, so the order of these checks matters.
            helpSquareArray[j + 1, i] = 1;
          }

          if (j == numberOfIterations - 2) // x array
          {
            if (i == 0)
            {
              // The first equation subtracts P0; with only one equation it also subtracts the last
              // point, since both neighbours are known.
              helpSquareArray[j, i] = 6 * listOfPoints[1].X - listOfPoints[0].X - (numberOfControlPoints == 1 ? listOfPoints[2].X : 0);
            }
            else if (i == numberOfControlPoints - 1)
            {
              helpSquareArray[j, i] = 6 * listOfPoints[numberOfIterations - 2].X - listOfPoints[numberOfIterations - 1].X;
            }
            else
            {
              helpSquareArray[j, i] = 6 * listOfPoints[i + 1].X;
            }
          }

          if (j == numberOfIterations - 1) // y array
          {
            if (i == 0)
            {
              helpSquareArray[j, i] = 6 * listOfPoints[1].Y - listOfPoints[0].Y - (numberOfControlPoints == 1 ? listOfPoints[2].Y : 0);
            }
            else if (i == numberOfControlPoints - 1)
            {
              helpSquareArray[j, i] = 6 * listOfPoints[numberOfIterations - 2].Y - listOfPoints[numberOfIterations - 1].Y;
            }
            else
            {
              helpSquareArray[j, i] = 6 * listOfPoints[i + 1].Y;
            }
          }
        }
      }

      // Gauss-Jordan elimination, carrying both right-side columns along.
      for (int i = 0; i < numberOfControlPoints; i++)
      {
        #region Get pivot
        int pivot = i;
        // Looks from equation i onward for a nonzero coefficient in column i; if there is none,
        // that column is skipped.
        while (pivot < numberOfControlPoints && helpSquareArray[i, pivot] == 0)
        {
          pivot++;
        }

        if (pivot == numberOfControlPoints)
        {
          continue;
        }
        #endregion

        #region Swapping columns between i and pivot
        if (pivot != i)
        {
          // This exchanges equations i and pivot (the second index) from column i on; earlier
          // columns are already zero in both.
          for (int row = i; row < numberOfIterations; row++)
          {
            var valueAtPos = helpSquareArray[row, i];
            helpSquareArray[row, i] = helpSquareArray[row, pivot];
            helpSquareArray[row, pivot] = valueAtPos;
          }
        }
        #endregion

        #region Making current row equal 1
        // Dividing equation i by its diagonal coefficient makes that coefficient 1.
        double iRowValueAtPos = helpSquareArray[i, i];
        for (int row = i; row < numberOfIterations; row++)
        {
          helpSquareArray[row, i] = helpSquareArray[row, i] / iRowValueAtPos;
        }
        #endregion

        #region Make all other rows equal 0
        for (int row = 0; row < numberOfControlPoints; row++)
        {
          if (row == i)
          {
            continue;
          }

          // Subtracting this multiple of equation i leaves 0 in column i of every other equation,
          // so at the end each equation holds one unknown with coefficient 1 and its X and Y
          // values.
          double valueAtPos = helpSquareArray[i, row];

          for (int j = i; j < numberOfIterations; j++)
          {
            helpSquareArray[j, row] = helpSquareArray[j, row] - valueAtPos * helpSquareArray[j, i];
          }
        }
        #endregion
      }

      // There still are 0s underneath rows but they don't matter because they are not needed for the given answers
      for (int j = 0; j < numberOfControlPoints; j++)
      {
        // Example with (0,0), (4,4), (8,0): the single equation 4B0 = 6P1 - P0 - P2 gives B0 =
        // (4,6).
        controlPointsArray[j] = new PointF(Convert.ToSingle(helpSquareArray[numberOfIterations - 2, j]), Convert.ToSingle(helpSquareArray[numberOfIterations - 1, j]));
      }

      return controlPointsArray;
    }

    private static PointF GetFirstThirdPoint(PointF p1, PointF p2)
    {
      // Point one third of the way from p1 to p2: (0,0) and (3,6) give (1,2).
      return new PointF() { X = p1.X + ((p2.X - p1.X) / 3), Y = p1.Y + ((p2.Y - p1.Y) / 3) };
    }

    private static PointF GetSecondThirdPoint(PointF p1, PointF p2)
    {
      // Point two thirds of the way: (0,0) and (3,6) give (2,4).
      return new PointF() { X = p1.X + ((p2.X - p1.X) / 3) * 2, Y = p1.Y + ((p2.Y - p1.Y) / 3) * 2 };
    }
    #endregion
  }
}
