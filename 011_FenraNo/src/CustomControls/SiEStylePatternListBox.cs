/*
 * List box style patterns: Default at 0, its small variant at 1, and OnlyContent at 1000, with
 * nothing between.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Windows.Automation.Peers;
using System.Diagnostics.Contracts;
using FenraNo.Data;
using FenraNo.CustomControls.Gamification;

namespace FenraNo.CustomControls
{
	public enum SiEStylePatternListBox
	{
		Default = 0,
		DefaultSmall = 1,

		OnlyContent = 1000
	}
}
