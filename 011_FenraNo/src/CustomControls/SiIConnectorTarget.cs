/*
 * A connector target exposes a settable connector point and direction.
 */
using System.Windows;

namespace FenraNo.CustomControls
{
	public interface SiIConnectorTarget
	{
		SiEConnectorDirection ConnectorDirection { get; set; }
		Point ConnectorPoint { get; set; }
	}
}
