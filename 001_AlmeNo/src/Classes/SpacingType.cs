/*
 * Spacing modes passed to GetPointsOnLine, which only produces points for CONSTANT.
 */
namespace AlmeNo.Classes;

public enum SpacingType
{
    CONSTANT,
    SPEED,
}
