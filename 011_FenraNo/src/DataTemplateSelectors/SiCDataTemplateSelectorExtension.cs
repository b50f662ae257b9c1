/*
 * A markup extension that wraps a DataTemplateSelector and, when the selector implements
 * SiIDataTemplateSelector, hands it a resource selector context built from the XAML service
 * provider. The context is captured once in ProvideValue and then reused by
 * SiCDataTemplateSelectorWithContext for every later SelectTemplate call.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using FenraNo.Markup;


namespace FenraNo.DataTemplateSelectors
{
    public class SiCDataTemplateSelectorExtension : MarkupExtension
    {
        public SiCDataTemplateSelectorExtension()
        { }

        public SiCDataTemplateSelectorExtension(DataTemplateSelector dataTemplateSelector)
        {
            this.DataTemplateSelector = dataTemplateSelector;
        }

        /// <summary>
        /// Gets or sets the wrapped DataTemplateSelector.
        /// </summary>
        [ConstructorArgument("dataTemplateSelector")]
        public DataTemplateSelector DataTemplateSelector { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            SiCResourceSelectorContext context;
            // Because && short-circuits, the context is only built when the selector implements
            // SiIDataTemplateSelector; both checks must pass before it is wrapped.
            if (DataTemplateSelector is SiIDataTemplateSelector
                && SiCResourceSelectorContext.CreateResourceSelectorContext(serviceProvider,
                out context, this.GetType()))
            {
                return new SiCDataTemplateSelectorWithContext((SiIDataTemplateSelector)DataTemplateSelector, context);
            }

            // This also covers a failed context creation, so the caller gets the plain selector,
            // or null when none was set.
            return this.DataTemplateSelector;
        }
    }

    public class SiCDataTemplateSelectorWithContext : DataTemplateSelector
    {
        readonly SiIDataTemplateSelector _dataTemplateSelector;
        readonly SiIResourceSelectorContext _resourceSelectorContext;

        public SiCDataTemplateSelectorWithContext(SiIDataTemplateSelector dataTemplateSelector, SiIResourceSelectorContext resourceSelectorContext)
        {
            this._dataTemplateSelector = dataTemplateSelector;
            this._resourceSelectorContext = resourceSelectorContext;
        }

        /// <summary>
        /// Routes WPF's two-argument call to the three-argument overload with the stored context.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            return _dataTemplateSelector.SelectTemplate(item, container, _resourceSelectorContext);
        }
    }
}
