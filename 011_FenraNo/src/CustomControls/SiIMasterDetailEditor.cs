/*
 * Master-detail editor contract: a title, whether the master and detail parts can collapse, their
 * current control data contexts, an item template selector for each side, and flags for showing
 * masters and details.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Timers;
using FenraNo.Base;
using FenraNo.Data;
using FenraNo.Collections;

namespace FenraNo.CustomControls
{
    public interface SiIMasterDetailEditor
    {
		string Title { get; }
		bool IsMasterCollapsible { get; }
		bool IsDetailCollapsible { get; }

		SiIMasterDetailControl CurrentMasterControlDataContext { get; }
		SiIMasterDetailControl CurrentDetailControlDataContext { get; }

		DataTemplateSelector MasterItemTemplateSelector { get; }
		DataTemplateSelector DetailItemTemplateSelector { get; }

		bool ShowMasters { get; }
		bool ShowDetails { get; }
    }
}
