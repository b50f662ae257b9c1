/*
 * Declares the internal handler signature that receives SiCQueryVisibleEventArgs.
 */
using System.Windows;

namespace FenraNo.Behaviors
{
	internal delegate void SiCQueryVisibleEventHandler(object sender, SiCQueryVisibleEventArgs e);
}
