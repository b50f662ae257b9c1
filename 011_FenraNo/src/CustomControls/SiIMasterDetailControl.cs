/*
 * Master-detail control contract: typed collection view sources for items and for header items, a
 * header text, and an item count with a flag that controls whether the count is shown.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Timers;
using FenraNo.Base;
using FenraNo.Data;
using FenraNo.Collections;
using FenraNo.Markup;
using SiCommon;
using FenraNo.CustomControls.Gamification;

namespace FenraNo.CustomControls
{
	public interface SiIMasterDetailControl
	{
		SiCTypedCollectionViewSource<SiIMasterDetailControlItem> Items { get; }
		SiCTypedCollectionViewSource<SiIMasterDetailControlHeaderItem> HeaderItems { get; }
		string Header { get; }

		int ItemsCount { get; }
		bool ShowItemsCount { get; }
	}
}
