/*
 * Connector directions: Auto first at zero, then None and four sides.
 */
namespace FenraNo.CustomControls
{
	public enum SiEConnectorDirection
	{
		Auto,
		None,
		Left,
		Right,
		Up,
		Down
	}
}
