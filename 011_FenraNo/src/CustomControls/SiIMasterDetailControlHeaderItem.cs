/*
 * Base contract for header items, which requires only a Description string.
 */
using System.Windows;
using System.ComponentModel;

namespace FenraNo.CustomControls
{
    public interface SiIMasterDetailControlHeaderItem
    {
		string Description { get; }
    }
}
