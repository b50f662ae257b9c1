/*
 * Watches RenderTransform along a chain of visuals from a child up to an ancestor and raises
 * PathEvent when any element on it gets a new RenderTransform or an unfrozen one changes. The base
 * walk calls Register for each visual on the way up. Register hooks a property-change descriptor
 * and the transform's Changed event, and records the current transform in oldValues.
 * TranformPropertyChanged uses that record to move the Changed hook from the old transform to the
 * new one. RegisterToVisual covers two branches that meet at a shared ancestor.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace FenraNo.BackgroundEffect
{
    internal class SiCTransformChangedPath : SiCEventPath<Visual, object, System.EventArgs>
    {
        /// <summary>
        /// One descriptor for UIElement.RenderTransformProperty, shared by all instances.
        /// </summary>
        private static DependencyPropertyDescriptor descriptor = DependencyPropertyDescriptor.FromProperty(UIElement.RenderTransformProperty, typeof(UIElement));

        /// <summary>
        /// Maps each registered element to the transform that currently carries this path's Changed
        /// handler.
        /// </summary>
        private ListDictionary oldValues;

        /// <summary>
        /// Only if an ancestor is specified will the Event Transform be registered.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="ancestor"></param>
        internal void EnsurePath(Visual target, Visual ancestor)
        {
            // While Registered is true, later calls do nothing, even with other arguments.
            if (ancestor != null)
            {
                if(!Registered)
                {
                    this.RegisterToAncestor(target, ancestor);
                }
            }
        }

        internal void EnsurePath(Visual target, Visual ancestor, Visual source)
        {
            if (ancestor != null )
            {
                if(!base.Registered)
                {
                    this.RegisterToVisual(target, ancestor, source);
                }
            }
        }

        /// <summary>
        /// Registers child1 up to and including the ancestor, then child2 up to just below it, so
        /// the shared ancestor is hooked once. For example, chains child1→A→R and child2→B→R
        /// register child1, A, R, child2 and B. Register always returns true here, so failure means
        /// a walk reached the root without meeting the ancestor, and then nothing stays registered.
        /// </summary>
        internal bool RegisterToVisual(Visual child1, Visual ancestor, Visual child2)
        {
            UnregisterAll();
            Registered = base.RegisterToAncestorCore(child1, ancestor, true);
            if (!Registered)
            {
                UnregisterAll();
                return false;
            }
            Registered = base.RegisterToAncestorCore(child2, ancestor, false);
            if (!Registered)
            {
                UnregisterAll();
                return false;
            }
            return Registered;
        }

        #region Path Registration overrides

        protected override bool Register(Visual eventSource)
        {
            UIElement element = eventSource as UIElement;
            if (element != null)
            {
                if (oldValues == null)
                {
                    oldValues = new ListDictionary();
                }
                // Delegates with the same target and method compare equal, so RemoveValueChanged
                // in Unregister matches this handler.
                descriptor.AddValueChanged(element, new System.EventHandler(TranformPropertyChanged));
                Transform rtrans = element.RenderTransform;
                // The indexer adds or replaces the entry for this element.
                oldValues[eventSource] = rtrans;
                // Frozen transforms cannot change, so only unfrozen ones get a Changed handler.
                if (rtrans != null && !rtrans.IsFrozen)
                {
                    // OnPathEvent matches the EventHandler signature, so a transform change raises
                    // PathEvent with the transform as sender.
                    rtrans.Changed += new System.EventHandler(OnPathEvent);
                }
            }
            return true;
        }

        protected override bool Unregister(Visual eventSource)
        {
            UIElement element = eventSource as UIElement;
            if (element != null)
            {
                descriptor.RemoveValueChanged(element, new System.EventHandler(TranformPropertyChanged));
                oldValues.Remove(element);
                // The current RenderTransform is the one hooked, because TranformPropertyChanged
                // keeps the hook in step with oldValues.
                Transform rtrans = element.RenderTransform;
                if (rtrans != null && !rtrans.IsFrozen)
                {
                    rtrans.Changed -= new System.EventHandler(OnPathEvent);
                }
            }
            return true;
        }

        protected override Visual GetParent(Visual eventSource)
        {
            // Returns null at the tree root, which ends the base class walk.
            return VisualTreeHelper.GetParent(eventSource) as Visual;
        }

        #endregion Path Registration overrides

        /// <summary>
        /// Moves the Changed hook from the recorded transform to the new one, updates the record,
        /// then raises PathEvent with the element as sender; reassigning the same instance does
        /// nothing.
        /// </summary>
        private void TranformPropertyChanged(object sender, System.EventArgs e)
        {
            // change event handler
            UIElement element = sender as UIElement;
            if (element != null)
            {
                Transform oldTransform = (Transform)oldValues[element];
                Transform newTransform = element.RenderTransform;
                if (oldTransform == newTransform)
                {
                    return;
                }

                if (oldTransform != null && !oldTransform.IsFrozen)
                {
                    oldTransform.Changed -= new System.EventHandler(OnPathEvent);
                }
                if (newTransform != null && !newTransform.IsFrozen)
                {
                    newTransform.Changed += new System.EventHandler(OnPathEvent);
                }
                oldValues[element] = newTransform;
                this.OnPathEvent(sender, e);
            }
        }

        /// <summary>
        /// Compares transforms by matrix, treating null as Identity. For example, null and a
        /// TranslateTransform of (0,0) compare equal because both have the identity matrix.
        /// </summary>
        public static bool Equals(Transform trans1, Transform trans2)
        {
            if (trans1 == trans2)
            {
                return true;
            }
            if (trans1 == null)
            {
                trans1 = Transform.Identity;
            }
            if (trans2 == null)
            {
                trans2 = Transform.Identity;
            }
            if (trans1 == trans2)
            {
                return true;
            }
            return object.Equals(trans1.Value, trans2.Value);
        }
    }
}
