using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace FenraNo.Markup {



   /// <summary>
   /// Base-Class to all (inherit-, relative-, wrapper-), Binding-Classes
   /// </summary>
   public abstract class SiCBindingBaseOld : SiCAdapterExtension<DependencyObject, object> {

      /// <summary>
      /// Gets or sets the System.Windows.Data.Binding.Path (possibly complex).
      /// </summary>
      /// <returns>
      /// A System.Windows.PropertyPath (specified through a special syntax) that
      /// indicates the binding path. The default is System.Windows.PropertyPath.Path.
      /// </returns>
      public PropertyPath Path {
         get { return BindingParameters.Path; }
         set { BindingParameters.Path = value; }
      }

      /// <summary>
      /// Gets or sets the name of the element to use as the binding source object.
      /// </summary>
      /// <returns>The name of the element within the current element's namescope to use as the binding source.
      /// The default is an empty string ("").</returns>
      public string ElementName {
         get { return BindingParameters.ElementName; }
         set { BindingParameters.ElementName = value; }
      }

      /// <summary>
      /// Gets or sets the System.Windows.Data.IValueConverter to use.
      /// </summary>
      /// <returns>
      /// The converter to use. The default is null.
      /// </returns>
      public virtual IValueConverter Converter {
         get { return BindingParameters.Converter; }
         set { BindingParameters.Converter = value; }
      }

      public BindingMode Mode {
         get { return BindingParameters.Mode; }
         set { BindingParameters.Mode = value; }
      }

      public object FallbackValue {
         get { return BindingParameters.FallbackValue; }
         set { BindingParameters.FallbackValue = value; }
      }

      public object Source {
         get { return BindingParameters.Source; }
         set { BindingParameters.Source = value; }
      }

      protected Binding Binding {
         get { return BindingParameters; }
      }

      protected readonly Binding BindingParameters = new Binding();

      protected SiCBindingBaseOld() {
      }

      protected SiCBindingBaseOld(string path) {
         Path = new PropertyPath(path);
      }

      /// <summary>
      /// Copies all the Relevant-Properties of this-Binding to the given binding.
      /// </summary>
      /// <param name="binding">The binding to which the properties will be updated/changed.</param>
      protected void SetPropertiesTo(Binding binding) {
         if (binding.Path == null && Path != null)
            binding.Path = Path;
         if (binding.ElementName == null && ElementName != null)
            binding.ElementName = ElementName;
         if (binding.RelativeSource == null && BindingParameters.RelativeSource != null)
            binding.RelativeSource = BindingParameters.RelativeSource;
         if (binding.Converter == null && Converter != null)
            binding.Converter = Converter;
         if (binding.FallbackValue == DependencyProperty.UnsetValue && FallbackValue != DependencyProperty.UnsetValue)
            binding.FallbackValue = FallbackValue;
         if (binding.Source == null && Source != null)
            binding.Source = Source;
         binding.Mode = Mode;
      }

   }



}
