/*
 * Base for expression objects that remember which object and dependency property they write to;
 * both are fixed in the constructor and only readable by derived classes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace FenraNo.Markup
{
    public class SiCAdapterExpression<TObject>
    {
        protected SiCAdapterExpression(TObject targetObject, DependencyProperty targetProperty)
        {
            this.TargetObject = targetObject;
            this.TargetProperty = targetProperty;
        }

        protected TObject TargetObject
        {
            get;
            private set;
        }

        protected DependencyProperty TargetProperty
        {
            get;
            private set;
        }
    }
}
