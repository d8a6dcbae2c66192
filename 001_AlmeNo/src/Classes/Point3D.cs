/*
 * Holds a mutable three-dimensional point with single-precision X, Y and Z coordinates.
 */
namespace AlmeNo.Classes;

internal class Point3D
{
    public float X { get; set; }
    public float Y { get; set; }
    public float Z { get; set; }
}
