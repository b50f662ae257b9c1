// Stand-in for System.Windows.Interactivity.TriggerAction and TargetedTriggerAction<T> of the Blend
// interactivity library (not served here): an action attached to an element that acts on a target, given
// as an object (TargetObject), by name (TargetName) or, without either, the element itself.
namespace System.Windows.Interactivity
{
    /// <summary>
    /// Has no Attach or Detach and nothing sets the associated element, so AssociatedObject stays
    /// null, OnAttached never runs and Invoke is never called here; in Blend a trigger attaches the
    /// action to its element and invokes it while IsEnabled is true.
    /// </summary>
    public abstract class TriggerAction : DependencyObject
    {
        private DependencyObject _associatedObject;

        protected DependencyObject AssociatedObject
        {
            get { return _associatedObject; }
        }

        protected abstract void Invoke(object parameter);

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }

    public abstract class TargetedTriggerAction<T> : TriggerAction where T : class
    {
        public static readonly DependencyProperty TargetObjectProperty = DependencyProperty.Register(
            "TargetObject", typeof(object), typeof(TargetedTriggerAction<T>), new PropertyMetadata(null, OnTargetSourceChanged));

        public static readonly DependencyProperty TargetNameProperty = DependencyProperty.Register(
            "TargetName", typeof(string), typeof(TargetedTriggerAction<T>), new PropertyMetadata(null, OnTargetSourceChanged));

        private T _target;

        public object TargetObject
        {
            get { return GetValue(TargetObjectProperty); }
            set { SetValue(TargetObjectProperty, value); }
        }

        public string TargetName
        {
            get { return (string)GetValue(TargetNameProperty); }
            set { SetValue(TargetNameProperty, value); }
        }

        protected T Target
        {
            get { return ResolveTarget(); }
        }

        protected virtual void OnTargetChanged(T oldTarget, T newTarget)
        {
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            UpdateTarget();
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            var oldTarget = _target;
            _target = null;
            if (oldTarget != null)
                OnTargetChanged(oldTarget, null);
        }

        private static void OnTargetSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TargetedTriggerAction<T>)d).UpdateTarget();
        }

        private T ResolveTarget()
        {
            if (ReadLocalValue(TargetObjectProperty) != DependencyProperty.UnsetValue)
                return TargetObject as T;
            var associated = AssociatedObject;
            if (string.IsNullOrEmpty(TargetName))
                return associated as T;
            var element = associated as FrameworkElement;
            return element?.FindName(TargetName) as T;
        }

        private void UpdateTarget()
        {
            if (AssociatedObject == null)
                return;
            var oldTarget = _target;
            var newTarget = ResolveTarget();
            _target = newTarget;
            if (!ReferenceEquals(oldTarget, newTarget) || oldTarget == null)
                OnTargetChanged(oldTarget, newTarget);
        }
    }
}
