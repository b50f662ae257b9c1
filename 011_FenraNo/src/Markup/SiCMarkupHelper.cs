/*
 * Helpers that markup extensions use to inspect the IProvideValueTarget service and read the
 * object and property they are being applied to. GetProvideValueTarget and GetDependencyTarget
 * check the service and throw when the target is not set or is of the wrong kind. The exception
 * message starts with the extension's type name, or "-" without one. A target of type
 * System.Windows.SharedDp is treated as having no usable target. GetPropertyValue reads the target
 * property's current value; SiCMarkupExtensionResourceExtension falls back to it when its resource
 * lookup returns null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Reflection;
using System.Windows.Controls.Primitives;

namespace FenraNo.Markup {
    public static class SiCMarkupHelper {

        /// <summary>
        /// Returns null when the service provider has no IProvideValueTarget or the target is a
        /// SharedDp. Passing checkProperty false lets a null TargetProperty through instead of
        /// throwing.
        /// </summary>
        public static IProvideValueTarget GetProvideValueTarget(IServiceProvider serviceProvider, object extension = null, bool checkProperty = true) {
            var service = (IProvideValueTarget)serviceProvider.GetService(typeof (IProvideValueTarget));

            if (service == null)
                return null;

            if (service.TargetObject == null)
                throw new NullReferenceException(GetTypeName(extension) + ": TargetObject is not set");

            if (service.TargetObject == null || service.TargetObject.GetType().FullName == "System.Windows.SharedDp")
                return (null);

            if (checkProperty && service.TargetProperty == null)
                throw new NullReferenceException(GetTypeName(extension) + ": TargetProperty is not set");

            return (service);
        }

        /// <summary>
        /// Returns false with both outputs null when there is no usable target. It throws when the
        /// target object is not a DependencyObject or the property is not a DependencyProperty, so
        /// a true result always means both outputs are set.
        /// </summary>
        public static bool GetDependencyTarget(IServiceProvider serviceProvider, out DependencyObject targetObject, out DependencyProperty targetProperty, object extension = null) {
            var service = GetProvideValueTarget(serviceProvider, extension);

            if (service == null) {
                targetObject = null;
                targetProperty = null;
                return (false);
            }

            targetObject = service.TargetObject as DependencyObject;

            if (targetObject == null)
                throw new InvalidOperationException(GetTypeName(extension) + ": TargetObject is not a DependencyObject");

            targetProperty = service.TargetProperty as DependencyProperty;

            if (targetProperty == null)
                throw new InvalidOperationException(GetTypeName(extension) + ": TargetProperty is not a DependencyProperty");

            return (true);
        }

        static string GetTypeName(object extension) {
            if (extension != null)
                return (extension.GetType().FullName);

            return ("-");
        }

        /// <summary>
        /// An existing service can be passed in to skip the lookup. A SharedDp target returns the
        /// extension itself rather than a value.
        /// </summary>
        static internal object GetPropertyValue(object extension, IServiceProvider serviceProvider, IProvideValueTarget service = null) {
            if (service == null)
                service = (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));

            if (service == null)
                return (null);

            if (service.TargetObject == null)
                throw new NullReferenceException(GetTypeName(extension) + ": TargetObject is not set");

            if (service.TargetObject == null || service.TargetObject.GetType().FullName == "System.Windows.SharedDp")
                return (extension);

            if (service.TargetProperty == null)
                throw new NullReferenceException(GetTypeName(extension) + ": TargetProperty is not set");

            // Dependency properties are read through GetValue and CLR properties through
            // reflection; any other property kind gives null.
            if (service.TargetProperty is DependencyProperty && service.TargetObject is DependencyObject)
                return (((DependencyObject)service.TargetObject).GetValue(((DependencyProperty)service.TargetProperty)));

            if (service.TargetProperty is PropertyInfo)
                return (((PropertyInfo)service.TargetProperty).GetValue(service.TargetObject, null));

            return (null);
        }


        /// <summary>
        /// Returns null for null and throws NotSupportedException for anything that is neither a
        /// DependencyProperty nor a PropertyInfo.
        /// </summary>
        static internal Type GetPropertyTypeOf(object property) {
            if (property == null)
                return (null);

            if (property is DependencyProperty)
                return (((DependencyProperty)property).PropertyType);

            if (property is PropertyInfo)
                return (((PropertyInfo)property).PropertyType);

            throw new NotSupportedException(string.Format("Type {0} is not supported", property.GetType().FullName));
        }
    }
}
