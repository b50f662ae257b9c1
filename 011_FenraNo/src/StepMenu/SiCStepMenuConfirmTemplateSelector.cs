/*
 * Chooses the data template for a step menu item. When confirm buttons are wanted, either always
 * or because the bound proxy's IsConfirmVisible is true, it picks one of four templates by the
 * item's StepMenuItemType and stamps an automation id on the item. Otherwise, or when no step menu
 * item is found, it defers to the nested selector and, without one, to the base selector. The
 * ContentProperty attribute lets the nested selector be written as the XAML child of this
 * selector.
 */
using FenraNo.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Automation;

namespace  FenraNo.StepMenu
{
    [ContentProperty("NoOkCancelTemplateSelector")]
    public class SiCStepMenuConfirmTemplateSelector : DataTemplateSelector
    {
        private DataTemplateSelector noOkCancelTemplateSelector;

        public SiCStepMenuConfirmTemplateSelector()
        {
        }

        public SiCStepMenuConfirmTemplateSelector(DataTemplateSelector noOkCancelTemplateSelector)
        {
            this.noOkCancelTemplateSelector = noOkCancelTemplateSelector;
        }

        public DataTemplateSelector NoOkCancelTemplateSelector
        {
            get
            {
                return noOkCancelTemplateSelector;
            }

            set
            {
                noOkCancelTemplateSelector = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Ok/Cancel templates are always used.
        /// </summary>
        public bool UseAlwaysOkCancelTemplates { get; set; }

        public DataTemplate SingleTemplate { get; set; }

        public DataTemplate StartArrowTemplate { get; set; }

        public DataTemplate ContinuousArrowTemplate { get; set; }

        public DataTemplate StopArrowTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            var smiitem = item as SiCStepMenuItemProxy;
            if (UseAlwaysOkCancelTemplates || (smiitem != null && smiitem.IsConfirmVisible))
            {
                var smi = container as SiCStepMenuItem;
                // The container may be an element inside a SiCStepMenuItem's template, so its
                // TemplatedParent is tried next.
                if (smi == null && container is FrameworkElement)
                {
                    smi = ((FrameworkElement)container).TemplatedParent as SiCStepMenuItem;
                }

                if (smi != null)
                {
                    // The id is the item's runtime type name plus the proxy's Group, or plus its
                    // ToString when Group is null. A SiCStepMenuItem in group "A" gets
                    // "SiCStepMenuItem_A", so all items of one group share an id.
                    if (smiitem != null)
                    {
                        if (smiitem.Group == null)
                        {
                            AutomationProperties.SetAutomationId(smi, smi.GetType().Name + "_" + smiitem);
                        }
                        else
                        {
                            AutomationProperties.SetAutomationId(smi, smi.GetType().Name + "_" + smiitem.Group);
                        }
                    }

                    // A matching case returns its template even when that template property was
                    // never set. Any other type value falls through to the warning and the
                    // fallback selectors.
                    switch (smi.StepMenuItemType)
                    {
                        case SiEStepMenuItemType.Single:
                            return SingleTemplate;
                        case SiEStepMenuItemType.StartArrow:
                            return StartArrowTemplate;
                        case SiEStepMenuItemType.ContinuousArrow:
                            return ContinuousArrowTemplate;
                        case SiEStepMenuItemType.StopArrow:
                            return StopArrowTemplate;
                    }
                }

                if (SiCLogger.IsDevelopmentLoggingEnabled)
                {
                    SiCDebugHelper.WarningWithSource(new SiCCallSiteInfo(), this, "container '{0}' is not based on SiCStepMenuItem", SiCDebugHelper.IndentifyObject(container));
                }
            }

            // This path is reached both when no confirm templates are wanted and when the confirm
            // path found no template to return.
            if (noOkCancelTemplateSelector != null)
            {
                return noOkCancelTemplateSelector.SelectTemplate(item, container);
            }

            return base.SelectTemplate(item, container);
        }
    }
}
