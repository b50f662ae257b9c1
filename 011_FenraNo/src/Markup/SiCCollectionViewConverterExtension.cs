/*
 * Markup extension whose expression acts as a binding converter. Each value passed to Convert
 * becomes the expression's filter value, and the result is read from the filtered collection view
 * according to the extension's settings. When the view itself is replaced, the owning binding
 * expression is told to update its target, so the new data passes through Convert again.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace FenraNo.Markup {

   /// <summary>
   /// The SiCCollectionViewConverter provides a piece of data from a specified ItemCollection.
   /// </summary>
   /// <remarks>The selection can be done by a filter.
   /// The default CollectionView will be used, see CollectionViewSource.GetDefaultView().</remarks>
   public class SiCCollectionViewConverterExtension : SiCCollectionViewExtensionBase {

      public override object ProvideValue(IServiceProvider serviceProvider) {
         IProvideValueTarget target = (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));
         if (target == null)
            return this;
         // A null target object or WPF's internal SharedDp placeholder gets the extension back
         // unchanged, so no expression is built for it.
         if (target.TargetObject == null || target.TargetObject.GetType().FullName == "System.Windows.SharedDp")
            return this;
         return CreateExpression(serviceProvider);
      }

      internal override SiCCollectionViewExpression CreateExpressionOverrideable(IServiceProvider serviceProvider) {
         var target = (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));
         // If the target object is not a BindingExpressionBase, the cast yields null and view
         // replacements trigger no target update.
         return new CollectionViewConverterExpression(this, target.TargetObject as BindingExpressionBase);
      }

      private class CollectionViewConverterExpression : SiCCollectionViewExpression, System.Windows.Data.IValueConverter {

         private readonly BindingExpressionBase _bindingExpr;

         public CollectionViewConverterExpression(SiCCollectionViewExtensionBase collectionViewExtension, BindingExpressionBase bindingExpr)
            : base(collectionViewExtension) {
            _bindingExpr = bindingExpr;
         }

         protected override void OnCollectionViewChanged(ListCollectionView oldValue, ListCollectionView newValue) {
            base.OnCollectionViewChanged(oldValue, newValue);
            if (_bindingExpr != null) {
               // UpdateTarget reruns the conversion so the new view's content reaches the target.
               _bindingExpr.UpdateTarget();
            }
         }

         #region IValueConverter Members

         public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            object result = GetResult(value);
            // A null result becomes UnsetValue so the binding uses its fallback rather than
            // pushing null.
            if (result == null)
               result = DependencyProperty.UnsetValue;
            return result;
         }

         public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new System.NotImplementedException();
         }

         #endregion

      }

   }

}
