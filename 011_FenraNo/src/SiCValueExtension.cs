/*
 * Markup extension that turns a string into a value of a chosen Type when markup is loaded. A
 * TypeConverter lets serializers write the extension back as a call to its (string, Type)
 * constructor. ProvideValue prefers the target type's TypeConverter and falls back to
 * Convert.ChangeType.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Markup;

namespace FenraNo
{
	/// <summary>
	/// Represent a <see cref="System.Windows.Markup.MarkupExtension"/> with constructor arguments.
	/// </summary>
	[TypeConverter(typeof(SiCValueExtensionConverter))]
	[MarkupExtensionReturnType(typeof(object))]
	public class SiCValueExtension : MarkupExtension
	{
		#region Fields

		private string value;
		private Type valueType;

		#endregion Fields

		#region Constructors

		public SiCValueExtension()
		{
		}

		public SiCValueExtension(string value, Type type)
		{
			this.value = value;
			this.valueType = type;
		}

		#endregion Constructors

		#region Methods

		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			// Without a type, the raw string is returned unchanged.
			if (valueType == null)
			{
				return this.Value;
			}
			// Example: Value "42" with ValueType int goes through the Int32 converter and yields
			// the boxed integer 42.
			TypeConverter converter = TypeDescriptor.GetConverter(valueType);
			if (converter != null && converter.CanConvertFrom(typeof(string)))
			{
				return converter.ConvertFromString(value);
			}
			else
			{
				// Types whose converter cannot read strings go through Convert.ChangeType, which
				// throws if the conversion is unsupported or the text does not parse.
				return Convert.ChangeType(value, valueType);
			}
		}

		#endregion Methods

		#region Properties

		public Type ValueType
		{
			get
			{
				return valueType;
			}
			set
			{
				valueType = value;
			}
		}

		public string Value
		{
			get
			{
				return value;
			}
			set
			{
				this.value = value;
			}
		}
		#endregion Properties
	}

	/// <summary>
	/// Type Converter to Convert SiCValueExtension to <see cref="System.ComponentModel.Design.Serialization.InstanceDescriptor"/>.
	/// </summary>
	internal class SiCValueExtensionConverter : TypeConverter
	{
		#region Methods

		/// <summary>
		/// Allow to convert to <see cref="System.ComponentModel.Design.Serialization.InstanceDescriptor"/>.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) ||
				base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Convert <see cref="SiCValueExtension"/> to <see cref="System.ComponentModel.Design.Serialization.InstanceDescriptor"/>.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType != typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
			{
				return base.ConvertTo(context, culture, value, destinationType);
			}
			SiCValueExtension ve = value as SiCValueExtension;
			if (ve == null)
			{
				// Any other object, including null, is rejected.
				throw new ArgumentException(string.Format("'{0}' must be of type '{1}'", "value", "SiCValueExtension"));
			}
			// The arguments are taken from Value and ValueType in constructor order, so the
			// descriptor recreates an extension with the same settings.
			ConstructorInfo constructorInfo = typeof(SiCValueExtension).GetConstructor(new Type[] { typeof(string), typeof(Type) });
			return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructorInfo,
				new object[] { ve.Value, ve.ValueType });
		}

		#endregion Methods
	}
}
