/*
 * Observable collection whose change notices can be paused. While paused, no CollectionChanged is
 * raised; when the pause ends, a single Reset notice tells listeners to reload. AddRange uses this
 * to turn many additions into one notice.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace FenraNo.Collection
{
    /// <summary>
    ///     Basis-Klasse für die ItemCollection in allen Guielement-Objekten. Hier wird das nachträgliche Hinzufügen und Ändern
    ///     von Items überschrieben und über eine neue ItemsChanged-Eigenschaft realisiert. Außerdem kann das Setzen der Eigenschaften 
    ///     über das Ausserkraftsetzen der Eigenschaft "SuppressCollectionChangedEvent" verhindert.
    /// </summary>
    /// <typeparam name="T">Der enthaltene Objekt-Typ.</typeparam>
    public class SiCObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// While true, OnCollectionChanged drops every notice.
        /// </summary>
        private bool _suppressCollectionChangedEvent;

        /// <summary>
        ///     Gets or sets a value indicating whether [suppress collection changed event].
        ///     Wird verwendet um eine Aktion-&gt; Reset an die autogenerierte UI zu senden. Wird auch verwendet, um das Data-Binding auszuschalten.
        /// </summary>
        public bool SuppressCollectionChangedEvent
        {
            get { return _suppressCollectionChangedEvent; }
            set
            {
                var endSuppress = false;
                // Only a change from true to false sends the Reset. Setting false twice, or true
                // twice, does nothing.
                if (_suppressCollectionChangedEvent && !value)
                {
                    endSuppress = true;
                }

                // The flag is cleared before the Reset is raised, otherwise OnCollectionChanged
                // would drop it.
                _suppressCollectionChangedEvent = value;

                if (endSuppress)
                {
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                }
            }
        }

        public void AddRange(IEnumerable<T> list)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            // AddRange ends only a pause it started itself. If the caller had already paused, it
            // stays paused and the caller's own end sends the single Reset.
            bool blockSuppressed = false; // Für Blockende verwenden ...
            if (!SuppressCollectionChangedEvent)
            {
                SuppressCollectionChangedEvent = blockSuppressed = true;
            }

            foreach (T item in list)
            {
                // Adding three items without an earlier pause gives one Reset instead of three Add
                // notices. An empty list still starts and ends a pause, so it also sends one
                // Reset.
                Add(item);
            }

            if (blockSuppressed)
            {
                SuppressCollectionChangedEvent = blockSuppressed = false;
            }
        }

        /// <summary>
        ///     Wird ausgelöst, sobald sich die Zusammensetzung der Collection ändert.
        /// </summary>
        /// <param name="e">Die Argumente für das ausgelöste Event.</param>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Only CollectionChanged is blocked. ObservableCollection raises its Count and indexer
            // property notices through a separate path, so those still arrive while paused.
            if (!_suppressCollectionChangedEvent)
            {
                base.OnCollectionChanged(e);
            }
        }
    }
}
