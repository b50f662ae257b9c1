/*
 * Chooses a data template for an item by reading one property value and testing it against a list
 * of filter values, much like a trigger. SelectTemplate first rejects items of the wrong type and
 * ExpandoObjects that lack the property. It then walks FilterValues in order: Regex entries are
 * matched against the value's text, and other entries are converted to the value's type and
 * compared for equality. The first entry that matches resolves and returns DataTemplate. With no
 * match, or when FilterValues was never accessed, the result is null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;
using FenraNo.Markup;

namespace FenraNo.DataTemplateSelectors
{
    /// <summary>
    /// Dieser Selector prüft auf Property-Werte, die die Objekte haben. Abildlich so, wie bei einem VisualTrigger. Wird eine Filtereigenschaft gefunden, 
    /// wird das <see cref="DataTemplate"/> geliefert.
    /// <remarks>
    /// Es muss mindestens eine Filter-Eigenschaft angegeben werden, ansonsten wird null geliefert
    /// </remarks>
    /// </summary>
    [ContentProperty("FilterValues")]
    public class SiCDataTemplateFilterSelector : DataTemplateSelector, SiIDataTemplateSelector
    {
        #region Felder

        /// <summary>
        /// Created lazily by the FilterValues getter; while it is still null, SelectTemplate
        /// returns null for every item.
        /// </summary>
        private ArrayList filterValues;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Erzeugt einen neuen <see cref="SiCDataTemplateFilterSelector"/>
        /// </summary>
        public SiCDataTemplateFilterSelector()
        {
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Liefert oder setzt die Vorlage
        /// </summary>
        public object DataTemplate { get; set; }

        /// <summary>
        /// Liefert oder setzt den Namen der Eigenschaft. 
        /// </summary>
        /// <example>Ein Binding per Pfad</example>
        public string PropertyName { get; set; }

        /// <summary>
        /// Liefert oder setzt den Konverter, der auf die Property angewandt wird
        /// </summary>
        public IValueConverter PropertyValueConverter { get; set; }

        /// <summary>
        /// Liefert oder setzt die Property-Werte, die gesucht werden sollen. Wird einer der Werte gefunden, wird das Template geliefert
        /// </summary>
        public IList FilterValues
        {
            // A read-only collection that XAML fills through ContentProperty, so filter values can
            // be written as child elements of the selector.
            get
            {
                if (filterValues == null)
                {
                    filterValues = new ArrayList();
                }
                return filterValues;
            }
        }


        /// <summary>
        /// Liefert oder setzt einen Typ, der für ein gültiges Element geprüft werden kann. ACHTUNG: Elemente von System.Dynamic.ExpandoObject
        /// müssen als Filter-Item-Type das Property "__SourceDataType" mit dem gleichen Typ befüllen
        /// </summary>
        public Type FilterItemType { get; set; }

        #endregion

        #region Methoden
        /// <summary>
        /// Liefert ein <see cref="DataTemplate"/> anhand der angegebenen Filter
        /// </summary>
        /// <param name="item"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Delegates with a null resource selector context.
            return SelectTemplate(item, container, null);
        }

        /// <summary>
        /// Liefert ein <see cref="DataTemplate"/> anhand der angegebenen Filter
        /// </summary>
        /// <param name="item"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        public DataTemplate SelectTemplate(object item, DependencyObject container, SiIResourceSelectorContext resourceSelectorContext)
        {
            var actualValue = item;
            if (filterValues != null)
            {
                if (!CheckItemType(item, this.FilterItemType))
                {
                    return null;
                }
                // For an ExpandoObject, the first segment of PropertyName must exist as a key,
                // otherwise no template is chosen.
                var propertyName = this.PropertyName;
                if (!CheckExpandoProperty(item, propertyName))
                {
                    return null;
                }

                // With no PropertyName, the item itself is the value tested against the filters.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    actualValue = SiCWpfTools.GetValue(item, propertyName);
                }

                // get type for converter
                Type currentValueType = null;

                // caluclate
                string currentValueString = null;

                // Filter entries are converted only when the actual value is non-null. A null
                // value is compared without conversion, so only a null filter entry equals it.
                if (actualValue != null)
                {
                    currentValueType = actualValue.GetType();
                }
                // Entries are tried in list order, and the first match returns the template, so
                // later entries are never evaluated.
                foreach (var result in filterValues)
                {
                    var currentResult = result;
                    // Markup extensions in the list are evaluated now, once per item; the item is
                    // passed as the service provider, which is null unless the item implements
                    // IServiceProvider.
                    if (currentResult is MarkupExtension)
                    {
                        // last chance to evaluate the MarkupExtension
                        currentResult = ((MarkupExtension)currentResult).ProvideValue(item as IServiceProvider);
                    }

                    // check here for regex pattern matching for filters
                    if (currentResult is Regex)
                    {
                        // The text form is built once and reused for every Regex entry; a null
                        // value is matched as an empty string.
                        if (currentValueString == null)
                        {
                            currentValueString = (actualValue != null) ? actualValue.ToString() : String.Empty;
                        }
                        if (!((Regex)currentResult).IsMatch(currentValueString))
                        {
                            continue;
                        }
                    }
                    else 
                    {
                        if (currentValueType != null)
                        {
                            if (this.PropertyValueConverter != null)
                            {
                                // The converter receives the filter entry, not the property value,
                                // with the property's runtime type as the target type, a null
                                // parameter and the invariant culture.
                                currentResult = this.PropertyValueConverter.Convert(currentResult, currentValueType, null, CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                currentResult = SiCTargetTypeConverter.Convert(currentResult, currentValueType, null);
                            }
                        }

                        // standard check here for equality
                        if (!object.Equals(actualValue, currentResult))
                        {
                            continue;
                        }
                    }

                    // if here, we have a valid
                    return SiCDataTemplateManager.ResolveDataTemplate(DataTemplate, item, container);
                }

            }
            return null;
        }

        internal static bool CheckExpandoProperty(object item, string propertyName)
        {
            if (item is ExpandoObject && !string.IsNullOrEmpty(propertyName))
            {
                // Only the segment before the first dot is checked: for "Address.City" the key
                // "Address" must exist. A non-Expando item or an empty name always passes.
                var index = propertyName.IndexOf('.');
                if (index >= 0)
                {
                    propertyName = propertyName.Substring(0, index);
                }
                return ((IDictionary<string, object>)item).ContainsKey(propertyName);
            }
            return true;
        }

        internal static bool CheckItemType(object item, Type filterItemType)
        {
            if (filterItemType != null)
            {
                // When a filter type is set, a null item never passes.
                if (item == null)
                    return false;
                if (!filterItemType.IsInstanceOfType(item))
                {
                    // An ExpandoObject that is not an instance of the filter type passes only if
                    // its "__SourceDataType" entry holds a Type assignable to the filter type.
                    if (item is ExpandoObject)
                    {
                        object typeObject;
                        if (!((IDictionary<string, object>)item).TryGetValue("__SourceDataType", out typeObject)
                            || !(typeObject is Type) || !filterItemType.IsAssignableFrom((Type)typeObject))
                            return false;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        #endregion
    }
}
