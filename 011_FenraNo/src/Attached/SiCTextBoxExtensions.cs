/*
 * Attached properties that change how a TextBox handles selection and its Text binding.
 * SelectsAllOnFocus and UpdatesBindingSourceOnEnterKey hook static handlers onto the TextBox when
 * set to true and remove them when set to false. Both drop their handlers on Unloaded and attach a
 * one-shot Loaded handler, which re-registers them only if the property is still true at that
 * moment. SelectAllText instead queues one SelectAll on the dispatcher whenever its value changes.
 * The handlers are shared statics, so the only per-box state is the attached values themselves.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;

namespace FenraNo.Attached
{
    public static class SiCTextBoxExtensions
    {
        #region SelectsAllOnFocus
        /// <summary>
        /// Defaults to false. The change callback acts only on TextBox targets, so setting this on
        /// any other element stores the value and has no effect.
        /// </summary>
        public static readonly DependencyProperty SelectsAllOnFocusProperty =
            DependencyProperty.RegisterAttached(
            "SelectsAllOnFocus", typeof(bool), typeof(SiCTextBoxExtensions),
            new FrameworkPropertyMetadata(false, SelectsAllOnFocusPropertyChanged));

        // Get
        [AttachedPropertyBrowsableForChildren]
        public static bool GetSelectsAllOnFocus(DependencyObject obj)
        {
            return (bool)obj.GetValue(SelectsAllOnFocusProperty);
        }

        // Set
        public static void SetSelectsAllOnFocus(
            DependencyObject obj, bool value)
        {
            obj.SetValue(SelectsAllOnFocusProperty, value);
        }

        // Changed
        private static void SelectsAllOnFocusPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            TextBox textbox = sender as TextBox;
            // NewValue is the boxed bool being set: true wires the handlers and false unwires
            // them.
            if (textbox != null && args.NewValue!=null)
            {
                var selectAllOnFocus = (bool)args.NewValue;
                if (selectAllOnFocus)
                    RegisterSelectAllEvents(textbox);
                else
                    UnregisterSelectAllEvents(textbox);
            }
        }

        // Register events required for select all to work
        private static void RegisterSelectAllEvents(TextBox selectAllTextBox)
        {
            if( selectAllTextBox != null )
            {
                // Removing Loaded first cancels a pending re-registration left by an earlier
                // Unloaded, since the handlers are being attached right now.
                selectAllTextBox.Loaded -= selectAllTextBox_Loaded;
                selectAllTextBox.Unloaded += selectAllTextBox_Unloaded;
                selectAllTextBox.GotKeyboardFocus += selectAllTextBox_GotKeyboardFocus;
                selectAllTextBox.LostKeyboardFocus += selectAllTextBox_LostKeyboardFocus;
                // GotFocus selects all through the event's original source, so keyboard and
                // programmatic focus both end with the whole text selected.
                selectAllTextBox.GotFocus += SelectAll;
                // PreviewMouseDown lets the first click into an unfocused box focus it without
                // placing the caret, so the select-all survives the click.
                selectAllTextBox.PreviewMouseDown += IgnoreMouseButton;
            }
        }

        // Unregister events required for select all
        private static void UnregisterSelectAllEvents(TextBox selectAllTextBox)
        {
            if( selectAllTextBox != null )
            {
                // Loaded is deliberately left alone here, because the unload path attaches its
                // re-register handler right after calling this.
                selectAllTextBox.Unloaded -= selectAllTextBox_Unloaded;
                selectAllTextBox.GotKeyboardFocus -= selectAllTextBox_GotKeyboardFocus;
                selectAllTextBox.LostKeyboardFocus -= selectAllTextBox_LostKeyboardFocus;
                selectAllTextBox.GotFocus -= SelectAll;
                selectAllTextBox.PreviewMouseDown -= IgnoreMouseButton;
            }
        }

        // ensure that the events are unregistered when the TextBox unloads
        private static void selectAllTextBox_Unloaded(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            UnregisterSelectAllEvents(textBox);
            // The next Loaded restores the handlers that were just removed.
            if (textBox != null)
                textBox.Loaded += selectAllTextBox_Loaded;
        }

        // restore the events when the TextBox loads again
        private static void selectAllTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox == null) return;
            // It detaches itself first, so the re-registration happens once per unload/load cycle.
            textBox.Loaded -= selectAllTextBox_Loaded;
            // Checking the property here means that a value switched to false while the box was
            // unloaded leaves nothing attached after the next load.
            if (GetSelectsAllOnFocus(textBox))
                RegisterSelectAllEvents(textBox);
        }

        /// <summary>
        /// Acts only when this TextBox itself is the new keyboard focus, so focus landing on some
        /// other element inside it does not trigger a selection.
        /// </summary>
        private static void selectAllTextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var textBox = sender as TextBox;

            // If the text box is getting focus from something
            // other than another textbox, then select all
            // the text in this one.  Avoid selection if focus
            // is transitioning from one textbox to another.
            if (textBox != null && textBox == e.NewFocus)
            {
                // avoid select all if this got focus due to a click event.
                var wasClicked = Mouse.LeftButton == MouseButtonState.Pressed ||
                                 Mouse.RightButton == MouseButtonState.Pressed ||
                                 Mouse.MiddleButton == MouseButtonState.Pressed;
                // Any mouse button held down at this point is taken to mean the focus came from a
                // click; in that case selection is left to the GotFocus and PreviewMouseDown
                // handlers.
                if (!wasClicked)
                {
                    textBox.SelectAll();
                }
            }
        }

        private static void selectAllTextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null && textBox == e.OldFocus)
            {
                // Collapses the selection to a zero-length caret after the last character so no
                // highlight stays behind when focus leaves. For Text "abc" this is Select(3, 0).
                textBox.Select(textBox.Text.Length, 0);
            }
        }

        private static void SelectAll(object sender, RoutedEventArgs e)
        {
            // Reads OriginalSource, the element that actually received focus, rather than sender;
            // the handler returns when that element is not a TextBox.
            TextBox textBox = e.OriginalSource as TextBox;
            if (textBox == null)
            {
                return;
            }

            textBox.SelectAll();
        }

        private static void IgnoreMouseButton(object sender, MouseButtonEventArgs e)
        {
            var textBox = sender as TextBox;
            // Once the box already holds keyboard focus, clicks pass through normally so the caret
            // can be placed.
            if (textBox == null || textBox.IsKeyboardFocusWithin)
            {
                return;
            }

            // Marking the event handled keeps the TextBox from processing the mouse-down that
            // would move the caret and clear the selection; Focus then raises GotFocus, whose
            // handler selects all.
            e.Handled = true;
            textBox.Focus();
        }
        #endregion

        #region UpdatesBindingSourceOnEnterKey
        /// <summary>
        /// Defaults to false, and only TextBox targets react to changes.
        /// </summary>
        public static readonly DependencyProperty UpdatesBindingSourceOnEnterKeyProperty =
            DependencyProperty.RegisterAttached(
            "UpdatesBindingSourceOnEnterKey", typeof(bool), typeof(SiCTextBoxExtensions),
            new FrameworkPropertyMetadata(false, UpdatesBindingSourceOnEnterKeyPropertyChanged));

        // Get
        [AttachedPropertyBrowsableForChildren]
        public static bool GetUpdatesBindingSourceOnEnterKey(DependencyObject obj)
        {
            return (bool)obj.GetValue(UpdatesBindingSourceOnEnterKeyProperty);
        }

        // Set
        public static void SetUpdatesBindingSourceOnEnterKey(
            DependencyObject obj, bool value)
        {
            obj.SetValue(UpdatesBindingSourceOnEnterKeyProperty, value);
        }

        // Changed
        private static void UpdatesBindingSourceOnEnterKeyPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var textbox = sender as TextBox;
            if (textbox != null && args.NewValue!=null)
            {
                var updateOnEnter = (bool)args.NewValue;
                if (updateOnEnter)
                    RegisterEnterKeyEvents(textbox);
                else
                    UnregisterEnterKeyEvents(textbox);
            }
        }

        // Register events required for edit on enter 
        private static void RegisterEnterKeyEvents(TextBox enterKeyTextBox)
        {
            // PreviewKeyUp tunnels before KeyUp bubbles, so the binding source is written before
            // the text gets selected.
            enterKeyTextBox.PreviewKeyUp += enterKeyTextBox_PreviewKeyUp;
            enterKeyTextBox.KeyUp += enterKeyTextBox_KeyUp;
            // Cancels a pending Loaded re-registration, the same way the select-all property does.
            enterKeyTextBox.Loaded -= enterKeyTextBox_Loaded;
            enterKeyTextBox.Unloaded += enterKeyTextBox_Unloaded;
        }

        // Unregister events
        private static void UnregisterEnterKeyEvents(TextBox enterKeyTextBox)
        {
            enterKeyTextBox.PreviewKeyUp -= enterKeyTextBox_PreviewKeyUp;
            enterKeyTextBox.KeyUp -= enterKeyTextBox_KeyUp;
            enterKeyTextBox.Unloaded -= enterKeyTextBox_Unloaded;
        }

        
        // ensure that the events are unregistered when the TextBox unloads
        private static void enterKeyTextBox_Unloaded(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox == null) return;
            UnregisterEnterKeyEvents(textBox);
            // Uses the same unload/reload cycle as the select-all handlers: the Loaded handler
            // restores registration only if the property is still true.
            textBox.Loaded += enterKeyTextBox_Loaded;
        }

        // restore the events when the TextBox loads again
        private static void enterKeyTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox == null) return;
            textBox.Loaded -= enterKeyTextBox_Loaded;
            if (GetUpdatesBindingSourceOnEnterKey(textBox))
                RegisterEnterKeyEvents(textBox);
        }

        // Update our binding source on enter key press
        private static void enterKeyTextBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                TextBox textBox = sender as TextBox;
                if (textBox != null)
                {
                    // Pushes the current Text to the source explicitly, which matters when the
                    // binding's UpdateSourceTrigger would otherwise wait for lost focus. A TextBox
                    // with no Text binding gets null here, and nothing happens.
                    BindingExpression exp = BindingOperations.GetBindingExpression(textBox, TextBox.TextProperty);
                    if (exp!=null)
                        exp.UpdateSource();
                }
            }
        }

        // Select all text on Enter key up
        private static void enterKeyTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                var textBox = sender as TextBox;
                if( textBox != null )
                {
                    // After Enter has committed the value, selecting all lets the next keystrokes
                    // replace it.
                    textBox.SelectAll();
                }
            }
        }
        #endregion

        #region SelectAllText
        // Using a DependencyProperty as the backing store for SelectAllText.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectAllTextProperty =
            DependencyProperty.RegisterAttached(
            "SelectAllText", typeof(bool), typeof(SiCTextBoxExtensions),
            new FrameworkPropertyMetadata(false, new PropertyChangedCallback(onSiCSelectAllTextBehaviorChanged)));

        /// <summary>
        /// Runs on every change of the value, whether to true or to false, because the new value is
        /// never read.
        /// </summary>
        private static void onSiCSelectAllTextBehaviorChanged(DependencyObject element, DependencyPropertyChangedEventArgs args)
        {
            var target = element as TextBox;
            if (target == null) return;

            // Posting at Input priority makes SelectAll wait until work queued at higher
            // dispatcher priorities has run.
            target.Dispatcher.BeginInvoke((Action)(() =>
            {
                if (target.Focusable)
                {
                    // Any exception from SelectAll is swallowed, so a failed selection cannot
                    // escape the dispatcher callback.
                    try
                    {
                        target.SelectAll();
                    }
                    catch { }
                }
            }), DispatcherPriority.Input);
        }


        // Get
        public static bool GetSelectAllText(DependencyObject element)
        {
            // A null element reads as false instead of throwing.
            return (element != null ?(bool)element.GetValue(SelectAllTextProperty):false);
        }

        // Set
        public static void SetSelectAllText(DependencyObject element, bool value)
        {
            // Setting the value on a null element is silently ignored.
            if( element != null )
            {
                element.SetValue(SelectAllTextProperty, value);
            }
        }
        #endregion
    }
}
