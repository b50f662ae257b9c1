/*
 * Log levels in order, from Off at 0 up to Fatal at 6.
 */
using System.Diagnostics;

namespace FenraNo.Diagnostics
{
	public enum SiELogLevel
	{
		Off,
		Trace,
		Debug,
		Info,
		Warning,
		Error,
		Fatal
	}
}
