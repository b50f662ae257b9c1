/*
 * Wraps a CollectionViewSource so that its source must be a sequence of one element type, and
 * turns the view's current-item moves into a typed CurrentItemChanged event. The typed Source
 * property keeps its own copy of the sequence and also hands it to the base. The OnSourceChanged
 * override rejects any other type when a value is assigned through the untyped base property. When
 * the view's current item moves, the handler clears IsSelected on the previous item and sets it on
 * the new one, where they implement SiISelectable. It then raises the event with the old and new
 * items and positions, and stores the new pair for the next move.
 */
using FenraNo.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Markup;

namespace FenraNo.Collections
{
    /// <summary>
    /// Type safe Extension for CollectionViewSource. This will provide an Property
    /// where you can pass your typed Collection..
    /// </summary>
    /// <typeparam name="TCurrentType">Type of the Data in the Source</typeparam>
    public class SiCTypedCollectionViewSource<TCurrentType> : CollectionViewSource
    {
        #region ConstStrings

        /// <summary>
        /// This is a constant message for a type violation Exception.
        /// </summary>
        private const string TypeViolatingMessage = "The type for the Property Source is violated. Please check the type.";

        /// <summary>
        /// This is an constant string for the name of the Property "Source"
        /// </summary>
        private const string PropSource = "Source";

        #endregion

        #region LocalVars
        /// <summary>
        /// This is a local member for the typed source.
        /// </summary>
        private IEnumerable<TCurrentType> _source;

        /// <summary>
        /// This is a local member for the old current item
        /// </summary>
        private TCurrentType _oldCurrentItem;

        /// <summary>
        /// This is the local variable for the old current item position
        /// </summary>
        private int _oldCurrentPosition;

        /// <summary>
        /// This is the local member for the view that carries the current-item handler.
        /// </summary>
        private ICollectionView _currentView;

        #endregion

        #region Events

        /// <summary>
        /// This event will be raised when the current item was changed.
        /// </summary>
        public event EventHandler<SiCCurrentItemChangedEventArgs<TCurrentType>> CurrentItemChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Property for the currenly Source for the collection.
        /// </summary>
        public new IEnumerable<TCurrentType> Source
        {
            get
            {
                return _source;
            }
            set
            {
                // Both assignments are needed: the typed copy serves the getter and the indexer,
                // while the base assignment builds the view and runs OnSourceChanged.
                _source = value;
                base.Source = value;
            }
        }

        #endregion

        #region Construtor

        /// <summary>
        /// Constructor for the class.
        /// </summary>
        /// <param name="source">An optinal Ienumerable will be used as source</param>
        public SiCTypedCollectionViewSource(IEnumerable<TCurrentType> source = null)
        {
            Source = source;
            // -1 is the position a view reports when no item is current, so the first event
            // reports an old index of -1 and a default old item.
            _oldCurrentPosition = -1;
            // The handler follows each new view through OnPropertyChanged; it is attached here only
            // when no view has received it yet.
            if (View != null && _currentView == null)
                View.CurrentChanged += View_CurrentChanged;
        }
        #endregion

        #region Methods

        /// <summary>
        /// This Method will fire the current item changed event.
        /// </summary>
        /// <param name="oldItem">The old item</param>
        /// <param name="newItem">The new item</param>
        private void RaiseCurrentItemChangedEvent(TCurrentType oldItem, TCurrentType newItem, int oldIndex, int newIndex)
        {
            // Copying the delegate first keeps the null check and the call on the same handler
            // list.
            var handler = CurrentItemChanged;
            if (handler != null)
                handler(this, new SiCCurrentItemChangedEventArgs<TCurrentType>(oldItem, newItem, oldIndex, newIndex));
        }

        /// <summary>
        /// This Method will clear the Source.
        /// </summary>
        public void ClearSource()
        {
            // Goes through the Source setter, so the typed copy and the base view are both reset.
            Source = null;
        }

        /// <summary>
        /// Old Source changement
        /// </summary>
        /// <param name="oldSource">Source bevore change</param>
        /// <param name="newSource">Source after change</param>
        protected override void OnSourceChanged(object oldSource, object newSource)
        {
            base.OnSourceChanged(oldSource, newSource);
            // Runs after the base has taken the new source. Null is allowed, and anything that is
            // not a sequence of the element type throws ArgumentException naming Source.
            if (newSource != null && !(newSource is IEnumerable<TCurrentType>))
                throw new ArgumentException(TypeViolatingMessage, PropSource);
            _source = newSource as IEnumerable<TCurrentType>;
        }

        /// <summary>
        /// Moves the current-item handler to each new view.
        /// </summary>
        /// <param name="e">Event args</param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == ViewProperty)
            {
                if (_currentView != null)
                    _currentView.CurrentChanged -= View_CurrentChanged;
                _currentView = e.NewValue as ICollectionView;
                if (_currentView != null)
                    _currentView.CurrentChanged += View_CurrentChanged;
            }
        }

        /// <summary>
        /// Indexer for the ccollection
        /// </summary>
        /// <param name="index">the index of the element</param>
        /// <returns>Element of the collection</returns>
        public TCurrentType this[int index]
        {
            get
            {
                TCurrentType retVal = default(TCurrentType);
                // A null source, or an index at or past the end, yields default(TCurrentType):
                // index 5 on three items returns null for reference types. A negative index passes
                // this check and makes ElementAt throw. Count and ElementAt walk a sequence that
                // is not a list, so each access can cost a full pass.
                if (Source != null && Source.Count() > index)
                    retVal = Source.ElementAt(index);
                return retVal;
            }
        }
        #endregion

        #region EventHandlers

        /// <summary>
        /// This event is used to fire the current item changed event in this class.
        /// </summary>
        /// <param name="sender">Who has thrown the event</param>
        /// <param name="e">Event args</param>
        private void View_CurrentChanged(object sender, EventArgs e)
        {
            // Deselecting before selecting means that, when old and new are the same object, it
            // ends up selected.
            if (_oldCurrentItem is SiISelectable)
            {
                (_oldCurrentItem as SiISelectable).IsSelected = false;
            }
            // A null current item gives default(TCurrentType); any item that is not a
            // TCurrentType makes the cast throw.
            var newCurrentItem = View.CurrentItem == null ? default(TCurrentType) : (TCurrentType)View.CurrentItem;
            if (newCurrentItem is SiISelectable)
            {
                (newCurrentItem as SiISelectable).IsSelected = true;
            }
            RaiseCurrentItemChangedEvent(_oldCurrentItem, newCurrentItem, _oldCurrentPosition, View.CurrentPosition);
            // The stored pair becomes the old item and position of the next event.
            _oldCurrentItem = newCurrentItem;
            _oldCurrentPosition = View.CurrentPosition;
        }

        #endregion
    }
}
