/*
 * Static helpers that copy, bind and style dependency properties on target elements and inspect
 * WPF binding objects. SyncColumnProperty uses IsDefaultValue to choose between copying and
 * clearing, and IsOneWay recurses into PriorityBinding children. The methods share no state and
 * need no particular call order.
 */
using System.Windows;
using System.Windows.Data;
using System.Collections.ObjectModel;

namespace FenraNo.CustomControls
{
    static class SiCDataGridHelper
    {
        public static bool IsDefaultValue(DependencyObject d,
                                  DependencyProperty dp)
        {
            // True only when no local, style, template, inherited or other source supplies the
            // value, so the property is still reporting its metadata default.
            return DependencyPropertyHelper.GetValueSource(d, dp).BaseValueSource == BaseValueSource.Default;
        }

        public static void SyncColumnProperty(DependencyObject source, DependencyObject target, DependencyProperty targetProperty, DependencyProperty sourceProperty)
        {
            // A default on the source clears the target rather than copying it. The target then
            // falls back to its own default or style instead of having the source's default pinned
            // as a local value. Note that the target property comes before the source property in
            // the parameter list.
            if (IsDefaultValue(source, sourceProperty))
            {
                target.ClearValue(targetProperty);
            }
            else
            {
                target.SetValue(targetProperty, source.GetValue(sourceProperty));
            }
        }

        public static void ApplyBinding(DependencyObject target, DependencyProperty property, BindingBase binding)
        {
            // A null binding removes any existing binding on the property instead of leaving the
            // old one in place.
            if (binding != null)
            {
                BindingOperations.SetBinding(target, property, binding);
            }
            else
            {
                BindingOperations.ClearBinding(target, property);
            }
        }

        public static void ApplyStyle(bool isEditing, bool defaultToElementStyle, FrameworkElement element, Style editingElementStyle, Style elementStyle)
        {
            Style s = isEditing ? editingElementStyle : elementStyle;
            // While editing, a missing editing style falls back to the display style only when
            // defaultToElementStyle is set.
            if (isEditing)
            {
                if (defaultToElementStyle && (s == null))
                {
                    s = elementStyle;
                }
            }
            // With no style chosen, the element keeps whatever Style it already has.
            if (s != null)
            {
                element.Style = s;
            }
        }

        public static bool IsOneWay(BindingBase bindingBase)
        {
            if (bindingBase == null)
                return false;

            Binding binding = bindingBase as Binding;
            if (binding != null)
            {
                return (binding.Mode == BindingMode.OneWay);
            }

            MultiBinding multiBinding = bindingBase as MultiBinding;
            if (multiBinding != null)
            {
                return (multiBinding.Mode == BindingMode.OneWay);
            }

            // A PriorityBinding has no single Mode, so it counts as one-way if any inner binding
            // is; for example, children OneWay and TwoWay yield true.
            PriorityBinding priorityBinding = bindingBase as PriorityBinding;
            if (priorityBinding != null)
            {
                Collection<BindingBase> innerBindings = priorityBinding.Bindings;
                int count = innerBindings.Count;
                for (int i = 0; i < count; ++i)
                {
                    if (IsOneWay(innerBindings[i]))
                        return true;
                }
            }

            return false;
        }

        // Retrieves Path value from Binding object
        public static string ExtractPropertyNameFromBinding(BindingBase currentBindingBase)
        {
            string sRetval      = string.Empty;
            Binding binding     = currentBindingBase as Binding;
            MultiBinding mbinding   = currentBindingBase as MultiBinding;
            // Retrieve property name 
            if ((binding != null) && (binding.Path != null))
            {
                sRetval = binding.Path.Path;
            }
            else if ((mbinding != null) && (mbinding.Bindings != null) && (mbinding.Bindings.Count > 0))
            {
                // For a MultiBinding only the first child is examined; if that child is not a
                // plain Binding or has no Path, the result stays empty.
                binding = mbinding.Bindings[0] as Binding;
                if ((binding != null) && (binding.Path != null))
                {
                    sRetval = binding.Path.Path;
                }
            }

            // Returns an empty string, never null, for null input or any other binding type.
            return sRetval;
        }
    }
}
