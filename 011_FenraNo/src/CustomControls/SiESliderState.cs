/*
 * Slider progress states with Unknown at -1; the FenraNo enum of the same name puts Unknown at 3,
 * so casting by number between them does not keep Unknown.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;
using SiCommon;
using FenraNo;
using FenraNo.CustomControls.Controls;
using System.Windows.Automation.Peers;


namespace FenraNo.CustomControls
{
	public enum SiESliderState
	{
		Unknown = -1,
		Started = 0,
		ValueChanged = 1,
		Completed = 2
	}
}
