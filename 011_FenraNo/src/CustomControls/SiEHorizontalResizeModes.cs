using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using FenraNo.BackgroundEffect;
using System.Windows.Ink;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using System.Windows.Interactivity;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Windows.Automation.Peers;
using SiCommon;
using FenraNo.Base;
using FenraNo.Data;
using FenraNo;



namespace FenraNo.CustomControls
{
	/// <summary>
	/// Defines the different modes that are available for resizing a control in a horizontal way.
	/// The mode None restrain the control to be resized horizontaly at all.
	/// </summary>
	[Flags]
	public enum SiEHorizontalResizeModes
	{
		None = 0,
		Left = 1,
		Right = 2,
		LeftAndRight = Left|Right
	}
}
