/*
 * Two minute conversion modes: to time, or to 12-hour form.
 */
using System;
using System.Windows;

namespace FenraNo.Converter
{
	public enum UnitMode
	{
		MinutesToTime,
		MinutesTo12Hours
	}
}
