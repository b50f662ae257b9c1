/*
 * Toggle button style patterns in base and small pairs (0/1, 2/3, 4/5, 8/9), plus ArrowLook at 10
 * and OnlyContent at 1000, followed by the container pattern enum.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using System.Windows.Ink;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using System.Windows.Interactivity;
using System.Windows.Interop;
using System.Collections.Generic;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Windows.Automation.Peers;
using SiCommon;
using FenraNo.CustomControls.Gamification;

namespace FenraNo.CustomControls
{
	public enum SiEStylePatternToggleButton
	{
		Default = 0,
		DefaultSmall = 1,

		List = 2,
		ListSmall = 3,

		Bevel = 4,
		BevelSmall = 5,
		BevelOnChecked = 8,
		BevelOnCheckedSmall = 9,

		ArrowLook = 10,

		OnlyContent = 1000
	}

	public enum SiEStylePatternToggleButtonContainer
	{
		/// <summary>
		/// Is GlassAndArrowLook
		/// </summary>
		Default = 1,
		/// <summary>
		/// Default and GlassAndArrowLook share the value 1, so they compare equal, and turning the
		/// value into text may yield either name.
		/// </summary>
		GlassAndArrowLook = 1,
		OnlyArrowLook = 2
	}
}
