/*
 * Declares a Dirty event whose arguments carry a Rect value.
 */
using System;
using System.Windows;


namespace FenraNo.CustomControls
{
	public interface SiIObservableRegion
	{
		event EventHandler<SiCEventArgs<Rect>> Dirty;
	}
}
