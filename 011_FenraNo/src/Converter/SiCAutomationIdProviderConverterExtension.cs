/*
 * Turns a bound value into an automation id. It takes the value itself if that implements
 * SiIAutomationIdProvider, otherwise the DataContext of a FrameworkElement value. When neither
 * gives a provider it returns DependencyProperty.UnsetValue, so the binding falls back to its
 * fallback or default value.
 */
using FenraNo.Automation;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Xaml;

namespace FenraNo.Converter
{
    public class SiCAutomationIdProviderConverterExtension : MarkupExtension, IValueConverter
    {
        public SiCAutomationIdProviderConverterExtension()
        {
        }

        /// <summary>
        /// Override MarkupExtension.ProvideValue
        /// </summary>
        /// <param name="serviceProvider">Service provider</param>
        /// <returns>Static instance of converter</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Each XAML use creates its own instance, which then serves directly as the converter.
            return this;
        }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object retVal = DependencyProperty.UnsetValue;
            SiIAutomationIdProvider automationIdProvider = value as SiIAutomationIdProvider;
            if (automationIdProvider == null)
            {
                // Lets a binding to the element itself reach the data object behind it.
                FrameworkElement element = value as FrameworkElement;
                if (element != null)
                    automationIdProvider = element.DataContext as SiIAutomationIdProvider;
            }

            if (automationIdProvider != null)
            {
                retVal = automationIdProvider.AutomationId;
            }

            return retVal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Reading an id back into the source is not supported, so the binding must be one-way.
            throw new NotSupportedException();
        }
    }
}
