using System;
using System.Windows;
using System.Windows.Controls;

namespace FenraNo.SelectionList
{
    /// <summary>
    /// Represents the selectable item in a <see cref="SiCSelectionList"/>.
    /// </summary>
    /// <remarks>
    /// A SiCSelectionListItem instance represents the UI of a data-carrying
    /// Item, when the Item has been generated for display in a SiCSelectionList. 
    /// 
    /// See <see cref="SiCSelectionList"/> for a full discussion.
    /// </remarks>
    public class SiCSelectionListItem : ContentControl
    {
        #region Dependency properties.
        /// <summary>
        /// Dependency property identifier for IsSelected.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(SiCSelectionListItem), new FrameworkPropertyMetadata(false, IsSelectedPropertyChanged));

        /// <summary>
        /// Defiens ob eine Item einen MouseOverEffekt haben soll. Kann immer nur an ein Child des SelectedListItems angehängt werden.
        /// </summary>
        /// <remarks><para>
        /// Der Wert wird immer als Bool? behandelt. NULL kann auch angegeben werden. 
        /// Der Wert des ersten Childs, welches die Anhangseigenschaft HasMouseOverEffectProperty hat, bestimmt schlussendlich ob der MOVE greift.
        /// Alle Childs welche nichts angehängt haben werden ignoriert.
        /// Hat keines einen Wert wird ein Default von TRUE angenommen.
        /// </para></remarks>
        public static readonly DependencyProperty HasMouseOverEffectProperty = DependencyProperty.RegisterAttached("HasMouseOverEffect", typeof(bool?), typeof(SiCSelectionListItem), new FrameworkPropertyMetadata(null, HasMouseOverEffectPropertyChanged));

        #endregion
        #region Constructors
        /// <summary>
        /// Static constructor to define default Style
        /// </summary>
        static SiCSelectionListItem()
        {
            // defaultstyle for this control
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCSelectionListItem), new FrameworkPropertyMetadata(typeof(SiCSelectionListItem)));
        }

        public SiCSelectionListItem()
        {
            Loaded += (sender, e) => OnLoaded(e);
            Unloaded += (sender, e) => OnUnloaded(e);
        }
        #endregion
        #region Private Fields
        private bool? _hasMouseOverEffect;
        #endregion
        #region Load / Unload

        protected virtual void OnLoaded(RoutedEventArgs e)
        {
            IsEnabledChanged += SiCSelectionListItem_IsEnabledChanged;
            LayoutUpdated += SiCSelectionListItem_LayoutUpdated;
            ApplyTemplate();
            UpdateVisualStates(false);
        }

        void SiCSelectionListItem_Loaded(object sender, RoutedEventArgs e)
        {
            OnLoaded(e);
        }

        protected virtual void OnUnloaded(RoutedEventArgs e)
        {
            IsEnabledChanged -= SiCSelectionListItem_IsEnabledChanged;
            LayoutUpdated -= SiCSelectionListItem_LayoutUpdated;
        }

        void SiCSelectionListItem_Unloaded(object sender, RoutedEventArgs e)
        {
            OnUnloaded(e);
        }

        private void SiCSelectionListItem_LayoutUpdated(object sender, EventArgs e)
        {
            _hasMouseOverEffect = null;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Get or sets whether this Listbox item is currently selected.
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// Gets whether the given child defines a mouse over effect for its item.
        /// </summary>
        /// <seealso cref="HasMouseOverEffectProperty"/>
        [System.ComponentModel.Description("Bestimmt ob das Item ein MouseoverEffect hat. Wird an ein Child des SiCSelectionListItem angehängt.")]
        public static bool? GetHasMouseOverEffect(DependencyObject obj)
        {
            return (bool?)obj.GetValue(HasMouseOverEffectProperty);
        }

        public static void SetHasMouseOverEffect(DependencyObject obj, bool? value)
        {
            obj.SetValue(HasMouseOverEffectProperty, value);
        }
        #endregion
        #region dependency Propertychanged
        private static void IsSelectedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var item = sender as SiCSelectionListItem;
            if (item != null)
                item.UpdateVisualStates(true);
        }

        private static void HasMouseOverEffectPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var item = SiCVisualTreeTools.FindParent<SiCSelectionListItem>(sender, false);
            if (item != null)
            {
                item._hasMouseOverEffect = null;
                item.UpdateVisualStates(true);
            }
        }
        #endregion
        #region inherited methods
        private void UpdateStyle()
        {
            var listbox = ItemsControl.ItemsControlFromItemContainer(this);
            if (listbox != null)
            {
                var style = listbox.ItemContainerStyle;
                if (style == null)
                {
                    var styleSelector = listbox.ItemContainerStyleSelector;
                    if (styleSelector != null)
                        style = styleSelector.SelectStyle(listbox.ItemContainerGenerator.ItemFromContainer(this), this);
                }
                if (style != null)
                    Style = style;
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == IsMouseOverProperty)
                UpdateVisualStates(true);
            base.OnPropertyChanged(e);
        }

        private void UpdateVisualStates(bool useTransitions)
        {
            if (useTransitions && LogicalTreeHelper.GetParent(this) == null)
                useTransitions = false;

            if (!IsEnabled)
                VisualStateManager.GoToState(this, "Disabled", useTransitions);
            else if (IsSelected)
                VisualStateManager.GoToState(this, "Selected", useTransitions);
            else if (IsMouseOver && HasMouseOverEffect)
                VisualStateManager.GoToState(this, "MouseOver", useTransitions);
            else
                VisualStateManager.GoToState(this, "Normal", useTransitions);
        }
        #endregion
        #region HasMouseOverEffect calculation
        bool HasMouseOverEffect
        {
            get
            {
                if (!_hasMouseOverEffect.HasValue)
                {
                    foreach (var child in SiCVisualTreeTools.GetChildrenRecursive(this))
                    {
                        var val = GetHasMouseOverEffect(child);
                        if (val.HasValue)
                        {
                            _hasMouseOverEffect = val;
                            break;
                        }
                    }
                }
                if (!_hasMouseOverEffect.HasValue)
                    _hasMouseOverEffect = true;
                return _hasMouseOverEffect.Value;
            }
        }
        #endregion

        /// <summary>
        /// Prepares the control to display the item.
        /// </summary>
        /// <param name="item">Item to display.</param>
        internal void PrepareForItem(DependencyObject item)
        {
            UpdateVisualStates(false);
        }

        private void SiCSelectionListItem_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateVisualStates(true);
        }
    }
}
