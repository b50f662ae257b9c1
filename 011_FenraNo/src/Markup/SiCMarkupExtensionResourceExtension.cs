using System;
using System.Windows;
using System.Windows.Markup;

namespace FenraNo.Markup{
/// <summary>
/// Searches a resource by a specified resource object and 
/// returns the evaluated value.
/// </summary>
public class SiCMarkupExtensionResourceExtension : MarkupExtension
{
    public SiCMarkupExtensionResourceExtension()
    { }


    public SiCMarkupExtensionResourceExtension(object resourceKey)
    {
        ResourceKey = resourceKey;
    }


    /// <summary>
    /// Gets or sets the resource object to search for.
    /// </summary>
    /// <value>The resource object to search for.</value>
    [ConstructorArgument("resourceKey")]
    public object ResourceKey
    { get; set; }


    /// <summary>
    /// When implemented in a derived class, returns the object to be set as 
    /// the value of the target property for this markup extension.
    /// </summary>
    /// <returns>The object value
    /// to set on the property where the extension is applied.</returns>
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        var result = Application.Current.TryFindResource(ResourceKey);

        if (result != null) {
            var markup = result as MarkupExtension;

            if (markup != null)
                return (markup.ProvideValue(serviceProvider));

            return (result);
        }

        return (SiCMarkupHelper.GetPropertyValue(this, serviceProvider));
    }
}
}
