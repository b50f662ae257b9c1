/*
 * WPF markup extension and value converter that applies one fixed arithmetic operator between the
 * bound value and the converter parameter. A Thickness value is combined side by side with a
 * Thickness parsed from the parameter. A number is combined with the parameter parsed as a double.
 * ConvertBack applies the inverse operator, so a round trip through both returns the starting
 * value. Anything else yields DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace FenraNo.Converter;

public class SiCUniversalMathConverterExtension : MarkupExtension, IValueConverter
{
	/// <summary>
	/// Chosen once in the constructor from the markup argument and never changed.
	/// </summary>
	public SiEMathOperator CurrentMathOperator { get; private set; }

	public SiCUniversalMathConverterExtension(SiEMathOperator currentMathOperator)
	{
		CurrentMathOperator = currentMathOperator;
	}

	private bool IsNumber(object value)
	{
		// Accepts the seven listed integer and double types directly; anything else counts when
		// its text, with commas turned into dots, parses in the invariant culture. Such a numeric
		// string passes here, yet the arithmetic helpers handle only the seven boxed types and
		// return UnsetValue for it.
		bool result = false;
		if (value != null)
		{
			if (value is short || value is int || value is long || value is double || value is ushort || value is uint || value is ulong)
			{
				result = true;
			}
			else if ((double.TryParse(value.ToString().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out var _)))
			{
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// The left operand is unboxed as its own type and promoted to double, so the result is always
	/// a boxed double: an int 5 plus 2.5 gives 7.5. The other three helpers follow the same
	/// pattern.
	/// </summary>
	private object Sum(object leftOperand, double rightOperand)
	{
		object obj = DependencyProperty.UnsetValue;
		if (leftOperand is short)
		{
			obj = (short)leftOperand + rightOperand;
		}
		else if (leftOperand is int)
		{
			obj = (int)leftOperand + rightOperand;
		}
		else if (leftOperand is long)
		{
			obj = (long)leftOperand + rightOperand;
		}
		else if (leftOperand is ushort)
		{
			obj = (ushort)leftOperand + rightOperand;
		}
		else if (leftOperand is uint)
		{
			obj = (uint)leftOperand + rightOperand;
		}
		else if (leftOperand is ulong)
		{
			obj = (ulong)leftOperand + rightOperand;
		}
		else if (leftOperand is double)
		{
			obj = (double)leftOperand + rightOperand;
		}
		return obj;
	}

	private object Subtract(object leftOperand, double rightOperand)
	{
		object obj = DependencyProperty.UnsetValue;
		if (leftOperand is short)
		{
			obj = (short)leftOperand - rightOperand;
		}
		else if (leftOperand is int)
		{
			obj = (int)leftOperand - rightOperand;
		}
		else if (leftOperand is long)
		{
			obj = (long)leftOperand - rightOperand;
		}
		else if (leftOperand is ushort)
		{
			obj = (ushort)leftOperand - rightOperand;
		}
		else if (leftOperand is uint)
		{
			obj = (uint)leftOperand - rightOperand;
		}
		else if (leftOperand is ulong)
		{
			obj = (ulong)leftOperand - rightOperand;
		}
		else if (leftOperand is double)
		{
			obj = (double)leftOperand - rightOperand;
		}
		return obj;
	}

	private object Multiply(object leftOperand, double rightOperand)
	{
		object obj = DependencyProperty.UnsetValue;
		if (leftOperand is short)
		{
			obj = (short)leftOperand * rightOperand;
		}
		else if (leftOperand is int)
		{
			obj = (int)leftOperand * rightOperand;
		}
		else if (leftOperand is long)
		{
			obj = (long)leftOperand * rightOperand;
		}
		else if (leftOperand is ushort)
		{
			obj = (ushort)leftOperand * rightOperand;
		}
		else if (leftOperand is uint)
		{
			obj = (uint)leftOperand * rightOperand;
		}
		else if (leftOperand is ulong)
		{
			obj = (ulong)leftOperand * rightOperand;
		}
		else if (leftOperand is double)
		{
			obj = (double)leftOperand * rightOperand;
		}
		return obj;
	}

	/// <summary>
	/// Division is in double arithmetic, so a zero parameter yields infinity or NaN rather than an
	/// exception.
	/// </summary>
	private object Divide(object leftOperand, double rightOperand)
	{
		object obj = DependencyProperty.UnsetValue;
		if (leftOperand is short)
		{
			obj = (short)leftOperand / rightOperand;
		}
		else if (leftOperand is int)
		{
			obj = (int)leftOperand / rightOperand;
		}
		else if (leftOperand is long)
		{
			obj = (long)leftOperand / rightOperand;
		}
		else if (leftOperand is ushort)
		{
			obj = (ushort)leftOperand / rightOperand;
		}
		else if (leftOperand is uint)
		{
			obj = (uint)leftOperand / rightOperand;
		}
		else if (leftOperand is ulong)
		{
			obj = (ulong)leftOperand / rightOperand;
		}
		else if (leftOperand is double)
		{
			obj = (double)leftOperand / rightOperand;
		}
		return obj;
	}

	public override object ProvideValue(IServiceProvider serviceProvider)
	{
		// Returning itself lets the same instance serve as the binding's converter.
		return this;
	}

	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// Starts as UnsetValue and stays so unless the value is a Thickness, or a number paired
		// with a numeric parameter.
		object obj = DependencyProperty.UnsetValue;
		if (parameter != null)
		{
			// Turned into text so IsNumber tests its string form and the Thickness branch can
			// parse it.
			parameter = parameter.ToString();
		}
		if (value is Thickness)
		{
			ThicknessConverter thicknessConverter = new ThicknessConverter();
			// ThicknessConverter reads one, two or four invariant numbers; for example "1,2,3,4"
			// gives Left 1, Top 2, Right 3, Bottom 4.
			Thickness thickness = (Thickness)thicknessConverter.ConvertFromInvariantString(parameter.ToString());
			// Thickness is a struct, so the unboxed copy is changed and the bound value stays
			// untouched.
			Thickness thickness2 = (Thickness)value;
			switch (CurrentMathOperator)
			{
			// With value 10 on every side and parameter "1,2,3,4", addition gives Left 11, Top 12,
			// Right 13, Bottom 14.
			case SiEMathOperator.Addition:
				thickness2.Bottom += thickness.Bottom;
				thickness2.Left += thickness.Left;
				thickness2.Right += thickness.Right;
				thickness2.Top += thickness.Top;
				break;
			case SiEMathOperator.Subtraction:
				thickness2.Bottom -= thickness.Bottom;
				thickness2.Left -= thickness.Left;
				thickness2.Right -= thickness.Right;
				thickness2.Top -= thickness.Top;
				break;
			case SiEMathOperator.Division:
				thickness2.Bottom /= thickness.Bottom;
				thickness2.Left /= thickness.Left;
				thickness2.Right /= thickness.Right;
				thickness2.Top /= thickness.Top;
				break;
			case SiEMathOperator.Multiplication:
				thickness2.Bottom *= thickness.Bottom;
				thickness2.Left *= thickness.Left;
				thickness2.Right *= thickness.Right;
				thickness2.Top *= thickness.Top;
				break;
			}
			obj = thickness2;
		}
		else if (IsNumber(value) && IsNumber(parameter))
		{
			// The comma replacement lets "1,5" read as 1.5 whatever the binding culture, while
			// "1,000" reads as 1.
			double rightOperand = double.Parse(parameter.ToString().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
			switch (CurrentMathOperator)
			{
			case SiEMathOperator.Addition:
				obj = Sum(value, rightOperand);
				break;
			case SiEMathOperator.Subtraction:
				obj = Subtract(value, rightOperand);
				break;
			case SiEMathOperator.Division:
				obj = Divide(value, rightOperand);
				break;
			case SiEMathOperator.Multiplication:
				obj = Multiply(value, rightOperand);
				break;
			}
		}
		return obj;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		object obj = DependencyProperty.UnsetValue;
		if (value is Thickness)
		{
			ThicknessConverter thicknessConverter = new ThicknessConverter();
			Thickness thickness = (Thickness)thicknessConverter.ConvertFromInvariantString(parameter.ToString());
			Thickness thickness2 = (Thickness)value;
			switch (CurrentMathOperator)
			{
			// Each case undoes its Convert counterpart: an addition of "1,2,3,4" is reversed by
			// subtracting the same sides.
			case SiEMathOperator.Addition:
				thickness2.Bottom -= thickness.Bottom;
				thickness2.Left -= thickness.Left;
				thickness2.Right -= thickness.Right;
				thickness2.Top -= thickness.Top;
				break;
			case SiEMathOperator.Subtraction:
				thickness2.Bottom += thickness.Bottom;
				thickness2.Left += thickness.Left;
				thickness2.Right += thickness.Right;
				thickness2.Top += thickness.Top;
				break;
			case SiEMathOperator.Division:
				thickness2.Bottom *= thickness.Bottom;
				thickness2.Left *= thickness.Left;
				thickness2.Right *= thickness.Right;
				thickness2.Top *= thickness.Top;
				break;
			case SiEMathOperator.Multiplication:
				thickness2.Bottom /= thickness.Bottom;
				thickness2.Left /= thickness.Left;
				thickness2.Right /= thickness.Right;
				thickness2.Top /= thickness.Top;
				break;
			}
			obj = thickness2;
		}
		else if (IsNumber(value) && IsNumber(parameter))
		{
			double rightOperand = double.Parse(parameter.ToString().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
			switch (CurrentMathOperator)
			{
			// Inverse operators again: with Multiplication and parameter 2, Convert maps 4 to 8
			// and ConvertBack maps 8 back to 4.
			case SiEMathOperator.Addition:
				obj = Subtract(value, rightOperand);
				break;
			case SiEMathOperator.Subtraction:
				obj = Sum(value, rightOperand);
				break;
			case SiEMathOperator.Division:
				obj = Multiply(value, rightOperand);
				break;
			case SiEMathOperator.Multiplication:
				obj = Divide(value, rightOperand);
				break;
			}
		}
		return obj;
	}
}
