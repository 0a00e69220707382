/*
 * Two tangent sides with default numbering: Left is 0 and Right is 1.
 */
namespace CurveExtended
{
	public enum TangentDirection
	{
		Left,
		Right
	}
}
