/*
 * Three arrow fill strategies: none, flat, and radial glow.
 */
using FenraNo.BackgroundEffect;
using System.Windows;

namespace FenraNo.CustomControls.Shapes
{
	public enum SiEArrowFillStrategy
	{
		None,
		Flat,
		RadialGlow
	}
}
