using System.Windows;

namespace FenraNo.Behaviors
{
    /// <summary>
    /// Behavior base
    /// </summary>
    public class SiCBehavior<TAttachedObject> : SiCBindableObject
        where TAttachedObject : DependencyObject
    {
        /// <summary>
        /// objeect to attach
        /// </summary>
        private TAttachedObject attachedObject;

        /// <summary>
        /// Gets the attached object
        /// </summary>
        public TAttachedObject AttachedObject
        {
            get { return attachedObject; }
        }

        /// <summary>
        /// Default behavior property changed handler.
        /// Sets the per instance Bindings
        /// </summary>
        protected static void BehaviorPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Get Attached instance
            TAttachedObject attachObject = sender as TAttachedObject;

            // Remove old behavior
            SiCBehavior<TAttachedObject> oldBehavior = args.OldValue as SiCBehavior<TAttachedObject>;

            // Behavior change?
            if (oldBehavior != null && oldBehavior.attachedObject == attachObject)
            {
                oldBehavior.SetAttachedObject(null);
            }

            // Set new behavior
            SiCBehavior<TAttachedObject> newBehavior = args.NewValue as SiCBehavior<TAttachedObject>;
            if (newBehavior != null)
            {
                newBehavior.SetAttachedObject(attachObject);
            }
        }

        private void SetAttachedObject(TAttachedObject newObject)
        {
            TAttachedObject oldObject = attachedObject;

            attachedObject = newObject;

            OnAttachedObjectChanged(oldObject, newObject);
        }

        /// <summary>
        /// Called on attached object changed.
        /// Override this method for own stuff...
        /// </summary>
        protected virtual void OnAttachedObjectChanged(object oldObject, object newObject)
        {
        }
    }
}
