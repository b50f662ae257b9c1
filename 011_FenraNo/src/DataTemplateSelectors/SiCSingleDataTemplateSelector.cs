/*
 * Template selector that returns a fixed Template or one found by ResourceKey, after filtering the
 * item by type.
 */
using System;
using System.Windows;
using FenraNo.Markup;
using System.Windows.Controls;

namespace FenraNo.DataTemplateSelectors
{
    public class SiCSingleDataTemplateSelector : DataTemplateSelector, SiIDataTemplateSelector
    {
        public SiCSingleDataTemplateSelector()
        {

        }

        public SiCSingleDataTemplateSelector(object resourceKey)
        {
            this.ResourceKey = resourceKey;
        }

        public DataTemplate Template { get; set; }

        public object ResourceKey { get; set; }

        public Type FilterItemType { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            return SelectTemplate(item, container, null);
        }
        /// <summary>
        /// Returns null when SiCDataTemplateFilterSelector.CheckItemType rejects the item for
        /// FilterItemType; otherwise Template takes precedence. The lookup searches
        /// resourceSelectorContext, or the application and then the main window when it is null. In
        /// that case ResourceKey must be non-null, or TryFindResource throws ArgumentNullException.
        /// </summary>
        public DataTemplate SelectTemplate(object item, DependencyObject container, SiIResourceSelectorContext resourceSelectorContext)
        {
            if (SiCDataTemplateFilterSelector.CheckItemType(item, this.FilterItemType) == false)
            {
                return null;
            }

            if (this.Template != null)
            {
                return this.Template;
            }

            return SiCDataTemplateManager.TryFindDataTemplate(this.ResourceKey, item, resourceSelectorContext, container);
        }
    }
}
