/*
 * Internal column contract: its current comparer, a settable compared property name, and the
 * binding used for comparison.
 */
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows;
using System.Collections;

namespace FenraNo.CustomControls
{
	internal interface SiIColumnComparer
	{
		IComparer CurrentColumnComparer
		{
			get;
		}

		string ComparePropertyName
		{
			get;
			set;
		}

		BindingBase CompareBindingBase
		{
			get;
		}
	}
}
