using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace FenraNo.Markup
{
    // wraps normal bindings so that relative (self) bindings
    // can be used for datacontrols.
    // Usage is the same as a normal binding.
    public class SiCBindingEx : MarkupExtension
    {
        /// <summary>
        /// Helper target class for inline SiCBindingEx bindings.
        /// </summary>
        private class BindingTarget : DependencyObject
        {
            public BindingTarget(DependencyPropertyChangedEventHandler valueChanged)
            {
                _valueChanged = valueChanged;
            }

            public static readonly DependencyProperty ValueProperty =
                DependencyProperty.Register("Value", typeof(object), typeof(BindingTarget),
                new FrameworkPropertyMetadata(null, new PropertyChangedCallback(ValuePropertyChanged)));

            public object Value { get { return GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }
            private static void ValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
            {
                BindingTarget target = (BindingTarget)sender;
                if (target._valueChanged != null)
                    target._valueChanged(sender, args);
            }

            private DependencyPropertyChangedEventHandler _valueChanged;
        }

        /// <summary>
        /// Placeholder Binding for XAML inline binding declarations.
        /// </summary>
        private readonly Binding _binding = new Binding();


        /// <summary>
        /// Initializes a new instance of the SiCBindingEx class.
        /// </summary>
        public SiCBindingEx()
        {
        }

        /// <summary>
        /// Initializes a new instance of the SiCBindingEx class with the given path as parameter.
        /// </summary>
        /// <param name="path"></param>
        public SiCBindingEx(string path)
        {
            this.Path = new PropertyPath(path);
        }

        /// <summary>
        /// Gets or sets the Path to follow to the wrapped binding.
        /// </summary>
        public PropertyPath Path
        {
            // Passthru wrapped Binding.Path
            get { return _binding.Path; }
            set { _binding.Path = value; }
        }

        /// <summary>
        /// Gets or sets the ElementName to wrapped binding.
        /// </summary>
        public string ElementName
        {
            // Passthru wrapped Binding.ElementName
            get { return _binding.ElementName; }
            set { _binding.ElementName = value; }
        }

        /// <summary>
        /// Gets or sets the Converter for the wrapped binding.
        /// </summary>
        public virtual IValueConverter Converter
        {
            // Passthru wrapped Binding.Converter
            get { return _binding.Converter; }
            set { _binding.Converter = value; }
        }

        /// <summary>
        /// Gets or sets the Mode of the wrapped binding.
        /// </summary>
        public BindingMode Mode
        {
            // Passthru wrapped Binding.Mode
            get { return _binding.Mode; }
            set { _binding.Mode = value; }
        }

        /// <summary>
        /// Gets or sets the FallbackValue to Binding.
        /// </summary>
        public object FallbackValue
        {
            // Passthru wrapped Binding.FallbackValue
            get { return _binding.FallbackValue; }
            set { _binding.FallbackValue = value; }
        }

        /// <summary>
        /// Gets or sets the Source of the wrapped binding.
        /// </summary>
        public object Source
        {
            // Passthru wrapped Binding.Source
            get { return _binding.Source; }
            set { _binding.Source = value; }
        }

        /// <summary>
        /// Gets or sets the RelativeSource to binding.
        /// </summary>
        public RelativeSource RelativeSource
        {
            // Passthru wrapped Binding.RelativeSource
            get { return _binding.RelativeSource; }
            set { _binding.RelativeSource = value; }
        }

        protected Binding Binding
        {
            get { return _binding; }
        }

        public override object ProvideValue(System.IServiceProvider serviceProvider)
        {
            IProvideValueTarget targetProvider = (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));
            if (targetProvider == null)
                return this;

            if (targetProvider.TargetObject == null || targetProvider.TargetObject.GetType().FullName == "System.Windows.SharedDp")
                return this;

            if (targetProvider.TargetProperty == null)
                throw new NullReferenceException(this.GetType().FullName + ": TargetProperty is not set");

            if (targetProvider.TargetObject is SiCCollectionViewExtensionBase)
            {
                return _binding;
            }

            return _binding.ProvideValue(serviceProvider);
        }

        public static BindingExpressionBase Connect(Binding binding, DependencyPropertyChangedEventHandler valueChanged)
        {
            BindingTarget target = new BindingTarget(valueChanged);
            return BindingOperations.SetBinding(target, BindingTarget.ValueProperty, binding);
        }
    }


}
