/*
 * Markup extension that gives a dependency property one of four values depending on a button's
 * state: disabled, pressed, mouse over or normal. The extension only holds the four values and an
 * optional button name. For each use it builds an expression that finds the button and computes
 * the value for the button's current state. When the target is a FrameworkElement, the expression
 * also re-sets the target property whenever the button's enabled, pressed or mouse-over state
 * changes while the target is loaded.
 */
namespace FenraNo.Markup
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Markup;

    public class SiCButtonStateValuesExtension : SiCAdapterExtension<DependencyObject, object>
    {
        public SiCButtonStateValuesExtension()
        {
            // UnsetValue marks a state as not given, so the lookup in GetValue can fall back to
            // another state's value.
            this.Normal = this.MouseOver = this.Pressed = this.Disabled = DependencyProperty.UnsetValue;
        }

        public SiCButtonStateValuesExtension(string buttonName)
          : this()
        {
            this.ButtonName = buttonName;
        }

        #region  public  members

        public object Normal { get; set; }

        public object MouseOver { get; set; }

        public object Pressed { get; set; }

        public object Disabled { get; set; }

        /// <summary>
        /// Lets the name be passed as the first positional argument in XAML, matching the
        /// one-argument constructor.
        /// </summary>
        [ConstructorArgument("buttonName")]
        public string ButtonName { get; set; }
        #endregion  public  members

        #region protected methods functions operators

        protected override object BindProperty(
          DependencyObject targetObject,
          DependencyProperty targetProperty,
          IServiceProvider serviceProvider)
        {
            // The expression stays reachable through the Loaded and Unloaded handlers it attaches
            // to the target, so only its current value is returned here.
            return new SiCButtonStateValuesExpression(
              targetObject,
              targetProperty,
              this,
              serviceProvider).GetValue();
        }
        #endregion protected methods functions operators
    }

    internal class SiCButtonStateValuesExpression : SiCAdapterExpression<DependencyObject>
    {
        private static readonly DependencyPropertyDescriptor isMouseOverDescriptor =
          DependencyPropertyDescriptor.FromProperty(UIElement.IsMouseOverProperty, typeof(UIElement));

        private static readonly DependencyPropertyDescriptor isPressedDescriptor =
          DependencyPropertyDescriptor.FromProperty(ButtonBase.IsPressedProperty, typeof(ButtonBase));

        private readonly SiCButtonStateValuesExtension extension;
        private readonly ITypeDescriptorContext typeDescriptorContext;
        /// <summary>
        /// The target's value at the time the expression was created; it is returned when no state
        /// value applies at all.
        /// </summary>
        private readonly object oldValue;
        private ButtonBase button;

        internal SiCButtonStateValuesExpression(
          DependencyObject targetObject,
          DependencyProperty targetProperty,
          SiCButtonStateValuesExtension extension,
          IServiceProvider serviceProvider)
          : base(targetObject, targetProperty)
        {
            oldValue = targetObject.GetValue(targetProperty);
            this.extension = extension;
            typeDescriptorContext = serviceProvider as ITypeDescriptorContext;

            // A named button wins; otherwise the target itself if it is a button, otherwise the
            // target's templated parent, so inside a button template no name is needed.
            if (!string.IsNullOrEmpty(extension.ButtonName))
            {
                Reference reference = new Reference(this.extension.ButtonName);
                object value = reference.ProvideValue(serviceProvider);

                this.button = value as ButtonBase;
                if (this.button == null)
                {
                    // Thrown when the name resolves to an element that is not a ButtonBase.
                    throw new InvalidCastException(
                      string.Format(
                        "Element '{0}' is not a ButtonBase",
                        this.extension.ButtonName));
                }
            }
            else if (targetObject is ButtonBase)
            {
                this.button = (ButtonBase)targetObject;
            }
            else if (targetObject is FrameworkElement)
            {
                this.button =
                  ((FrameworkElement)targetObject).TemplatedParent as ButtonBase;
            }

            if (this.button == null)
            {
                throw new InvalidOperationException("Cannot Resolve any ButtonBase");
            }

            // Targets that are not FrameworkElements get only the initial value and are never
            // updated afterwards.
            if (targetObject is FrameworkElement)
            {
                FrameworkElement element = targetObject as FrameworkElement;
                element.Loaded += (sender, args) =>
                  {
                      // Subscribing on Loaded and unsubscribing on Unloaded ties the listening to
                      // the time the target is loaded; removal with a new delegate works because
                      // delegates compare equal by target and method.
                      this.button.IsEnabledChanged += new DependencyPropertyChangedEventHandler(this.button_IsEnabledChanged);
                      isMouseOverDescriptor.AddValueChanged(
                        this.button,
                        this.button_ValueChanged);
                      isPressedDescriptor.AddValueChanged(
                        this.button,
                        this.button_ValueChanged);
                  };
                element.Unloaded += (sender, args) =>
                  {
                      this.button.IsEnabledChanged -= new DependencyPropertyChangedEventHandler(this.button_IsEnabledChanged);
                      isMouseOverDescriptor.RemoveValueChanged(
                        this.button,
                        this.button_ValueChanged);
                      isPressedDescriptor.RemoveValueChanged(
                        this.button,
                        this.button_ValueChanged);
                  };
            }
        }

        private void button_ValueChanged(object sender, EventArgs e)
        {
            this.UpdateValue();
        }

        private void button_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.UpdateValue();
        }

        private void UpdateValue()
        {
            this.TargetObject.SetValue(this.TargetProperty, this.GetValue());
        }

        internal object GetValue()
        {
            object result = extension.Normal;

            // Precedence is disabled, then pressed, then mouse over, then normal. Missing values
            // fall back: pressed uses MouseOver and then Normal, while the others use Normal. For
            // example, with only Normal=Red and MouseOver=Blue set, a pressed button gives Blue.
            if (button.IsEnabled == false)
            {
                result = extension.Disabled;
                if (result == DependencyProperty.UnsetValue)
                {
                    result = this.extension.Normal;
                }
            }
            else if (button.IsPressed)
            {
                result = extension.Pressed;
                if (result == DependencyProperty.UnsetValue)
                {
                    result = this.extension.MouseOver;
                }

                if (result == DependencyProperty.UnsetValue)
                {
                    result = this.extension.Normal;
                }
            }
            else if (button.IsMouseOver)
            {
                result = extension.MouseOver;
                if (result == DependencyProperty.UnsetValue)
                {
                    result = this.extension.Normal;
                }
            }

            // Only reached when Normal is unset as well.
            if (result == DependencyProperty.UnsetValue)
            {
                return this.oldValue;
            }

            // The chosen value is handed to SiCTargetTypeConverter with the target property's type
            // and the type descriptor context taken from the service provider.
            return SiCTargetTypeConverter.Convert(result, this.TargetProperty.PropertyType, typeDescriptorContext);
        }
    }
}
