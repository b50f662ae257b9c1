/*
 * Resolves styles from resources. FindResource and TryFindResource look the key up in the given
 * Application, or Application.Current when the source is null. They can also search a
 * FrameworkElement's resource scope or any IDictionary. The Find variants throw when nothing is
 * found, and the Try variants return null. SelectStyleInternal then turns the resource into a
 * Style: a Style is returned as is, and a StyleSelector is asked with the item and container. Any
 * other resource type throws InvalidCastException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace FenraNo
{
	public class SiCStyleManager
	{
		private const string dataTemplateStoreName = "__SiCStyleManager_Style__";

		/// <summary>
		/// Throws when the key is absent, and also when the resource is neither a Style nor a
		/// selector that yields one.
		/// </summary>
		public static Style FindStyle(object resourceKey, object item, object source = null, DependencyObject container = null)
		{
			var pResource = FindResource(resourceKey, source);
			return SelectStyleInternal(pResource, resourceKey, item, container);
		}

		public static Style TryFindStyle(object resourceKey, object item, object source = null, DependencyObject container = null)
		{
			var pResource = TryFindResource(resourceKey, source);
			// A missing resource gives null, but a resource that is found and is not a usable
			// Style still throws.
			return pResource != null ? SelectStyleInternal(pResource, resourceKey, item, container) : null;
		}

		public static object FindResource(object resourceKey, object source = null)
		{
			if (resourceKey == null)
				throw new ArgumentNullException("resourceKey");

			if (source == null || source is Application)
				return ((source as Application) ?? Application.Current).FindResource(resourceKey);

			if (source is FrameworkElement)
				return ((FrameworkElement)source).FindResource(resourceKey);

			if (source is IDictionary)
			{
				// Through the IDictionary indexer, a key mapped to null is treated the same as a
				// missing key.
				var pResource = ((IDictionary)source)[resourceKey];
				if (pResource == null)
					throw new KeyNotFoundException(string.Format("Cannot find Resource'{0}' in {1}", resourceKey, SiCWpfTools.GetName(source, true)));
				return pResource;
			}

			throw new NotSupportedException(string.Format("Type {0} does not Supported Resources", resourceKey));
		}

		public static object TryFindResource(object resourceKey, object source = null)
		{
			if (resourceKey == null)
				throw new ArgumentNullException("resourceKey");

			if (source == null || source is Application)
				return ((source as Application) ?? Application.Current).TryFindResource(resourceKey);

			if (source is FrameworkElement)
				return ((FrameworkElement)source).TryFindResource(resourceKey);

			if (source is IDictionary)
				return ((IDictionary)source)[resourceKey];

			// Unlike FindResource, an unsupported source type yields null instead of an exception.
			return null;
		}

		internal static Style SelectStyleInternal(object resource, object key, object item, DependencyObject container)
		{
			if (resource is Style)
				return (Style)resource;

			var pStyleSelector = resource as StyleSelector;
			if (pStyleSelector != null)
			{
				// A selector that returns null counts as a failure; the message includes the key
				// when one was given.
				var pStyle = pStyleSelector.SelectStyle(item, container);
				if (pStyle != null)
					return pStyle;
				if (key != null)
					throw new InvalidOperationException(string.Format("StyleSelector with resource key '{0}' cannot result a Style", key));
				throw new InvalidOperationException("StyleSelector cannot result a Style");
			}

			if (key != null)
				throw new InvalidCastException(string.Format("Cannot convert Resource '{0}' ({1}) to Style", key, resource.GetType().FullName));
			throw new InvalidCastException(string.Format("Cannot convert Type {0} to Style", resource.GetType().FullName));
		}
	}
}
