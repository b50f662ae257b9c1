/*
 * Text box style patterns: base and small pairs at 0/1, 2/3 and 4/5, then OnlyContent at 1000 and
 * Search at 2000.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using System.Windows.Resources;
using System.Windows.Automation.Peers;
using FenraNo.Gamification;
using FenraNo.Base;
using FenraNo.CustomControls.Gamification;

namespace FenraNo.CustomControls
{
	public enum SiEStylePatternTextBox
	{
		Default = 0,
		DefaultSmall = 1,

		List = 2,
		ListSmall = 3,

		Bevel = 4,
		BevelSmall = 5,

		OnlyContent = 1000,

		Search = 2000
	}
}
