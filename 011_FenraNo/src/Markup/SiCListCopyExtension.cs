/*
 * Markup extension that fills the IList produced by the base BindProperty with Item. Any
 * enumerable other than a string is copied element by element. Anything else, a string or null
 * included, is added as one entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;

namespace FenraNo.Markup
{
	public class SiCListCopyExtension : SiCAdapterExtension <DependencyObject , IList >
	{
		public object Item { get; set; }

		public SiCListCopyExtension()
		{}

		public SiCListCopyExtension( object item )
		{
			Item = item;
		}

		protected override object BindProperty( DependencyObject targetObject , DependencyProperty targetProperty , IServiceProvider serviceProvider )
		{
			object result = base.BindProperty( targetObject , targetProperty , serviceProvider );
			IList list = result as IList;

			if (list != null)
			{
				if (Item is System.Collections.IEnumerable && !(Item is string))
				{
					foreach (object i in (Item as System.Collections.IEnumerable))
						list.Add( i );
				}
				else
				{
					list.Add( Item );
				}
			}
			return result;
		}
	}
}
