/*
 * Template selection contract that, unlike DataTemplateSelector.SelectTemplate, also receives a
 * resource selector context.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Resources;
using FenraNo.Markup;

namespace FenraNo.DataTemplateSelectors
{
	public interface SiIDataTemplateSelector
	{
		DataTemplate SelectTemplate(object item, DependencyObject container, SiIResourceSelectorContext resourceSelectorContext);
	}
}
