using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FenraNo
{
	public enum EElementBindingSource
	{
		Default,
		Template,
		LogicalTree,
		VisualTree,
		RenderTarget
	}

	public delegate void SiCEnumElementHandler<TParam>(DependencyObject parent, DependencyObject child, TParam parameter, ref bool branchHandled);

#if FENRANO_DATATYPES_ACTIVATIONTRIGGER // a second SiEActivationTrigger; the one in use is in SiCKeyGesture.cs
	public enum SiEActivationTrigger
	{
		Normal,
		Pressed,
		Released
	}
#endif

	public enum SiEAnimateOptions
	{
		NoAnimation,
		AnimateByUser,
		Animate
	}

	public enum SiEConfigScope
	{
		System,
		User
	}

	public enum SiEConfigSection
	{
		RememberedAnswers,
		MainWindow,
		LiveView,
		ToolAid,
		Usability,
		ConnectPortal,
		SmileDesignView,
		Debug,
		GridSettings
	}

	public enum SiEDockAlignment
	{
		Moveable,
		Fixed,
		MoveableOnBoundedExtension
	}

	public enum SiEDockArea
	{
		Center,
		Fill,
		Top,
		Bottom,
		Left,
		Right
	}
    
	[Flags]
	public enum SiEInvalidateFlags
	{
		None = 0,
		Visual = 1,
		Arrange = 2,
		Measure = 4,
		All = Visual | Arrange | Measure
	}

	public enum SiERectPosition
	{
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}

	public enum SiEConnectorMode
	{
		ArrowInnerRect,
		ArrowOuterRect
	}

	public interface SiIConfigurationHelper
	{
		bool GetConfigBool(SiEConfigScope scope, SiEConfigSection section, string key, bool defaultValue, bool useCache = true);
		void SetConfigBool(SiEConfigScope scope, SiEConfigSection section, string key, bool value);

		int GetConfigInt(SiEConfigScope scope, SiEConfigSection section, string key, int defaultValue, bool useCache = true);
		void SetConfigInt(SiEConfigScope scope, SiEConfigSection section, string key, int value);

		string GetConfigString(SiEConfigScope scope, SiEConfigSection section, string key, string defaultValue, bool useCache = true);
		void SetConfigString(SiEConfigScope scope, SiEConfigSection section, string key, string value);
	}

	public interface SiICustomColumnComparer : IComparer
	{
		ListSortDirection SortDirection
		{
			get;
			set;
		}

		string SortMemberPath
		{
			get;
			set;
		}
	}

	public interface SiIFrameworkElementUnloaded
	{
		bool IsUnloaded
		{
			get;
		}
	}

	public interface SiIGroupComparer
	{
		int? CompareGroupItems(object x, object y, int level);
	}

	public interface SiIHitTestCallback
	{
		event EventHandler<SiCHitTestEventArgs> HitTestRequired;
	}
}

namespace FenraNo.Arc
{
	public enum SiEArcPosition
	{
		Default,
		Arc,
		Center,
		Ignore
	}

	public interface SiIArc
	{
		SiEArcPosition DefaultArcPosition { get; }
		void UpdateActualArcSegment();
	}
}
