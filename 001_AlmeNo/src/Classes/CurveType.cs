/*
 * Enumerates two curve kinds, LINE and BEZIER, with underlying values zero and one.
 */
namespace AlmeNo.Classes;

public enum CurveType
{
    LINE,
    BEZIER,
}
