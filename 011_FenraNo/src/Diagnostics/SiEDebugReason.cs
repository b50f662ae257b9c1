using System.Diagnostics;

namespace FenraNo.Diagnostics
{
	public enum SiEDebugReason
	{
		/// <summary>
		/// Value should be ingored.
		/// </summary>
		Ignore = -1,
		None = 0,
		Trace = 1,
		Debug = 2,
		Info = 3,
		Warning = 4,
		Error = 5,
		Fatal = 6
	}
}
