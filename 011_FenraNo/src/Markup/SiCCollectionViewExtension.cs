/*
 * Builds a SiCCollectionViewExpression from an Items value and returns its result as the markup
 * value. CreateExpression first checks Items and resolves any non-binding markup extension. It
 * then lets the derived class construct the expression through CreateExpressionOverrideable, and
 * finally supplies the items either as a binding result or directly. SiCCollectionViewExtension
 * applies FilterValue twice: once to the selection when the expression is created, and again when
 * it asks for the result.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace FenraNo.Markup
{
    public abstract class SiCCollectionViewExtensionBase : MarkupExtension
    {
        internal abstract SiCCollectionViewExpression
            CreateExpressionOverrideable(IServiceProvider serviceProvider);

        public object Items { get; set; }

        public string SearchPath { get; set; }

        public string ValuePath { get; set; }

        public SiECollectionViewReturnValue ReturnValue { get; set; }

        internal SiCCollectionViewExpression CreateExpression(IServiceProvider serviceProvider)
        {
            object items = Items;
            if (items == null)
                throw new NullReferenceException(string.Format("{0}: Items is Null", this.GetType().FullName));

            // A binding is kept aside here rather than evaluated, because its value is attached to
            // the expression later.
            BindingBase itemsSource = items as BindingBase;
            if (itemsSource == null)
            {
                // A markup extension that is not a binding is evaluated now, and its provided
                // value replaces Items; a null result throws just below.
                if (items is MarkupExtension)
                {
                    items = ((MarkupExtension)items).ProvideValue(serviceProvider);
                }

                if (items == null)
                    throw new NullReferenceException(string.Format("{0}: Items is Null", this.GetType().FullName));
            }

            // The derived class builds the expression only after Items has passed validation, so a
            // missing Items never creates one.
            SiCCollectionViewExpression result = this.CreateExpressionOverrideable(serviceProvider);
            // For a binding, what the binding provides is stored through SetValue on
            // ItemsSourceProperty instead of being assigned to ItemsSource like a plain value.
            if (itemsSource != null)
                result.SetValue(SiCCollectionViewExpression.ItemsSourceProperty, itemsSource.ProvideValue(serviceProvider));
            else
                result.ItemsSource = items;
            return result;
        }
    }

    public class SiCCollectionViewExtension : SiCCollectionViewExtensionBase
    {
        public object FilterValue { get; set; }

        public SiCCollectionViewExtension()
        {
            // Starting from UnsetValue lets a FilterValue that was never set be told apart from
            // one explicitly set to null.
            FilterValue = DependencyProperty.UnsetValue;
        }

        internal override SiCCollectionViewExpression
            CreateExpressionOverrideable(IServiceProvider serviceProvider)
        {
            SiCCollectionViewExpression expression = new SiCCollectionViewExpression(this);
            expression.UpdateSelection(FilterValue);
            return expression;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            SiCCollectionViewExpression expression = CreateExpression(serviceProvider);
            return expression.GetResult(FilterValue);
        }
    }
}
