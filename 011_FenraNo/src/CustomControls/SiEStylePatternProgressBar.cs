/*
 * Progress bar style patterns: linear and radial pairs with small variants, Bevel at 4, and image
 * patterns at 20 and 21.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Windows.Resources;
using FenraNo.CustomControls.Gamification;

namespace FenraNo.CustomControls
{
	public enum SiEStylePatternProgressBar
	{
		Default = 0,
		DefaultSmall = 1,

		DefaultRadial = 2,
		DefaultRadialSmall = 3,

		Bevel = 4,

		Image = 20,
		ErrorImage = 21
	}
}
