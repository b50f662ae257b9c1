/*
 * Wraps another markup extension and substitutes Default when that extension's ProvideValue
 * throws. Default starts as DependencyProperty.UnsetValue, which means no fallback: in that case
 * the inner extension is called without any catch, and its exception propagates to the XAML
 * reader.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;

namespace FenraNo.Markup
{
    /// <summary>
    /// MarkupExtension, die eine Subextension beinhaltet und bei einer Ausnahme einen vorgegebenen Wert zurückgibt.
    /// </summary>
    /// <remarks>
    /// Erbt von System.Windows.Markup.MarkupExtension
    /// </remarks>
    [DefaultProperty("Extension")]
    public class SiCDefaultExtension : MarkupExtension
    {
        /// <summary>
        /// Konstruktor von <see cref="SiCDefaultExtension"/>
        /// </summary>
        /// <param name="extension">Die <see cref="Extension"/>, welche bei einer Ausnahme durch <see cref="Default"/> ersetzt wird</param>
        public SiCDefaultExtension(MarkupExtension extension)
        {
            // UnsetValue is the marker for "no fallback", which ProvideValue checks by reference.
            this.Default = DependencyProperty.UnsetValue;
            this.Extension = extension;
        }

        /// <summary>
        /// Default-Rückgabewert
        /// </summary>
        public object Default { get; set; }

        /// <summary>
        /// Die Subextension, dessen Rückgabewert bei einer Ausnahme durch <see cref="Default"/> ersetzt wird
        /// </summary>
        [ConstructorArgument("extension")]
        public MarkupExtension Extension { get; set; }

        /// <summary>
        /// Überschriebene MarkupExtension.ProvideValue
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Extension has to be set through the constructor or the property; otherwise
            // ProvideValue fails before calling anything.
            if (Extension == null)
                throw new NullReferenceException("Extensision-Property is not set");

            object defVal = Default;
            if (defVal == DependencyProperty.UnsetValue)
                return Extension.ProvideValue(serviceProvider);
            // Every exception type is swallowed here and Default is returned in place of the inner
            // extension's value.
            try
            {
                return Extension.ProvideValue(serviceProvider);
            }
            catch (Exception) { }
            return Default;
        }
    }
}
