/*
 * One push binding: it pushes the value of a property of the target element (also a read-only one, such as
 * ActualWidth) to the data source given by Path. Lying in a SiCPushBindingCollection, it has the element as
 * inheritance context, so a Path without a source resolves against the element's DataContext.
 */
using System.Windows;
using System.Windows.Data;

namespace FenraNo.Bindings
{
    public class SiCPushBinding : Freezable
    {
        /// <summary>Bound one way to source to <see cref="Path"/>: what is set here goes to the source.</summary>
        public static readonly DependencyProperty TargetPropertyMirrorProperty =
            DependencyProperty.Register("TargetPropertyMirror", typeof(object), typeof(SiCPushBinding));

        /// <summary>Bound one way to the target element's property: follows its value.</summary>
        public static readonly DependencyProperty TargetPropertyListenerProperty =
            DependencyProperty.Register("TargetPropertyListener", typeof(object), typeof(SiCPushBinding),
                                        new UIPropertyMetadata(null, OnTargetPropertyListenerChanged));

        /// <summary>Name of the dependency property of the target element whose value is pushed.</summary>
        public string TargetProperty { get; set; }

        /// <summary>Where the value goes, relative to the DataContext.</summary>
        public PropertyPath Path { get; set; }

        public object TargetPropertyMirror
        {
            get { return GetValue(TargetPropertyMirrorProperty); }
            set { SetValue(TargetPropertyMirrorProperty, value); }
        }

        public object TargetPropertyListener
        {
            get { return GetValue(TargetPropertyListenerProperty); }
            set { SetValue(TargetPropertyListenerProperty, value); }
        }

        /// <summary>
        /// Connects this push binding to the element whose property it pushes.
        /// </summary>
        public void SetupTargetBinding(FrameworkElement targetObject)
        {
            if (targetObject == null || string.IsNullOrEmpty(TargetProperty))
                return;

            DependencyProperty targetDependencyProperty = SiCWpfTools.GetProperty(targetObject, TargetProperty);
            if (targetDependencyProperty == null)
                return;

            Binding toSource = new Binding();
            toSource.Path = Path;
            toSource.Mode = BindingMode.OneWayToSource;
            BindingOperations.SetBinding(this, TargetPropertyMirrorProperty, toSource);

            Binding fromTarget = new Binding();
            fromTarget.Source = targetObject;
            fromTarget.Path = new PropertyPath(targetDependencyProperty);
            fromTarget.Mode = BindingMode.OneWay;
            BindingOperations.SetBinding(this, TargetPropertyListenerProperty, fromTarget);
        }

        private static void OnTargetPropertyListenerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SiCPushBinding)d).SetCurrentValue(TargetPropertyMirrorProperty, e.NewValue);
        }

        protected override Freezable CreateInstanceCore()
        {
            return new SiCPushBinding();
        }
    }
}
