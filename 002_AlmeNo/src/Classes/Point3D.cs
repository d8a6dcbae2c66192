/*
 * Holds three mutable float coordinates; no other behaviour is defined.
 */
namespace AlmeNo.Classes
{
  internal class Point3D
  {
    public float X { get; set; }
    public float Y { get; set; }
    public float Z { get; set; }
  }
}
