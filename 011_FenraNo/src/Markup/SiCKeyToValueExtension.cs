/*
 * A markup extension that serves as its own value converter. It maps the bound value to the entry
 * stored under that key in an IDictionary, and yields DefaultValue when no dictionary is set or
 * the lookup gives null. ProvideValue returns the instance itself, so it can be used directly as a
 * binding Converter. The non-generic subclass fixes both type parameters to object for use from
 * markup.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using FenraNo.Diagnostics;

namespace FenraNo.Markup
{
    /// <summary>
    /// MarkupExtension die in <see cref="SiCKeyToValueExtension{TKey,TValue}.Dictionary"/> nach dem zu konvertierenden Wert als Schlüssel sucht und den zugehörigen Wert zurückgibt, wenn nicht vorhanden wird
    /// <see cref="SiCKeyToValueExtension{TKey,TValue}.DefaultValue"/> zurückgegeben.
    /// </summary>
    /// <remarks>
    /// Erbt von IValueConverter
    /// </remarks>
    public class SiCKeyToValueExtension<TKey, TValue> : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Konstruktor von <see cref="SiCKeyToValueExtension"/>
        /// </summary>
        public SiCKeyToValueExtension()
        {
        }
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="dictionary">Das Dictionary, welches als <see cref="Dictionary"/> verwendet werden soll</param>
        public SiCKeyToValueExtension(IDictionary dictionary)
        {
            Dictionary = dictionary;
        }
        /// <summary>
        /// Das produzierte Dictionary
        /// </summary>
        [ConstructorArgument("dictionary")]
        public IDictionary Dictionary { get; set; }

        /// <summary>
        /// Default-Wert der zurückgegeben wird, wenn der Key nicht im <see cref="Dictionary"/> existiert.
        /// </summary>
        public TValue DefaultValue { get; set; }
        
        /// <summary>
        /// Überschriebene <see cref="MarkupExtension.ProvideValue"/>, gibt diese Instanz als <see cref="IValueConverter"/>
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // The extension itself is the converter, so Dictionary and DefaultValue set in markup
            // are the ones Convert uses.
            return this;
        }


        /// <summary>
        /// Implementiert <see cref="IValueConverter.Convert"/>
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType == null)
                throw new ArgumentNullException("targetType");
            // The parameter must be null, an instance of this type, or an ObjectDataProvider whose
            // ObjectInstance is one; anything else throws ArgumentException. The lookup below
            // reads the Dictionary and DefaultValue of that resolved instance.
            if (parameter == null)
                parameter = this;
            if (parameter is ObjectDataProvider)
                parameter = ((ObjectDataProvider)parameter).ObjectInstance;
            SiCKeyToValueExtension<TKey, TValue> t = parameter as SiCKeyToValueExtension<TKey, TValue>;
            if (t == null)
                throw new ArgumentException("Wrong Type", "parameter");

            object result = null;
            IDictionary dict = t.Dictionary;
            // The non-generic IDictionary indexer gives null for a missing key in Hashtable and
            // Dictionary, e.g. {1: "Red"} yields "Red" for 1 and null for 2.
            if (dict != null && value != null)
                result = dict[value];
            // A key that is stored with a null value is treated like a missing key and also yields
            // DefaultValue.
            if (result != null)
                return result;
            // DefaultValue is default(TValue) until set, i.e. null for the object-based subclass.
            return t.DefaultValue;
        }

        /// <summary>
        /// Implementiert <see cref="IValueConverter"/>.<see cref="IValueConverter.ConvertBack"/>, gibt keinen gültigen Wert zurück
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Conversion is one-way; bindings that write back fail here.
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Vereinfachter Alias von <see cref="SiCKeyToValueExtension{TKey,TValue}"/>.
    /// </summary>
    /// <remarks>
    /// Erbt von <see cref="SiCKeyToValueExtension{TKey,TValue}"/>
    /// </remarks>
    public class SiCKeyToValueExtension : SiCKeyToValueExtension<object, object>
    {
        /// <summary>
        /// Konstruktor von <see cref="SiCKeyToValueExtension"/>
        /// </summary>
        public SiCKeyToValueExtension()
        {
        }
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="dictionary">Das Dictionary, welches als <see cref="Dictionary"/> verwendet werden soll</param>
        public SiCKeyToValueExtension(IDictionary dictionary)
            : base(dictionary)
        {
        }
    }
}
