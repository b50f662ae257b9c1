using System;

namespace VelleVan.Acquire
{
	/// <summary>
	/// A display of the GUI that the acquisition shows images in; the manager watches its visibility.
	/// </summary>
	public interface SiIAPIImageDisplay
	{
		bool Visible { get; }

		event EventHandler VisibleChanged;
	}
}
