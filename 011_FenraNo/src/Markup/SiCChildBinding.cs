using System;
using System.Windows;
using System.Windows.Data;

namespace FenraNo.Markup {

   /// <summary>
   /// SiCChildBinding can be used to bind a child element in a control template
   /// </summary>
   /// <remarks>all parameters and settings affect the created binding (e.g. StringFormat) and not the source of the control</remarks>
   public class SiCChildBinding : SiCBindingBase {

      public SiCChildBinding() {
      }

      public SiCChildBinding(string path)
         : base(path) {
      }

      public string StringFormat {
         get { return BindingParameters.StringFormat; }
         set { BindingParameters.StringFormat = value; }
      }

      protected override System.Windows.Data.BindingBase CreateBinding(object targetObject, object targetProperty, IServiceProvider serviceProvider) {
         var parent = Source as FrameworkElement;
         if (Source != null && parent == null)
            throw new InvalidOperationException(String.Format("Source '{0}' is not a FrameworkElement", Source));
         parent = parent ?? targetObject as FrameworkElement;
         if (targetObject != null && parent == null)
            throw new InvalidOperationException(String.Format("Binding-TargetObject '{0}' is not a FrameworkElement", targetObject));
         var expr = new SiCChildBindingExpression(parent, ElementName);
         var result = new Binding() {
            Path = new PropertyPath("Value." + Path.Path),
            Source = expr,
            Mode = Mode,
            FallbackValue = FallbackValue,
            Converter = Converter,
            StringFormat = StringFormat
         };
         return result;
      }

   }

}
