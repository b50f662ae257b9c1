/*
 * Chooses a DataTemplate by building a resource key from up to two property values of the item.
 * SelectTemplate first checks the item against FilterItemType. It then reads each named property
 * through GetValue, which falls back to DefaultValue and can run a converter. The two values are
 * joined with StringFormat, the text is optionally wrapped in a ComponentResourceKey, and the key
 * is handed to SiCDataTemplateManager for lookup. A missing template is logged only when
 * development logging is on.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using JetBrains.Annotations;
using FenraNo.Diagnostics;
using FenraNo.Markup;

namespace FenraNo.DataTemplateSelectors
{
    public class SiCDataTemplateResourceSelector : DataTemplateSelector, SiIDataTemplateSelector
    {
        #region Public Properties/Fields

        /// <summary>
        /// Composite format that takes the first property value as {0} and the second as {1}; when
        /// it is null or empty, "{0}{1}" simply joins them.
        /// </summary>
        public string StringFormat { get; set; }

        /// <summary>
        /// When set, the key becomes a ComponentResourceKey tied to this type's assembly instead of
        /// the plain formatted string.
        /// </summary>
        public System.Type TypeInTargetAssembly { get; set; }

        /// <summary>
        /// Gets or sets the name of the property that is used to determine the Datatemplate key name.
        /// </summary>
        /// <value>The name of the property.</value>
        public string PropertyName { get; set; }

        /// <summary>
        /// Name of the second property, whose value fills {1} in the format.
        /// </summary>
        public string PropertyName1 { get; set; }

        public IValueConverter PropertyValueConverter { get; set; }

        public IValueConverter Property1ValueConverter { get; set; }

        /// <summary>
        /// Gets or sets the default value that is used when the value of the Property is null.
        /// </summary>
        /// <value>The default value.</value>
        public object DefaultValue { get; set; }

        /// <summary>
        /// An item that fails the check against this type gets no template, only null.
        /// </summary>
        public System.Type FilterItemType { get; set; }

        #endregion Public Properties/Fields

        #region Other Methods

        [PublicAPI]
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Delegates to the three-argument overload with no resource selector context.
            return SelectTemplate(item, container, null);
        }

        public DataTemplate SelectTemplate(object item, DependencyObject container, SiIResourceSelectorContext resourceSelectorContext)
        {
            // The filter runs before any property is read, so a rejected item returns null with no
            // lookup and no logging.
            if (!SiCDataTemplateFilterSelector.CheckItemType(item, this.FilterItemType))
                return null;

            string formatString = StringFormat;
            if (string.IsNullOrEmpty(formatString))
                formatString = "{0}{1}";

            // Worked example: with the default format, a first value of "Order" and a second value
            // of null (DefaultValue null), string.Format treats null as empty and the key is
            // "Order".
            object vs = string.Format(formatString, this.GetValue(item,
                                                               this.
                                                                   PropertyName,
                                                               PropertyValueConverter),
                                      this.GetValue(item,
                                                    this.
                                                        PropertyName1,
                                                    Property1ValueConverter));

            if (TypeInTargetAssembly != null)
            {
                // The formatted string becomes the key's ID, so the resource must be declared with
                // a matching ComponentResourceKey.
                vs = new ComponentResourceKey(TypeInTargetAssembly, vs);
            }

            DataTemplate dataTemplate = SiCDataTemplateManager.TryFindDataTemplate(vs, item, resourceSelectorContext, container);

            if (SiCLogger.IsDevelopmentLoggingEnabled && dataTemplate == null)
            {
                SiCDebugHelper.DebugWithSource(new SiCCallSiteInfo(), "SiCDataTemplateResourceSelector", "Cannot find Resource '{0}'", vs);
            }

            return dataTemplate;
        }

        #endregion Other Methods

        #region Private Methods

        private object GetValue(object item, string propertyName, IValueConverter converter)
        {
            // If the check on the named property fails, the converter is skipped and DefaultValue
            // is returned as is.
            if (!SiCDataTemplateFilterSelector.CheckExpandoProperty(item, propertyName))
                return DefaultValue;

            object vs = SiCWpfTools.GetValue(item, propertyName) ?? DefaultValue;

            if (converter != null)
            {
                // The converter receives string as the target type, the whole item as its
                // parameter and the invariant culture, so its output does not vary with the UI
                // culture.
                return converter.Convert(vs, typeof(string), item, CultureInfo.InvariantCulture);
            }

            return vs;
        }

        #endregion Private Methods
    }
}
