/*
 * Finds a resource by key and turns it into a DataTemplate. Both public finders do a lookup first:
 * FindResource throws when the key is absent, and TryFindResource returns null. They then call
 * ResolveDataTemplateInternal, which accepts templates, template and style selectors, styles,
 * control templates and types. A Style or ControlTemplate is wrapped in a generated template that
 * builds its target type with that style or template applied. The wrapper is cached in the
 * source's own name scope, so later calls reuse it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using FenraNo.Markup;
using FenraNo.Priv;

namespace FenraNo.DataTemplateSelectors
{
    public class SiCDataTemplateManager
    {
        /// <summary>
        /// Name under which a generated wrapper template is registered in the Style's or
        /// ControlTemplate's name scope, giving each source object one wrapper.
        /// </summary>
        private const string dataTemplateStoreName = "__SiCDataTemplateManager_DataTemplate__";

        /// <summary>
        /// Strict path: a missing key throws from FindResource, and an unconvertible resource
        /// throws from the resolver. item and container only matter when the resource is a
        /// selector.
        /// </summary>
        public static DataTemplate FindDataTemplate(object resourceKey, object item, object source = null, DependencyObject container = null)
        {
            return ResolveDataTemplateInternal(
                FindResource(resourceKey, source), resourceKey, item, container);
        }

        /// <summary>
        /// Only a missing resource yields null. A found resource that cannot be resolved, such as a
        /// selector returning null or an unsupported type, still throws.
        /// </summary>
        public static DataTemplate TryFindDataTemplate(object resourceKey, object item, object source = null, DependencyObject container = null)
        {
            object resource = TryFindResource(resourceKey, source);
            if (resource == null)
            {
                return null;
            }

            return ResolveDataTemplateInternal(resource, resourceKey, item, container);
        }

        public static object FindResource(object resourceKey, object source = null)
        {
            if (resourceKey == null)
            {
                throw new ArgumentNullException("resourceKey");
            }

            // A null source means the current application. Application.FindResource and
            // FrameworkElement.FindResource throw ResourceReferenceKeyNotFoundException for
            // unknown keys.
            if (source == null || source is Application)
            {
                return ((Application)source ?? Application.Current).FindResource(resourceKey);
            }

            FrameworkElement fe = source as FrameworkElement;
            if (fe != null)
            {
                return fe.FindResource(resourceKey);
            }

            // Any IDictionary, ResourceDictionary included, is read through the non-generic
            // indexer, so a key stored with a null value counts as missing.
            var dict = source as IDictionary;
            if (dict != null)
            {
                object val = dict[resourceKey];
                if (val == null)
                {
                    throw new KeyNotFoundException(string.Format("Cannot find Resource'{0}' in {1}",
                        resourceKey, SiCWpfTools.GetName(source, true)));
                }

                return val;
            }

            throw new NotSupportedException(string.Format("Type {0} does not Supported Resources", resourceKey));
        }

        public static object TryFindResource(object resourceKey, object source = null)
        {
            if (resourceKey == null)
            {
                throw new ArgumentNullException("resourceKey");
            }

            // With no source, the application's resources are searched first. The main window's
            // resources are searched only when that gives null and a main window exists.
            if (source == null)
            {
                object val = Application.Current.TryFindResource(resourceKey);
                if (val == null)
                {
                    Window wnd = Application.Current.MainWindow;
                    if (wnd != null)
                    {
                        return wnd.TryFindResource(resourceKey);
                    }
                }

                return val;
            }

            // Checked before Application and FrameworkElement, so a source implementing
            // SiIResourceSelectorContext always answers through its own lookup. Unsupported source
            // types fall through to null instead of throwing.
            SiIResourceSelectorContext selectorContext = source as SiIResourceSelectorContext;
            if (selectorContext != null)
            {
                return selectorContext.TryFindResource(resourceKey);
            }

            if (source is Application)
            {
                return ((Application)source ?? Application.Current).TryFindResource(resourceKey);
            }

            FrameworkElement fe = source as FrameworkElement;
            if (fe != null)
            {
                return fe.TryFindResource(resourceKey);
            }

            var dict = source as IDictionary;
            if (dict != null)
            {
                return dict[resourceKey];
            }

            return null;
        }

        public static DataTemplate ResolveDataTemplate(object resource, object item, DependencyObject container)
        {
            if (resource == null)
            {
                throw new ArgumentNullException("resource");
            }

            return ResolveDataTemplateInternal(resource, null, item, container);
        }

        /// <summary>
        /// Tests the resource in a fixed order: DataTemplate, DataTemplateSelector, Style,
        /// ControlTemplate, Type, StyleSelector. The first match decides, and anything else throws
        /// InvalidCastException. key only appears in exception messages.
        /// </summary>
        private static DataTemplate ResolveDataTemplateInternal(object resource, object key, object item, DependencyObject container)
        {
            DataTemplate dataTempl = resource as DataTemplate;
            if (dataTempl != null)
            {
                return dataTempl;
            }

            DataTemplateSelector tmplSelector = resource as DataTemplateSelector;
            if (tmplSelector != null)
            {
                // A selector returning null is treated as an error, not as "not found".
                dataTempl = tmplSelector.SelectTemplate(item, container);
                if (dataTempl != null)
                {
                    return dataTempl;
                }

                if (key != null)
                {
                    throw new InvalidOperationException(string.Format("DataTemplateSelector with resource key '{0}' cannot result a DataTemplate", key));
                }
                throw new InvalidOperationException("DataTemplateSelector cannot result a DataTemplate");
            }

            Style style = resource as Style;
            if (style != null)
            {
                return StyleToDataTemplate(style, null);
            }

            ControlTemplate ctrlTmpl = resource as ControlTemplate;
            if (ctrlTmpl != null)
            {
                return ControlTemplateToDataTemplate(ctrlTmpl, null);
            }

            Type type = resource as Type;
            if (type != null)
            {
                // The type becomes the template's DataType, and no visual tree is set.
                return new DataTemplate(type);
            }

            StyleSelector styleSelector = resource as StyleSelector;
            if (styleSelector != null)
            {
                style = styleSelector.SelectStyle(item, container);
                if (style != null)
                {
                    return StyleToDataTemplate(style, null);
                }
                if (key != null)
                {
                    throw new InvalidOperationException(string.Format("StyleSelector with resource key '{0}' cannot result a DataTemplate", key));
                }
                throw new InvalidOperationException("StyleSelector cannot result a DataTemplate");
            }

            if (key != null)
            {
                throw new InvalidCastException(string.Format("Cannot convert Resource '{0}' ({1}) to DataTemplate", key, resource.GetType().FullName));
            }
            throw new InvalidCastException(string.Format("Cannot convert Type {0} to DataTemplate", resource.GetType().FullName));
        }

        private static DataTemplate StyleToDataTemplate(Style style, Type targetType)
        {
            return ToDataTemplate(style, "Style", typeof(Style), targetType ?? style.TargetType);
        }

        private static DataTemplate ControlTemplateToDataTemplate(ControlTemplate ctrlTmpl, Type targetType)
        {
            return ToDataTemplate(ctrlTmpl, "Template", typeof(ControlTemplate), targetType ?? ctrlTmpl.TargetType);
        }

        /// <summary>
        /// Example: a Style whose TargetType is Button gives a template whose visual tree is one
        /// Button with its Style set to that style. The named property must exist on targetType and
        /// accept propertyType, or InvalidOperationException is thrown before anything is cached.
        /// </summary>
        private static DataTemplate ToDataTemplate(object value, string propertyName, Type propertyType, Type targetType)
        {
            // Style and ControlTemplate implement INameScope, so a wrapper registered by an
            // earlier call is found and returned here.
            DataTemplate dataTemplate = ((INameScope)value).FindName(dataTemplateStoreName) as DataTemplate;
            if (dataTemplate != null)
            {
                return dataTemplate;
            }

            DependencyProperty tmplProperty = SiCWpfTools.GetProperty(targetType, propertyName);
            if (tmplProperty == null)
            {
                throw new InvalidOperationException(string.Format("Type {0} has not a StyleProperty", targetType.FullName));
            }

            if (tmplProperty.PropertyType.IsAssignableFrom(propertyType) == false)
            {
                throw new InvalidOperationException(string.Format("{0}Property is not a {1}", propertyName, propertyType.FullName));
            }

            FrameworkElementFactory tmpl = new System.Windows.FrameworkElementFactory(targetType);
            tmpl.SetValue(tmplProperty, value);
            // The new template is registered under dataTemplateStoreName, so the next call for the
            // same source returns it from the lookup above.
            dataTemplate = new DataTemplate()
            {
                VisualTree = tmpl
            };
            ((INameScope)value).RegisterName(dataTemplateStoreName, dataTemplate);
            return dataTemplate;
        }
    }
}
