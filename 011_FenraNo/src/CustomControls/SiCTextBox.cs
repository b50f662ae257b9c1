using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Microsoft.Expression.Interactivity.Layout;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Bei diesem Control handelt es sich, wie der Name schon vermuten lässt, um ein spezialisiertes TextBox Control.
    /// <para>Das SiCTextBox-Control verfügt über die Standard-'TextBox Eigenschaften sowie eine Reihe an neuen Properties um verschiedene Sichtweisen und Verhaltensweisen umsetzen zu können.</para>
    /// </summary>
    public class SiCTextBox : TextBox, ICommandSource
    {
        #region Dependency Properties

        /// <summary>
        /// Identifiziert das StylePattern Dependency Property.
        /// </summary>
        public static readonly DependencyProperty
            StylePatternProperty = DependencyProperty.Register("StylePattern", typeof(SiEStylePatternTextBox), typeof(SiCTextBox), new FrameworkPropertyMetadata(SiEStylePatternTextBox.Default));

        /// <summary>
        /// Identifiziert das IsTextCoerced Dependency Property.
        /// </summary>
        public static readonly DependencyProperty
            IsTextCoercedProperty = DependencyProperty.Register("IsTextCoerced", typeof(bool), typeof(SiCTextBox), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Identifiziert das SetFocusSwitch Dependency Property.
        /// </summary>
        public static readonly DependencyProperty
            SetFocusSwitchProperty = DependencyProperty.Register("SetFocusSwitch", typeof(bool), typeof(SiCTextBox), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, SetFocusSwitchPropertyChanged));

        /// <summary>
        /// Identifiziert das Watermark Dependency Property.
        /// </summary>
        public static readonly DependencyProperty
            WatermarkProperty = DependencyProperty.Register("Watermark", typeof(string), typeof(SiCTextBox), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Identifiziert das ShowWatermark Dependency Property.
        /// </summary>
        public static readonly DependencyProperty
            ShowWatermarkProperty = DependencyProperty.Register("ShowWatermark", typeof(bool), typeof(SiCTextBox), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Identifiziert das Command Dependency Property.
        /// </summary>
        public static readonly DependencyProperty
            CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(SiCTextBox));

        /// <summary>
        /// Identifiziert das CommandParameter Dependency Property.
        /// </summary>
        public static readonly DependencyProperty
            CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(SiCTextBox));

        /// <summary>
        /// Identifiziert das CommandTarget Dependency Property.
        /// </summary>
        public static readonly DependencyProperty
            CommandTargetProperty = DependencyProperty.Register("CommandTarget", typeof(IInputElement), typeof(SiCTextBox));
        #endregion

        #region Routed Commands

        /// <summary>
        /// Identifiziert das ClearText RoutedCommand.
        /// </summary>
        public static RoutedCommand ClearText { get; private set; } 
        #endregion

        #region Properties

        /// <summary>
        /// Bitte schauen Sie auch unter SiEStylePatternTextBox.
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt das visuelle Pattern welches dieser ToggleButton annehmen soll.")]
        public SiEStylePatternTextBox StylePattern
        {
            get { return (SiEStylePatternTextBox)GetValue(StylePatternProperty); }
            set { SetValue(StylePatternProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt einen Wert, der festlegt ob der Text Coerced wird oder nicht.
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert, der festlegt ob der Text Coerced wird oder nicht.")]
        public bool IsTextCoerced
        {
            get { return (bool)GetValue(IsTextCoercedProperty); }
            set { SetValue(IsTextCoercedProperty, value); }
        }

        /// <summary>
        /// Bitte schauen Sie auch unter SetFocusSwitchPropertyChanged.
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert, der wie ein Tastschalter zu bedienen ist. Ein Setzen der Property auf True bewirkt die Ausführung der Funktion Focus.")]
        public bool SetFocusSwitch
        {
            get { return (bool)GetValue(SetFocusSwitchProperty); }
            set { SetValue(SetFocusSwitchProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt das Wasserzeichen, dass angezeigt werden soll.
        /// <para>Das Wasserzeichen wird nur angezeigt, wenn AcceptsReturn auf false sowie ShowWatermark auf True ist.</para>
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt das Wasserzeichen, dass angezeigt werden soll. Das Wasserzeichen wird nur angezeigt, wenn AcceptsReturn auf false sowie ShowWatermark auf True ist.")]
        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt einen Wert der angibt, ob ein Wasserzeichen angezeigt werden soll oder nicht.
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert der angibt, ob ein Wasserzeichen angezeigt werden soll oder nicht.")]
        public bool ShowWatermark
        {
            get { return (bool)GetValue(ShowWatermarkProperty); }
            set { SetValue(ShowWatermarkProperty, value); }
        }

        /// <summary>
        /// Bitte schauen Sie auch unter RaiseCommand.
        /// </summary>
        ///
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt ein Command welches ausgeführt wird, wenn die Eingabe in der SiCTextBox durch Enter oder Return bestätigt wird.")]
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt den Parameter der bei der Property Command mit übergeben werden soll.
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt den Parameter der bei der Property Command mit übergeben werden soll.")]
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt das Target auf dem das ICommand in der Property Command ausgeführt werden soll.
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt das Target auf dem das ICommand in der Property Command ausgeführt werden soll.")]
        public IInputElement CommandTarget
        {
            get { return (IInputElement)GetValue(CommandTargetProperty); }
            set { SetValue(CommandTargetProperty, value); }
        }
        #endregion

        #region OverrideMetadata
        static SiCTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCTextBox), new FrameworkPropertyMetadata(typeof(SiCTextBox)));

            ClearText = new RoutedCommand("ClearText", typeof(SiCTextBox));
            CommandManager.RegisterClassCommandBinding(
                typeof(SiCTextBox),
                new CommandBinding(
                ClearText,
                new ExecutedRoutedEventHandler(OnClearTextCommand),
                new CanExecuteRoutedEventHandler(OnCanClearTextCommand)));

        }
        #endregion

        #region private Methoden
        #region SetFocusSwitchPropertyChanged
        /// <summary>
        /// Diese Methode unterstützt Sie dabei, per DataBinding über das Control navigieren zu können.
        /// <para>Binden Sie diese Property per DataBinding an ein Property, dass entweder true oder false haben kann und setzen diese Property in Ihrem Programmcode auf true. 
        /// Nach einem Wertewechsel auf true, geht das Control dann auf den Focus.</para>
        /// </summary>
        private static void SetFocusSwitchPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCTextBox applicableObject = sender as SiCTextBox;

            if (applicableObject != null && args.NewValue != null)
            {
                bool value = (bool)args.NewValue;

                if (value == true)
                {
                    if (applicableObject.IsEnabled == true &&
                        applicableObject.Focusable == true)
                    {
                        applicableObject.SelectAll();
                        applicableObject.Focus();
                    }
                    applicableObject.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        applicableObject.SetCurrentValue(SetFocusSwitchProperty, false);
                    }), System.Windows.Threading.DispatcherPriority.Send);
                }
            }
        }
        #endregion

        #region RaiseCommand
        /// <summary>
        /// Diese Methode prüft, ob ein Command hinterlegt wurde, und prüft auch, ob dieses von der CommandTarget Property mittels CanExecute abgefragt werden kann.
        /// <para>Wenn alles zulässig ist, wird das entsprechende Command ausgeführt.</para>
        /// </summary>
        private void RaiseCommand()
        {
            if (Command == null)
                return;

            this.SetCurrentValue(TextBox.TextProperty, this.Text.Trim());

            RoutedCommand routedCommand = Command as RoutedCommand;
            if (routedCommand != null)
            {
                if (routedCommand.CanExecute(CommandParameter, CommandTarget))
                    routedCommand.Execute(CommandParameter, CommandTarget);
                return;
            }

            if (Command.CanExecute(CommandParameter))
            {
                Command.Execute(CommandParameter);
            }
        }
        #endregion

        #region CommandBindings

        #region OnClearTextCommand

        private static void OnClearTextCommand(object sender, ExecutedRoutedEventArgs e)
        {
            SiCTextBox siCTextBox = sender as SiCTextBox;
            if (siCTextBox != null)
            {
                siCTextBox.Clear();
                siCTextBox.RaiseCommand();
            }
        }
        #endregion

        #region OnCanClearTextCommand
        private static void OnCanClearTextCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            Boolean canExecute = false;

            SiCTextBox siCTextBox = sender as SiCTextBox;
            if (siCTextBox != null)
            {
                canExecute = !String.IsNullOrEmpty(siCTextBox.Text);
            }

            e.CanExecute = canExecute;
        }
        #endregion

        #endregion

        #endregion

        #region protected Methoden

        /// <summary>
        /// Bitte schauen Sie auch unter IsTextCoerced.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            if (IsTextCoerced == true)
            {
                BindingExpression bindingExpression = this.GetBindingExpression(TextBox.TextProperty);

                if (bindingExpression != null)
                {
                    bindingExpression.UpdateSource();
                }
            }
        }

        /// <summary>
        /// Bitte schauen Sie auch unter RaiseCommand.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            base.OnPreviewKeyUp(e);

            Boolean raiseCommand = false;

            if (this.AcceptsReturn == false)
            {
                raiseCommand = e.Key == Key.Return || e.Key == Key.Return;
            }
            else
            {
                raiseCommand = (e.Key == Key.Return || e.Key == Key.Return) && Keyboard.Modifiers.HasFlag(ModifierKeys.Control);
            }

            if (raiseCommand == true)
            {
                RaiseCommand();
            }
        }

        #endregion
    }
}
