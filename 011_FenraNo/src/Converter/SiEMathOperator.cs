/*
 * The four basic arithmetic operators, numbered 0 to 3 in order.
 */
using System;
using System.Windows;

namespace FenraNo.Converter
{
	public enum SiEMathOperator
	{
		Addition, 
		Subtraction, 
		Division, 
		Multiplication
	}
}
