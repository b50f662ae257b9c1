/*
 * Exposes one element of a control's applied template through the read-only Value property. The
 * constructor binds the private Template property one-way to the control's Template. Each template
 * change therefore runs OnTemplateChanged, which applies the template and publishes either the
 * named template element or, with no name, the control's first visual child. A binding on
 * "Value.<path>" can thus follow whichever template part is current.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using FenraNo.Diagnostics;

namespace FenraNo.Markup {
   internal class SiCChildBindingExpression : DependencyObject {

      /// <summary>
      /// Registered read-only so only this class can set Value through the key, while bindings can
      /// still read ValueProperty.
      /// </summary>
      private static readonly DependencyPropertyKey ValuePropertyKey = DependencyProperty.RegisterReadOnly(
         "Value", typeof(object), typeof(SiCChildBindingExpression), new PropertyMetadata((PropertyChangedCallback)null));

      public static readonly DependencyProperty ValueProperty = ValuePropertyKey.DependencyProperty;

      private static readonly DependencyProperty TemplateProperty = DependencyProperty.Register(
         "Template", typeof(System.Windows.Controls.ControlTemplate), typeof(SiCChildBindingExpression),
         new FrameworkPropertyMetadata(null, TemplatePropertyChanged));

      private readonly FrameworkElement _control;
      private readonly string _elementName;

      public SiCChildBindingExpression(FrameworkElement ctrl, string elementName) {
         _control = ctrl;
         _elementName = elementName;
         var csr = new Binding("Template") {
            Source = ctrl,
            Mode = BindingMode.OneWay
         };
         // Whenever this binding delivers a new template, the change callback recomputes Value.
         BindingOperations.SetBinding(this, TemplateProperty, csr);
      }

      public object Value {
         get { return GetValue(ValuePropertyKey.DependencyProperty); }
         private set { SetValue(ValuePropertyKey, value); }
      }

      private static void TemplatePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
         var expression = (SiCChildBindingExpression)sender;
         expression.OnTemplateChanged((System.Windows.Controls.ControlTemplate)args.OldValue, (System.Windows.Controls.ControlTemplate)args.NewValue);
      }

      private void OnTemplateChanged(System.Windows.Controls.ControlTemplate oldTemplate, System.Windows.Controls.ControlTemplate newTemplate) {
         if (newTemplate == null) {
            // Without a template there is no child to expose, so Value is cleared.
            Value = null;
         } else {
            var root = _control;
            // ApplyTemplate builds the visual tree now; without it the template parts may not
            // exist yet, and both lookups below could find nothing.
            root.ApplyTemplate();
            if (string.IsNullOrEmpty(_elementName))
               Value = VisualTreeHelper.GetChildrenCount(root) > 0 ? VisualTreeHelper.GetChild(root, 0) : null;
            else {
               // FindName looks the name up in the template's namescope, for the instance created
               // on this control.
               var result = newTemplate.FindName(_elementName, root);
               Value = result;
               // A missing element is only logged when development logging is on; either way Value
               // stays null.
               if (SiCLogger.IsDevelopmentLoggingEnabled && result == null) {
                  SiCDebugHelper.Error(new SiCCallSiteInfo(), "SiCFindChildExpression Error: Element '{0}' not found in '{1}'", _elementName, SiCDebugHelper.IndentifyObject(root));
               }
            }
         }
      }

   }

}
