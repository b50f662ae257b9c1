/*
 * Bindable model for one step menu entry. Dependency properties carry its data, commands,
 * confirm-button flags and selection flags, and two pieces of logic run alongside them. First, a
 * read-only StatebarState is recomputed whenever IsStatebarVisible, IsOptional, IsDone or
 * IsColorBlind changes. Second, setting IsSelectionRequested to true starts a five-second
 * DispatcherTimer that clears the flag again, unless IsSelected changes or the flag is cleared
 * first. Changes to visibility, enabled state or the confirm flags make WPF re-query command
 * availability. Only derived classes create instances, since the constructor is protected.
 */
using FenraNo.Base;
using System;
using System.Dynamic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace FenraNo.StepMenu
{
    public class SiCStepMenuItemProxy : SiCItemDependencyObject
    {
        /// <summary>
        /// Group name; when set, the confirm template selector builds the item's automation id from
        /// it instead of from ToString.
        /// </summary>
        public static readonly DependencyProperty GroupProperty = DependencyProperty.Register("Group", typeof(string), typeof(SiCStepMenuItemProxy), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// IsOptional, IsStatebarVisible, IsDone and IsColorBlind share OnStatebarPropertyChanged,
        /// so a change to any one of them recomputes StatebarState.
        /// </summary>
        public static readonly DependencyProperty IsOptionalProperty = DependencyProperty.Register("IsOptional", typeof(bool), typeof(SiCStepMenuItemProxy), new FrameworkPropertyMetadata(FalseBox, OnStatebarPropertyChanged));
        /// <summary>
        /// When true, the confirm template selector switches to the Ok/Cancel templates. This flag
        /// and the two enable flags below also trigger a command re-query in OnPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty IsConfirmVisibleProperty = DependencyProperty.Register("IsConfirmVisible", typeof(bool), typeof(SiCStepMenuItemProxy), new FrameworkPropertyMetadata(FalseBox));
        public static readonly DependencyProperty IsConfirmOkEnabledProperty = DependencyProperty.Register("IsConfirmOkEnabled", typeof(bool), typeof(SiCStepMenuItemProxy), new FrameworkPropertyMetadata(FalseBox));
        public static readonly DependencyProperty IsConfirmCancelEnabledProperty = DependencyProperty.Register("IsConfirmCancelEnabled", typeof(bool), typeof(SiCStepMenuItemProxy), new FrameworkPropertyMetadata(FalseBox));
        public static readonly DependencyProperty IsTextCollapsedProperty = DependencyProperty.Register("IsTextCollapsed", typeof(bool), typeof(SiCStepMenuItemProxy), new FrameworkPropertyMetadata(false));
        /// <summary>
        /// Any change of IsSelected, in either direction, cancels a pending reset of
        /// IsSelectionRequested; the request flag itself keeps its value.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(SiCStepMenuItemProxy), new FrameworkPropertyMetadata(FalseBox, IsSelectedPropertyChanged));
        public static readonly DependencyProperty IsContentPressedProperty = DependencyProperty.Register("IsContentPressed", typeof(bool), typeof(SiCStepMenuItemProxy), new FrameworkPropertyMetadata(FalseBox));
        public static readonly DependencyProperty IsContentMouseOverProperty = DependencyProperty.Register("IsContentMouseOver", typeof(bool), typeof(SiCStepMenuItemProxy), new FrameworkPropertyMetadata(FalseBox));
        /// <summary>
        /// The change callback for this flag starts or stops the reset timer.
        /// </summary>
        public static readonly DependencyProperty IsSelectionRequestedProperty = DependencyProperty.Register("IsSelectionRequested", typeof(bool), typeof(SiCStepMenuItemProxy), new FrameworkPropertyMetadata(false, IsSelectionRequestedPropertyChanged));
        /// <summary>
        /// Defaults to visible, so StatebarState starts in one of the shown states rather than
        /// Hidden.
        /// </summary>
        public static readonly DependencyProperty IsStatebarVisibleProperty = DependencyProperty.Register("IsStatebarVisible", typeof(bool), typeof(SiCStepMenuItemProxy), new PropertyMetadata(TrueBox, OnStatebarPropertyChanged));
        public static readonly DependencyProperty DataProperty = DependencyProperty.Register("Data", typeof(object), typeof(SiCStepMenuItemProxy), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// The field name differs from the registered name: bindings and styles must use
        /// "ExtraData", which the ExtraData wrapper reads and writes.
        /// </summary>
        public static readonly DependencyProperty AdditionalDataProperty = DependencyProperty.Register("ExtraData", typeof(string), typeof(SiCStepMenuItemProxy), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Defaults to NaN, not zero. Every comparison with NaN is false, so code reading NumData
        /// should test it with double.IsNaN.
        /// </summary>
        public static readonly DependencyProperty NumDataProperty = DependencyProperty.Register("NumData", typeof(double), typeof(SiCStepMenuItemProxy), new FrameworkPropertyMetadata(double.NaN));
        public static readonly DependencyProperty ImageOrBrushProperty = DependencyProperty.Register("ImageOrBrush", typeof(object), typeof(SiCStepMenuItemProxy), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty ConfirmOkTextProperty = DependencyProperty.Register("ConfirmOkText", typeof(string), typeof(SiCStepMenuItemProxy), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty ConfirmCancelTextProperty = DependencyProperty.Register("ConfirmCancelText", typeof(string), typeof(SiCStepMenuItemProxy), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Replacing the whole ExpandoObject counts as a property change; adding or altering
        /// members on the same instance does not pass through this property.
        /// </summary>
        public static readonly DependencyProperty ExDataProperty = DependencyProperty.Register("ExData", typeof(ExpandoObject), typeof(SiCStepMenuItemProxy), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty SelectedCommandProperty = DependencyProperty.Register("SelectedCommand", typeof(ICommand), typeof(SiCStepMenuItemProxy), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty OkCommandProperty = DependencyProperty.Register("OkCommand", typeof(ICommand), typeof(SiCStepMenuItemProxy), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty CancelCommandProperty = DependencyProperty.Register("CancelCommand", typeof(ICommand), typeof(SiCStepMenuItemProxy), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty IsDoneProperty = DependencyProperty.Register("IsDone", typeof(bool), typeof(SiCStepMenuItemProxy), new FrameworkPropertyMetadata(FalseBox, OnStatebarPropertyChanged));

        // Statebar
        private static readonly DependencyPropertyKey StatebarStatePropertyKey = DependencyProperty.RegisterReadOnly("StatebarState", typeof(SiEStatebarStates), typeof(SiCStepMenuItemProxy), new PropertyMetadata(SiEStatebarStates.Todo));
        public static readonly DependencyProperty StatebarStateProperty = StatebarStatePropertyKey.DependencyProperty;
        public static readonly DependencyProperty IsColorBlindProperty = DependencyProperty.Register("IsColorBlind", typeof(bool), typeof(SiCStepMenuItemProxy), new FrameworkPropertyMetadata(FalseBox, OnStatebarPropertyChanged));

        /// <summary>
        /// Holds the running reset timer, or null once it has been stopped. At most one is kept,
        /// because each start first stops the previous one.
        /// </summary>
        private DispatcherTimer _isSelectionRequestedResetTimer;

        /// <summary>
        /// Protected, so only derived classes such as the generic proxy create instances.
        /// </summary>
        protected SiCStepMenuItemProxy()
        {
        }

        public string Group
        {
            get
            {
                return (string)GetValue(GroupProperty);
            }
            set
            {
                SetValue(GroupProperty, value);
            }
        }

        public bool IsOptional
        {
            get
            {
                return (bool)GetValue(IsOptionalProperty);
            }
            set
            {
                SetValue(IsOptionalProperty, value);
            }
        }

        public bool IsConfirmVisible
        {
            get
            {
                return (bool)GetValue(IsConfirmVisibleProperty);
            }
            set
            {
                SetValue(IsConfirmVisibleProperty, value);
            }
        }

        public bool IsConfirmOkEnabled
        {
            get
            {
                return (bool)GetValue(IsConfirmOkEnabledProperty);
            }
            set
            {
                SetValue(IsConfirmOkEnabledProperty, value);
            }
        }

        public bool IsConfirmCancelEnabled
        {
            get
            {
                return (bool)GetValue(IsConfirmCancelEnabledProperty);
            }
            set
            {
                SetValue(IsConfirmCancelEnabledProperty, value);
            }
        }

        public bool IsTextCollapsed
        {
            get
            {
                return (bool)GetValue(IsTextCollapsedProperty);
            }
            set
            {
                SetValue(IsTextCollapsedProperty, value);
            }
        }

        private static void IsSelectedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SiCStepMenuItemProxy mi = d as SiCStepMenuItemProxy;
            // The timer is only stopped here; IsSelectionRequested is not cleared by a selection
            // change.
            if (mi != null)
            {
                mi.StopIsSelectionRequestedResetTimer();
            }
        }

        /// <summary>
        /// DependencyProperty to indicate IsSelected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return (bool)GetValue(IsSelectedProperty);
            }
            set
            {
                SetValue(IsSelectedProperty, value);
            }
        }

        /// <summary>
        /// DependencyProperty to indicate, that the content is pressed.
        /// </summary>
        public bool IsContentPressed
        {
            get
            {
                return (bool)GetValue(IsContentPressedProperty);
            }
            set
            {
                SetValue(IsContentPressedProperty, value);
            }
        }

        /// <summary>
        /// DependencyProperty to indicate, that the mouse hovers over the content area.
        /// </summary>
        public bool IsContentMouseOver
        {
            get
            {
                return (bool)GetValue(IsContentMouseOverProperty);
            }
            set
            {
                SetValue(IsContentMouseOverProperty, value);
            }
        }

        /// <summary>
        /// DependencyProperty to indicate, than anothere control wants to select this menu item.
        /// </summary>
        public bool IsSelectionRequested
        {
            get
            {
                return (bool)GetValue(IsSelectionRequestedProperty);
            }
            set
            {
                SetValue(IsSelectionRequestedProperty, value);
            }
        }

        private static void IsSelectionRequestedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Both values must be bool before they are unboxed for the instance handler below.
            if (e.NewValue is bool == false || e.OldValue is bool == false)
            {
                return;
            }

            SiCStepMenuItemProxy mi = d as SiCStepMenuItemProxy;
            if (mi != null)
            {
                mi.OnIsSelectionRequestedPropertyChanged((bool)e.OldValue, (bool)e.NewValue);
            }
        }

        /// <summary>
        /// Virtual hook: an override that skips the base call also skips the timer handling.
        /// </summary>
        protected virtual void OnIsSelectionRequestedPropertyChanged(bool oldValue, bool newValue)
        {
            // An existing timer is stopped first, so repeated true/false flips do not leave two
            // timers running; a false value ends here with no timer.
            StopIsSelectionRequestedResetTimer();

            if (newValue)
            {
                // start timer
                _isSelectionRequestedResetTimer = new DispatcherTimer();
                // Example: the flag is set to true at 0 s and nothing else changes; the tick at 5
                // s sets it back to false, which re-enters this method with newValue false and
                // stops the timer.
                _isSelectionRequestedResetTimer.Interval = TimeSpan.FromSeconds(5);
                _isSelectionRequestedResetTimer.Tick += IsSelectionRequestedResetTimer_Tick;
                _isSelectionRequestedResetTimer.Start();
            }
        }

        private void StopIsSelectionRequestedResetTimer()
        {
            // stop timer
            if (_isSelectionRequestedResetTimer != null && _isSelectionRequestedResetTimer.IsEnabled)
            {
                _isSelectionRequestedResetTimer.Stop();
                _isSelectionRequestedResetTimer = null;
            }
        }

        /// <summary>
        /// Required to set IsSelectionRequested to false after some secounds
        /// in case of cancelled button press.
        /// </summary>
        private void IsSelectionRequestedResetTimer_Tick(object sender, EventArgs e)
        {
            // Assigning through the property raises the change callback, which stops this timer,
            // so each request produces a single tick.
            IsSelectionRequested = false;
        }

        public bool IsStatebarVisible
        {
            get
            {
                return (bool)GetValue(IsStatebarVisibleProperty);
            }
            set
            {
                SetValue(IsStatebarVisibleProperty, value);
            }
        }

        public object Data
        {
            get
            {
                return GetValue(DataProperty);
            }
            set
            {
                SetValue(DataProperty, value);
            }
        }

        public string ExtraData
        {
            get
            {
                return (string)GetValue(AdditionalDataProperty);
            }
            set
            {
                SetValue(AdditionalDataProperty, value);
            }
        }

        public double NumData
        {
            get
            {
                return (double)GetValue(NumDataProperty);
            }
            set
            {
                SetValue(NumDataProperty, value);
            }
        }

        /// <summary>
        /// Image or brush for menu item icon.
        /// </summary>
        public object ImageOrBrush
        {
            get
            {
                return GetValue(ImageOrBrushProperty);
            }
            set
            {
                SetValue(ImageOrBrushProperty, value);
            }
        }

        public string ConfirmOkText
        {
            get
            {
                return (string)GetValue(ConfirmOkTextProperty);
            }
            set
            {
                SetValue(ConfirmOkTextProperty, value);
            }
        }

        public string ConfirmCancelText
        {
            get
            {
                return (string)GetValue(ConfirmCancelTextProperty);
            }
            set
            {
                SetValue(ConfirmCancelTextProperty, value);
            }
        }

        public ExpandoObject ExData
        {
            get
            {
                return (ExpandoObject)GetValue(ExDataProperty);
            }
            set
            {
                SetValue(ExDataProperty, value);
            }
        }

        public ICommand SelectedCommand
        {
            get
            {
                return (ICommand)GetValue(SelectedCommandProperty);
            }
            set
            {
                SetValue(SelectedCommandProperty, value);
            }
        }


        public ICommand OkCommand
        {
            get
            {
                return (ICommand)GetValue(OkCommandProperty);
            }
            set
            {
                SetValue(OkCommandProperty, value);
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return (ICommand)GetValue(CancelCommandProperty);
            }
            set
            {
                SetValue(CancelCommandProperty, value);
            }
        }

        public bool IsDone
        {
            get
            {
                return (bool)GetValue(IsDoneProperty);
            }
            set
            {
                SetValue(IsDoneProperty, value);
            }
        }

        /// <summary>
        /// Dependency property for the current statebar state.
        /// </summary>
        public SiEStatebarStates StatebarState
        {
            get
            {
                // Reads through the key's identifier, which is the same object as the public
                // StatebarStateProperty.
                return (SiEStatebarStates)GetValue(SiCStepMenuItemProxy.StatebarStatePropertyKey.DependencyProperty);
            }

            // Private setter; within this class only UpdateStatebarState assigns it.
            private set
            {
                SetValue(SiCStepMenuItemProxy.StatebarStatePropertyKey, value);
            }
        }

        /// <summary>
        /// Dependency property for IsColorBlind.
        /// </summary>
        /// <remarks>
        /// Determines whether two colors are used to indicate the state
        /// of the step or a nice FenraNo color animation that is not color blind save.
        /// </remarks>
        public bool IsColorBlind
        {
            get
            {
                return (bool)GetValue(IsColorBlindProperty);
            }

            set
            {
                SetValue(IsColorBlindProperty, value);
            }
        }

        /// <summary>
        /// Casts directly, unlike the other callbacks, which test the type with "as" first.
        /// </summary>
        private static void OnStatebarPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            ((SiCStepMenuItemProxy)sender).UpdateStatebarState();
        }

        private void UpdateStatebarState()
        {
            if (IsStatebarVisible)
            {
                if (IsOptional)
                {
                    StatebarState = SiEStatebarStates.Neutral;
                }
                else if (IsDone)
                {
                    StatebarState = SiEStatebarStates.Done;
                }
                else
                {
                    StatebarState = IsColorBlind ? SiEStatebarStates.TodoCB : SiEStatebarStates.Todo;
                }
            }
            else
            {
                StatebarState = SiEStatebarStates.Hidden;
            }
        }

        /// <summary>
        /// Visibility, enabled state and the three confirm flags each call
        /// CommandManager.InvalidateRequerySuggested. That asks WPF to raise RequerySuggested, so
        /// commands listening to it re-evaluate CanExecute and bound buttons refresh.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            var prop = e.Property;

            if (prop == IsVisibleProperty)
            {
                CommandManager.InvalidateRequerySuggested();
            }
            else if (prop == IsEnabledProperty)
            {
                CommandManager.InvalidateRequerySuggested();
            }
            else if (prop == IsConfirmVisibleProperty)
            {
                CommandManager.InvalidateRequerySuggested();
            }
            else if (prop == IsConfirmOkEnabledProperty)
            {
                CommandManager.InvalidateRequerySuggested();
            }
            else if (prop == IsConfirmCancelEnabledProperty)
            {
                CommandManager.InvalidateRequerySuggested();
            }
        }
    }
}
