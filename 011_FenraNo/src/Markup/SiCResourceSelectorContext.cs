using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Markup;
using System.Xaml;

namespace FenraNo.Markup
{
    /// <summary>
    /// Finds resources the way a static resource reference in XAML does, for a markup extension while it provides
    /// its value: first in the resource dictionaries that enclose the extension in the XAML being loaded, innermost
    /// first, then from the target element upwards, then in the application's resources.
    /// </summary>
    public class SiCResourceSelectorContext : SiIResourceSelectorContext
    {
        private readonly List<ResourceDictionary> _dictionaries;
        private readonly object _targetObject;

        private SiCResourceSelectorContext(List<ResourceDictionary> dictionaries, object targetObject)
        {
            _dictionaries = dictionaries;
            _targetObject = targetObject;
        }

        /// <summary>
        /// Creates the context for a markup extension of type <paramref name="extensionType"/> from the services
        /// the XAML reader gives it. Returns false where the services give no place to look.
        /// </summary>
        public static bool CreateResourceSelectorContext(IServiceProvider serviceProvider, out SiCResourceSelectorContext context, Type extensionType)
        {
            context = null;
            if (serviceProvider == null)
                return false;

            var dictionaries = new List<ResourceDictionary>();
            var ambientProvider = serviceProvider.GetService(typeof(IAmbientProvider)) as IAmbientProvider;
            var schemaProvider = serviceProvider.GetService(typeof(IXamlSchemaContextProvider)) as IXamlSchemaContextProvider;
            if (ambientProvider != null && schemaProvider != null)
            {
                XamlSchemaContext schema = schemaProvider.SchemaContext;
                XamlType dictionaryType = schema.GetXamlType(typeof(ResourceDictionary));
                XamlMember elementResources = schema.GetXamlType(typeof(FrameworkElement)).GetMember("Resources");
                XamlMember contentElementResources = schema.GetXamlType(typeof(FrameworkContentElement)).GetMember("Resources");
                XamlMember applicationResources = schema.GetXamlType(typeof(Application)).GetMember("Resources");
                foreach (AmbientPropertyValue ambient in ambientProvider.GetAllAmbientValues(null, false,
                    new[] { dictionaryType }, elementResources, contentElementResources, applicationResources))
                {
                    var dictionary = ambient.Value as ResourceDictionary;
                    if (dictionary != null && !dictionaries.Contains(dictionary))
                        dictionaries.Add(dictionary);
                }
            }

            var target = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            object targetObject = target != null ? target.TargetObject : null;
            if (targetObject != null && extensionType != null && extensionType.IsInstanceOfType(targetObject))
                targetObject = null; // an extension nested in another gives no element to search from

            if (dictionaries.Count == 0 && !(targetObject is FrameworkElement) && !(targetObject is FrameworkContentElement)
                && Application.Current == null)
                return false;

            context = new SiCResourceSelectorContext(dictionaries, targetObject);
            return true;
        }

        public object TryFindResource(object resourceId)
        {
            if (resourceId == null)
                return null;

            foreach (var dictionary in _dictionaries)
            {
                if (dictionary.Contains(resourceId))
                    return dictionary[resourceId];
            }

            var element = _targetObject as FrameworkElement;
            if (element != null)
                return element.TryFindResource(resourceId);

            var contentElement = _targetObject as FrameworkContentElement;
            if (contentElement != null)
                return contentElement.TryFindResource(resourceId);

            var application = Application.Current;
            return application != null ? application.TryFindResource(resourceId) : null;
        }
    }
}
