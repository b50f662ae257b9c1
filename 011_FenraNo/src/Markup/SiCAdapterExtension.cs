/*
 * Markup extension base that resolves its XAML target and checks three things in turn: the target
 * property is a DependencyProperty, its type is TProperty or derives from it, and the owning
 * object is a TObject. Only then does it hand the object and property to BindProperty, which
 * derived classes override to produce the value. The default BindProperty returns the property's
 * current value on the target. When the helper yields no target, the extension returns itself
 * instead of a value.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;

namespace FenraNo.Markup {

   /// <summary>
   /// The SiCAdapterExtension implements a generic mechanism for
   /// "inheriting" a DependencyProperty from a given class.
   /// </summary>
   /// <typeparam name="TObject">the object type to which this extension may be applied</typeparam>
   /// <typeparam name="TProperty">the type of the target DependencyProperty</typeparam>
   public abstract class SiCAdapterExtension<TObject, TProperty> : MarkupExtension {

      protected SiCAdapterExtension() {
      }

      public override object ProvideValue(IServiceProvider serviceProvider) {
         var target = SiCMarkupHelper.GetProvideValueTarget(serviceProvider, this, true);
         if (target == null)
            return this;
         var targetObject = target.TargetObject;
         if (targetObject == null)
            throw new NullReferenceException(GetType().FullName + ": TargetObject is null");
         var targetProperty = target.TargetProperty as DependencyProperty;
         if (targetProperty == null)
            throw new InvalidOperationException(GetType().FullName + ": TargetProperty is not a DependencyProperty");
         // IsAssignableFrom works on the declared property type: with TProperty object every
         // property passes, with a narrower TProperty the property type must be it or a subtype.
         if (!typeof(TProperty).IsAssignableFrom(targetProperty.PropertyType))
            throw new InvalidCastException(string.Format(
               "{0}: Type of DepencyProperty {1} is not an ICommand in '{2}'.", GetType().FullName, targetProperty.Name, SiCWpfTools.GetName(targetObject, true)));
         // The object type is checked only after the property; a TObject mismatch throws the same
         // exception type as a property mismatch.
         if (target.TargetObject is TObject)
            return BindProperty((TObject)target.TargetObject, targetProperty, serviceProvider);
         else
            throw new InvalidCastException(string.Format(
               "{0}: Type of DepencyProperty {1} is not an ICommand in '{2}'.", GetType().FullName, targetProperty.Name, SiCWpfTools.GetName(targetObject, true)));
      }

      protected virtual object BindProperty(TObject targetObject, DependencyProperty targetProperty, IServiceProvider serviceProvider) {
         // The cast through object lets TObject stay unconstrained; a TObject that is not a
         // DependencyObject makes this cast throw InvalidCastException.
         return ((DependencyObject)(object)targetObject).GetValue(targetProperty);
      }

   }

}
