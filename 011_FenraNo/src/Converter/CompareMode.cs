/*
 * Four comparison modes: strict and inclusive, less and greater than.
 */
using System;

namespace FenraNo.Converter
{
	public enum CompareMode
	{
		LesserThan,
		GreaterThan,
		LesserThanEqual,
		GreaterThanEqual
	}
}
