/*
 * Six boolean combination modes, OR through XNOR, numbered 0 to 5.
 */
using System;
using System.Windows;

namespace FenraNo.Converter
{
	public enum BoolMultiConverterMode
	{
		OR,
		NOR,
		AND,
		NAND,
		XOR,
		XNOR
	}
}
