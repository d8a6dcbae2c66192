namespace AlmeNo.Classes
{
  /// <summary>
  /// Enum of curve types
  /// </summary>
  public enum CurveType
  {
    /// <summary>
    /// Straight segments between consecutive points.
    /// </summary>
    LINE,
    BEZIER
  }

  /// <summary>
  /// Enum of spacing types
  /// </summary>
  public enum SpacingType
  {
    /// <summary>
    /// Points placed at a fixed distance along the path.
    /// </summary>
    CONSTANT,
    SPEED
  }
}
