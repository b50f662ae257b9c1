/*
 * Master-detail header contract that exposes only a typed view of header items.
 */
using System.Windows;
using FenraNo.Collections;

namespace FenraNo.CustomControls
{
	public interface SiIMasterDetailControlHeader
	{
		SiCTypedCollectionViewSource<SiIMasterDetailControlHeaderItem> Items { get; }
	}
}
