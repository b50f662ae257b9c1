/*
 * Holds push bindings for one element. Each binding added to the collection is immediately
 * connected to the element given at construction by calling SetupTargetBinding.
 */
using System.Collections.Specialized;
using System.Windows;

namespace FenraNo.Bindings
{
    /// <summary>
    /// Klasse für die DependencyProperty 'PushBindings'. Sie ist vom Typ
    /// <see cref="FreezableCollection{T}"/> da diese 
    /// InheritanceContext-Eigenschaften an ihre Kinder weiterreicht.
    /// Der Binding-Source (meist Data-Context) kann daher im Binding-Objekt zuverlässig ausgewertet werden.
    /// </summary>
    public class SiCPushBindingCollection : FreezableCollection<SiCPushBinding>
    {
        /// <summary>
        /// Der Ziel-Guielement, an dem die Pushbindings ausgewertet werden sollen.
        /// </summary>
        public FrameworkElement TargetObject { get; private set; }

        /// <summary>
        /// The target element is fixed for the lifetime of the collection, and every binding added
        /// later is set up against it.
        /// </summary>
        public SiCPushBindingCollection(FrameworkElement targetObject)
        {
            this.TargetObject = targetObject;
            ((INotifyCollectionChanged)this).CollectionChanged += CollectionChanged;
        }

        private void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only additions are handled. Remove, Replace and Reset do not call anything on the
            // affected bindings.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (SiCPushBinding newBinding in e.NewItems)
                {
                    // Each new binding is handed the target element so it can set up its binding
                    // there.
                    newBinding.SetupTargetBinding(this.TargetObject);
                }
            }
        }
    }
}
