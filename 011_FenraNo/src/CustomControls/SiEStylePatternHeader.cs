/*
 * Header style patterns numbered 0 to 9: each of the first three headers has its sub-header three
 * values higher, window values are 8 and 9, and 7 is unassigned.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;
using System.Windows.Markup;
using FenraNo.Markup;
using FenraNo.Base;
using System.Windows.Automation.Peers;
using SiCommon;
using FenraNo.CustomControls.Gamification;


namespace FenraNo.CustomControls
{
	public enum SiEStylePatternHeader
	{
		HeaderList = 0,
		HeaderTable = 1,
		HeaderSidePanel = 2,

		SubHeaderList = 3,
		SubHeaderTable = 4,
		SubHeaderSidePanel = 5,

		IconHeaderTable = 6,

		HeaderWindow = 8,
		SubHeaderWindow = 9
	}
}
