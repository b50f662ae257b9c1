/*
 * Slider states numbered 0 to 3, with Unknown last at 3.
 */
using System.Diagnostics.Contracts;
using System.Windows;
using System.Windows.Media.Animation;
using SiCommon;


namespace FenraNo
{
	public enum SiESliderState
	{
		Started = 0,
		ValueChanged = 1,
		Completed = 2,
		Unknown = 3
	}
}
