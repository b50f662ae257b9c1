/*
 * Extends CollectionViewSource with two bindable properties. SourceBinding takes any enumerable
 * and mirrors its items into an ObservableCollection<object> held as Source, while ViewBinding
 * exposes the current View so other properties can bind to it. When the bound collection raises
 * CollectionChanged, the same change is replayed on the copy, so the view works on the copy and
 * not on the bound collection. The _inSetView flag ties the View mirror together:
 * OnPropertyChanged raises it while pushing the new View, and the coerce callback replaces any
 * other write with the current View.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace FenraNo.Collections
{
    /// <summary>
    /// CollectionViewSource-Implementierung mit Binding.
    /// Es wird eine zusätzliche Dependency Property ViewBinding verwendet
    /// Außerdem kann die View-Eigenschaft selbst nur gelesen werden
    /// </summary>
    public class SiCCollectionViewSourceExt : CollectionViewSource
    {
        /// <summary>
        /// set from external?
        /// </summary>
        private Boolean _inSetView;

        /// <summary>
        /// Read-only in effect: the CLR setter throws, and any SetValue or binding write made
        /// outside OnPropertyChanged is coerced back to the current View.
        /// </summary>
        public static readonly DependencyProperty ViewBindingProperty =
            DependencyProperty.Register(
                "ViewBinding",
                typeof(IEnumerable),
                typeof(SiCCollectionViewSourceExt),
                new FrameworkPropertyMetadata(
                    null,
                    null,
                    new CoerceValueCallback(CheckAccessCallback)
                )
            );

        public IEnumerable ViewBinding
        {
            get { return (IEnumerable)GetValue(ViewBindingProperty); }
            set
            {
                throw new NotSupportedException("ViewBinding must not set from external");
            }
        }

        private static Object CheckAccessCallback(DependencyObject obj, Object value)
        {
            SiCCollectionViewSourceExt owner = obj as SiCCollectionViewSourceExt;

            if (owner == null)
                return value;

            // Only the write made from OnPropertyChanged while _inSetView is true passes the
            // incoming value through unchanged.
            if (owner._inSetView)
                return value;

            return owner.View;
        }

        public static readonly DependencyProperty SourceBindingProperty =
            DependencyProperty.Register(
                "SourceBinding",
                typeof(IEnumerable),
                typeof(SiCCollectionViewSourceExt),
                new FrameworkPropertyMetadata(
                    null,
                    new PropertyChangedCallback(OnSourceBindingChanged)
                )
            );

        public IEnumerable SourceBinding
        {
            get { return (IEnumerable)GetValue(SourceBindingProperty); }
            set { SetValue(SourceBindingProperty, value); }
        }

        private static void OnSourceBindingChanged (DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCCollectionViewSourceExt self = sender as SiCCollectionViewSourceExt;

            // alte observable Collection
            INotifyCollectionChanged oldObservable = args.OldValue as INotifyCollectionChanged;

            // neue observable Collection
            INotifyCollectionChanged newObservable = args.NewValue as INotifyCollectionChanged;

            // neue enumerable Collection
            IEnumerable<object> enumerable = args.NewValue is IEnumerable
                ? ((IEnumerable)args.NewValue).Cast<object>()
                : null;

            // alten CollectionChanged-Handler entfernen
            if (oldObservable != null)
                oldObservable.CollectionChanged -= self.NotifyList_CollectionChanged;

            // neuer CollectionChanged-Handler
            if (newObservable != null)
                newObservable.CollectionChanged += self.NotifyList_CollectionChanged;

            // vorhandene Source wird aktualisiert.
            if (self.Source is ObservableCollection<object>)
            {
                var observableSource = self.Source as ObservableCollection<object>;

                // The existing copy is reused, so anything already bound to the view keeps the
                // same Source. Its items are replaced with those of the new collection, or left
                // empty when the new value is null or not enumerable.
                observableSource.Clear();

                // einfüllen vom binding
                if (enumerable != null)
                {
                    foreach (var element in enumerable)
                    {
                        observableSource.Add(element);
                    }
                }
            }

            // sonst wird eine neue ObservableCollection mit den Daten des Bindings erzeugt
            else
            {
                // Used on the first assignment, or when Source holds something else. A fresh copy
                // is created, and it is empty when there is nothing to enumerate.
                self.Source = enumerable != null
                    ? new ObservableCollection<object>(enumerable)
                    : new ObservableCollection<object>();
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == CollectionViewSource.ViewProperty)
            {
                try
                {
                    // The flag is raised before ViewBinding is written so that CheckAccessCallback
                    // accepts the new View. The finally block clears the flag even if a handler
                    // throws, so later external writes stay blocked.
                    _inSetView = true;
                    SetValue(SiCCollectionViewSourceExt.ViewBindingProperty, e.NewValue);
                    base.OnPropertyChanged(e);
                }
                finally
                {
                    _inSetView = false;
                }
            }
            else
            {
                base.OnPropertyChanged(e);
            }
        }

        private void NotifyList_CollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            // Source ist eine ObservableCollection
            if (Source is ObservableCollection<object>)
            {
                var observableSource = Source as ObservableCollection<object>;

                // alle Daten löschen
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    observableSource.Clear();
                    // A reset rebuilds the copy from the sender, which is the bound collection
                    // this handler is subscribed to.
                    foreach (var element in (IEnumerable)sender)
                    {
                        observableSource.Add(element);
                    }
                }

                // zu löschende Daten
                if (e.OldItems != null)
                {
                    foreach (var element in e.OldItems)
                    {
                        // Removing at the same start index once per old item works because later
                        // items shift down. For example, removing 2 items from index 3 calls
                        // RemoveAt(3) twice. Without an index, the first equal element is removed.
                        if (e.OldStartingIndex >= 0)
                            observableSource.RemoveAt(e.OldStartingIndex);
                        else
                            observableSource.Remove(element);
                    }
                }

                // neue Daten
                if (e.NewItems != null)
                {
                    // Move and Replace carry both OldItems and NewItems, so they replay as a
                    // removal followed by an insertion. For example, 2 new items at index 5 go to
                    // positions 5 and 6; with no index they are appended.
                    int index = e.NewStartingIndex;
                    foreach (var element in e.NewItems)
                    {
                        if (index >= 0)
                            observableSource.Insert(index++, element);
                        else
                            observableSource.Add(element);
                    }
                }
            }
        }
    }
}
