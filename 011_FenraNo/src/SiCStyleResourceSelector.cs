/*
 * StyleSelector that builds a resource key from up to two property values of the item, then looks
 * up a Style under that key. The values are formatted with StringFormat, which defaults to
 * "{0}{1}". For example, values "Error" and "Small" give the key "ErrorSmall". If no style is
 * found it returns null and logs the key when development logging is on.
 */
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using FenraNo.Diagnostics;

namespace FenraNo
{
	/// <summary>
	/// Selects a Style for item resource.
	/// </summary>
	public class SiCStyleResourceSelector : StyleSelector
	{
		public SiCStyleResourceSelector()
		{
		}

		public string StringFormat
		{
			get;
			set;
		}

		public string PropertyName
		{
			get;
			set;
		}

		public string PropertyName1
		{
			get;
			set;
		}

		public IValueConverter PropertyValueConverter
		{
			get;
			set;
		}

		public IValueConverter Property1ValueConverter
		{
			get;
			set;
		}

		public object DefaultValue
		{
			get;
			set;
		}

		public override System.Windows.Style SelectStyle(object item, System.Windows.DependencyObject container)
		{
			var pStringFormat = StringFormat;
			if (string.IsNullOrEmpty(pStringFormat))
				pStringFormat = "{0}{1}";

			var pResourceKey = string.Format(pStringFormat, GetValue(item, PropertyName, PropertyValueConverter), GetValue(item, PropertyName1, Property1ValueConverter));
			// The null source means only application resources are searched, and the key is a
			// string, so styles must be keyed by string.
			var pStyle = SiCStyleManager.TryFindStyle(pResourceKey, item, null, container);
			if (SiCLogger.IsDevelopmentLoggingEnabled && pStyle == null)
			{
				SiCDebugHelper.DebugWithSource(new SiCCallSiteInfo("SelectStyle", @"d:\svn\prepCheck_Release_V3.0\Sources\Applications\Common\GUI\FenraNo\SiCStyleResourceSelector.cs", 60), "SiCStyleResourceSelector", "Cannot find Resource '{0}'", pResourceKey);
			}
			return pStyle;
		}

		private object GetValue(object item, string propertyName, IValueConverter converter)
		{
			// A null property value is replaced by DefaultValue before conversion. The converter
			// receives the item as its parameter and the invariant culture.
			var pValue = SiCWpfTools.GetValue(item, propertyName) ?? DefaultValue;
			return converter != null ? converter.Convert(pValue, typeof (string), item, CultureInfo.InvariantCulture) : pValue;
		}
	}
}
