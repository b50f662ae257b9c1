// Stand-in for Microsoft.Expression.Interactivity.VisualStateUtilities of the Blend interactions library
// (not served here): finds the nearest control that holds visual states and switches its state.
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Microsoft.Expression.Interactivity
{
    public static class VisualStateUtilities
    {
        /// <summary>
        /// Walks up from contextElement to the first element that defines visual state groups and gives the element
        /// whose states they are: the control whose template holds them, else the element itself.
        /// </summary>
        public static bool TryFindNearestStatefulControl(FrameworkElement contextElement, out FrameworkElement resolvedControl)
        {
            FrameworkElement element = contextElement;
            while (element != null)
            {
                if (HasVisualStateGroupsDefined(element))
                {
                    resolvedControl = element.TemplatedParent as FrameworkElement ?? element;
                    return true;
                }
                element = (element.Parent ?? VisualTreeHelper.GetParent(element)) as FrameworkElement;
            }
            resolvedControl = null;
            return false;
        }

        public static bool GoToState(FrameworkElement element, string stateName, bool useTransitions)
        {
            if (string.IsNullOrEmpty(stateName))
                return false;
            if (element is Control control)
            {
                control.ApplyTemplate();
                return VisualStateManager.GoToState(control, stateName, useTransitions);
            }
            return VisualStateManager.GoToElementState(element, stateName, useTransitions);
        }

        private static bool HasVisualStateGroupsDefined(FrameworkElement element)
        {
            if (element == null)
                return false;
            IList groups = VisualStateManager.GetVisualStateGroups(element);
            return groups != null && groups.Count > 0;
        }
    }
}

namespace Microsoft.Expression.Interactivity.Layout
{
    // Stand-in for the layout behaviours namespace of the Blend interactions library: FenraNo imports it and uses
    // none of its types, so it holds only this placeholder.
    internal static class NamespacePlaceholder
    {
    }
}
