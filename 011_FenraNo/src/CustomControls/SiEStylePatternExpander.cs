/*
 * Expander style patterns: base and small pairs from 0 through 5, plus SidePanel at 500 and
 * OnlyContent at 1000.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Resources;
using System.Windows.Automation.Peers;
using FenraNo.CustomControls.Gamification;

namespace FenraNo.CustomControls
{
	public enum SiEStylePatternExpander
	{
		Default = 0,
		DefaultSmall = 1,

		List = 2,
		ListSmall = 3,

		Bevel = 4,
		BevelSmall = 5,

		SidePanel = 500,

		OnlyContent = 1000

	}
}
