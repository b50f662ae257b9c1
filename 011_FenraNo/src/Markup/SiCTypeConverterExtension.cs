/*
 * Converts Value to TargetType at XAML load time through SiCTargetTypeConverter. The service
 * provider is passed as an ITypeDescriptorContext, and it becomes null when the provider does not
 * implement that interface.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Markup;

namespace FenraNo.Markup
{
    [MarkupExtensionReturnType(typeof(object))]
    public class SiCTypeConverterExtension : MarkupExtension
    {
        [ConstructorArgument("targetType")]
        public Type TargetType { get; set; }

        public object Value { get; set;}

        public SiCTypeConverterExtension()
        { }

        public SiCTypeConverterExtension(Type targetType)
        { TargetType = targetType; }


        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return SiCTargetTypeConverter.Convert(Value, TargetType, serviceProvider as ITypeDescriptorContext);
        }
    }
}
