/*
 * Combinable flag values 1, 2 and 4, with None as 0.
 */
using System;
using System.Diagnostics;

namespace FenraNo.Diagnostics
{
	[Flags]
	public enum EPerformanceOptions
	{
		None = 0,
		Time = 1,
		Stopwatch = 2,
		PerformanceCounter = 4
	}
}
