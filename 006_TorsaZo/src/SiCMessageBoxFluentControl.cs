/*
 * Drives a message box panel. Show copies a SiSMessageBoxData into the caption, text, error code
 * and up to four answer buttons. ShowDelayed then focuses the default button and picks an error,
 * warning, question or info look, which sets TargetSwitch and enters the InitMessage state. That
 * storyboard's completion calls InitCompleted, which moves on to TargetSwitch and fades the panel
 * in. A click or ESC writes the answer into Data.eResult and raises the bubbling Result event, and
 * a click also fades the panel back to Intermediate. Data is read by ShowDelayed, the click
 * handler and the ESC handler, so Show supplies it first.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using VelleVan.Consts;

namespace TorsaZo
{
    public partial class SiCMessageBoxFluentControl : UserControl, INotifyPropertyChanged
    {
        #region Routed Event RoutedEventHandler Result

        /// <summary>
        /// Bubbles, so any ancestor can listen; the answer itself travels in Data.eResult, not in
        /// the event arguments.
        /// </summary>
        public static readonly RoutedEvent ResultEvent =
            EventManager.RegisterRoutedEvent
            ("Result", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
            typeof(SiCMessageBoxFluentControl));

        public event RoutedEventHandler Result
        {
            add { AddHandler(ResultEvent, value); }
            remove { RemoveHandler(ResultEvent, value); }
        }


        #endregion
        #region BackgroundBrush
        /// <summary>
        /// Raises PropertyChanged so the XAML binding on BackgroundRectangle picks up the brush
        /// Show chooses for the scheme.
        /// </summary>
        private Brush _backgroundBrush;
        public Brush BackgroundBrush
        {
            get
            {
                return _backgroundBrush;
            }
            set
            {
                _backgroundBrush = value;
                RaisePropertyChanged("BackgroundBrush");
            }
        }
        #endregion
        /// <summary>
        /// Whether ESC answers the box. Show clears it for YesNo and AbortRetryIgnore, and a button
        /// click sets it true again.
        /// </summary>
        public bool CanCloseESC = true;
        /// <summary>
        /// Answer stored on ESC. Show resets it to Cancel, then uses Ok for the single OK set, No
        /// for YesNo and Abort for AbortRetryIgnore.
        /// </summary>
        public EMessageBoxResult ResultESC = EMessageBoxResult.eMBR_Cancel;
        /// <summary>
        /// Name of the state InitCompleted moves to when the InitMessage or InitError storyboard
        /// ends. A look sets it to Error, Warning and so on; a click resets it to Intermediate so
        /// the fade-out ends hidden.
        /// </summary>
        private string TargetSwitch;

        #region WindowHandling
        private enum ELastInitWindow
        {
            eLIW_InitMessage,
            eLIW_InitError
        }
        /// <summary>
        /// Chooses which fade state a click plays: error looks use InitError, the others use
        /// InitMessage.
        /// </summary>
        private ELastInitWindow LastInitWindow;
        #endregion
        /// <summary>
        /// Holds the request passed to Show and receives the chosen answer in eResult.
        /// </summary>
        public SiSMessageBoxData Data;
        /// <summary>
        /// Handle passed to Show and kept beside Data; IntPtr.Zero until then.
        /// </summary>
        public IntPtr PtrData = IntPtr.Zero;

        public SiCMessageBoxFluentControl()
        {
            InitializeComponent();
            // Starting at Intermediate means a fade that completes before any look is chosen
            // leaves the panel hidden.
            TargetSwitch = "Intermediate";
        }

        private void UserControl_Loaded(Object sender, RoutedEventArgs e)
        {
            try
            {
                this.ApplyTemplate();

                // Going to Intermediate without transitions zeroes the grid opacity at once, so
                // nothing shows before the look fades in.
                VisualStateManager.GoToState(this, "Intermediate", false);
                LastInitWindow = ELastInitWindow.eLIW_InitError;
                ShowTestButtons(false);
                // Repeats focus and look now that the control is loaded. The empty catch swallows
                // any exception, for instance from a Data that Show has not yet set, and the panel
                // then stays at Intermediate.
                ShowDelayed();

            }
            catch (Exception)
            { }
        }

        public bool IsRememberAnswerChecked()
        {
            // Value assumes IsChecked is not null, which holds while the check box is two-state.
            // The host reads this after Result to learn whether the box was ticked.
            return RememberAnswer.IsChecked.Value;
        }

        public virtual void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local keeps an unsubscribe between the null test and the
            // call from leaving a null handler.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);
                handler(this, args);
            }
        }
        public void Show(SiSMessageBoxData data, IntPtr ptrData)
        {
            Data = data;

            // Each known scheme gets a fixed brush; any other scheme, or a null Data, leaves the
            // previous brush in place.
            if (Data != null && Data.useColorScheme == EColorSchemes.Default)
            {
                BackgroundBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#3A68AC"));
            }
            else if (Data != null && Data.useColorScheme == EColorSchemes.Dark)
            {
                BackgroundBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF9E9E9E"));
            }
            else if (Data != null && Data.useColorScheme == EColorSchemes.Mint)
            {
                BackgroundBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF9EB4B9"));
            }
            else if (Data != null && Data.useColorScheme == EColorSchemes.Bright)
            {
                BackgroundBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFFFF"));
            }
            PtrData = ptrData;
           
            // An empty or null caption falls back to the application's main window title.
            if (string.IsNullOrEmpty(data.sCaption))
                WindowHeadline.Text = Application.Current.MainWindow.Title;
            else
                WindowHeadline.Text = data.sCaption;

            WindowMainText.Text = data.sText;
            ErrorCode.Text = data.sErrorCode;
            
            // Clearing every label first matters because ShowButtons collapses any button with
            // empty content. For example, after YesNoCancel a later OkCancel call leaves Button3
            // empty, so it is hidden.
            Button1.Content = "";
            Button2.Content = "";
            Button3.Content = "";
            Button4.Content = "";
            Button1.IsDefault = false;
            Button2.IsDefault = false;
            Button3.IsDefault = false;
            Button4.IsDefault = false;
            if ((Data.eFlags & EMessageBoxFlags.eMBF_RememberAnswer) == EMessageBoxFlags.eMBF_RememberAnswer)
            {
                RememberAnswer.Visibility = Visibility.Visible;
            }
            else
            {
                RememberAnswer.Visibility = Visibility.Collapsed;
            }
            #region DefaultButton
            // The default-button bits are tested in the order 2, 3, 4 and the first match wins;
            // with none set Button1 is the default. IsDefault lets Enter press that button.
            if ((data.eType & EMessageBoxType.eMBT_DefaultButton2) == EMessageBoxType.eMBT_DefaultButton2)
            {
                Button2.IsDefault = true;
                Button2.Focus();
            }
            else if ((data.eType & EMessageBoxType.eMBT_DefaultButton3) == EMessageBoxType.eMBT_DefaultButton3)
            {
                Button3.IsDefault = true;
                Button3.Focus();
            }
            else if ((data.eType & EMessageBoxType.eMBT_DefaultButton4) == EMessageBoxType.eMBT_DefaultButton4)
            {
                Button4.IsDefault = true;
                Button4.Focus();
            }
            else
            {
                Button1.IsDefault = true;
                Button1.Focus();
            }
            #endregion
            // With the hide flag all labels stay empty, so ShowButtons collapses all four.
            // ResultESC and CanCloseESC then keep the values from before this call, and only ESC
            // can answer.
            if ((Data.eFlags & EMessageBoxFlags.eMBF_HideButtons) == EMessageBoxFlags.eMBF_HideButtons)
            {
                /// No Buttons
            }
            else
            {
                // Masking with 0xF keeps only the low four bits, so flags in higher bits don't
                // affect the switch. A value matching no case leaves every button empty.
                EMessageBoxType type = data.eType & (EMessageBoxType)(0xF);
                ResultESC = EMessageBoxResult.eMBR_Cancel;
                CanCloseESC = true;
                switch (type)
                {
                    // The case labelled eMBT_DefaultButton1 builds the single OK button, and ESC
                    // there answers Ok.
                    case EMessageBoxType.eMBT_DefaultButton1:
                        Button1.Content = FindResource("IDS_Button_OK");
                        Button1.Result = EMessageBoxResult.eMBR_Ok;
                        ResultESC = EMessageBoxResult.eMBR_Ok;
                        break;
                    case EMessageBoxType.eMBT_OkCancel:
                        Button1.Content = FindResource("IDS_Button_OK");
                        Button1.Result = EMessageBoxResult.eMBR_Ok;
                        Button2.Content = FindResource("IDS_Button_Cancel");
                        Button2.Result = EMessageBoxResult.eMBR_Cancel;
                        break;
                    case EMessageBoxType.eMBT_AbortRetryIgnore:
                        Button1.Content = FindResource("IDS_Button_Abort");
                        Button1.Result = EMessageBoxResult.eMBR_Abort;
                        Button2.Content = FindResource("IDS_Button_Retry");
                        Button2.Result = EMessageBoxResult.eMBR_Retry;
                        Button3.Content = FindResource("IDS_Button_Ignore");
                        Button3.Result = EMessageBoxResult.eMBR_Ignore;
                        ResultESC = EMessageBoxResult.eMBR_Abort;
                        // ESC is disabled here, so the user has to pick one of the three buttons.
                        CanCloseESC = false;
                        break;
                    case EMessageBoxType.eMBT_YesNo:
                        Button1.Content = FindResource("IDS_Button_Yes");
                        Button1.Result = EMessageBoxResult.eMBR_Yes;
                        Button2.Content = FindResource("IDS_Button_No");
                        Button2.Result = EMessageBoxResult.eMBR_No;
                        ResultESC = EMessageBoxResult.eMBR_No;
                        CanCloseESC = false;
                        break;
                    case EMessageBoxType.eMBT_YesNoCancel:
                        Button1.Content = FindResource("IDS_Button_Yes");
                        Button1.Result = EMessageBoxResult.eMBR_Yes;
                        Button2.Content = FindResource("IDS_Button_No");
                        Button2.Result = EMessageBoxResult.eMBR_No;
                        Button3.Content = FindResource("IDS_Button_Cancel");
                        Button3.Result = EMessageBoxResult.eMBR_Cancel;
                        break;
                    case EMessageBoxType.eMBT_RetryCancel:
                        Button1.Content = FindResource("IDS_Button_Retry");
                        Button1.Result = EMessageBoxResult.eMBR_Retry;
                        Button2.Content = FindResource("IDS_Button_Cancel");
                        Button2.Result = EMessageBoxResult.eMBR_Cancel;
                        break;
                    case EMessageBoxType.eMBT_CancelRetryContinue:
                        Button1.Content = FindResource("IDS_Button_Cancel");
                        Button1.Result = EMessageBoxResult.eMBR_Cancel;
                        Button2.Content = FindResource("IDS_Button_Retry");
                        Button2.Result = EMessageBoxResult.eMBR_Retry;
                        Button3.Content = FindResource("IDS_Button_Continue");
                        Button3.Result = EMessageBoxResult.eMBR_Continue;
                        break;
                }
            }

            // When IsInitialized is still false, the Loaded handler runs ShowDelayed instead.
            if (IsInitialized)
            {
                ShowDelayed();
            }

        }
        private void ShowDelayed()
        {
            // Focusing the control itself first keeps keyboard focus inside it, so the KeyUp
            // handler can still see ESC when no button can take focus.
            Focus();
            ShowButtons();
            #region DefaultButton
            if ((Data.eType & EMessageBoxType.eMBT_DefaultButton2) == EMessageBoxType.eMBT_DefaultButton2)
            {
                Button2.Focus();
            }
            else if ((Data.eType & EMessageBoxType.eMBT_DefaultButton3) == EMessageBoxType.eMBT_DefaultButton3)
            {
                Button3.Focus();
            }
            else if ((Data.eType & EMessageBoxType.eMBT_DefaultButton4) == EMessageBoxType.eMBT_DefaultButton4)
            {
                Button4.Focus();
            }
            else
            {
                Button1.Focus();
            }
            #endregion
            #region Icons
            // Looks are tested in order: stop bits, or all RetryCancel bits, give the error look;
            // exclamation gives warning; question gives confirmation; anything else gives info.
            if (    ((Data.eType & EMessageBoxType.eMBT_IconStop) == EMessageBoxType.eMBT_IconStop)
                 || ((Data.eType & EMessageBoxType.eMBT_IconStop) == EMessageBoxType.eMBT_IconStop)
                 || ((Data.eType & EMessageBoxType.eMBT_IconStop) == EMessageBoxType.eMBT_IconStop)
                 || ((Data.eType & EMessageBoxType.eMBT_RetryCancel) == EMessageBoxType.eMBT_RetryCancel)
                )
            {
                ShowErrorFloater();
            }
            else if (   ((Data.eType & EMessageBoxType.eMBT_IconExclamation) == EMessageBoxType.eMBT_IconExclamation)
                     || ((Data.eType & EMessageBoxType.eMBT_IconExclamation) == EMessageBoxType.eMBT_IconExclamation)
                    )
            {
                ShowWarningFloater();
            }
            else if ((Data.eType & EMessageBoxType.eMBT_IconQuestion) == EMessageBoxType.eMBT_IconQuestion)
            {
                ShowConfirmationFloater();
            }
            else
            {
                ShowInfoFloater();
            }
            #endregion
        }
        private void ShowButtons()
        {
            // A label from FindResource is shown when its ToString is non-empty. Labels cleared by
            // Show to "" are collapsed, so OkCancel shows Button1 and Button2 only.
            Button1.Visibility = Button1.Content.ToString().Length > 0 ? Visibility.Visible : Visibility.Collapsed;
            Button2.Visibility = Button2.Content.ToString().Length > 0 ? Visibility.Visible : Visibility.Collapsed;
            Button3.Visibility = Button3.Content.ToString().Length > 0 ? Visibility.Visible : Visibility.Collapsed;
            Button4.Visibility = Button4.Content.ToString().Length > 0 ? Visibility.Visible : Visibility.Collapsed;
        }
        private void ShowErrorFloater()
        {
            TargetSwitch = "Error";
            LastInitWindow = ELastInitWindow.eLIW_InitError;
            // Error looks show the ErrorSpecific panel with the error code and send-report button;
            // the message looks below collapse it.
            ErrorSpecific.Visibility = Visibility.Visible;
            ShowFloater();
        }
        private void ShowFatalFloater()
        {
            TargetSwitch = "Fatal";
            LastInitWindow = ELastInitWindow.eLIW_InitError;
            ErrorSpecific.Visibility = Visibility.Visible;
            ShowFloater();
        }
        private void ShowConfirmationFloater()
        {
            TargetSwitch = "Confirmation";
            LastInitWindow = ELastInitWindow.eLIW_InitMessage;
            ErrorSpecific.Visibility = Visibility.Collapsed;
            ShowFloater();
        }
        private void ShowWarningFloater()
        {
            TargetSwitch = "Warning";
            LastInitWindow = ELastInitWindow.eLIW_InitMessage;
            ErrorSpecific.Visibility = Visibility.Collapsed;
            ShowFloater();
        }
        private void ShowInfoFloater()
        {
            TargetSwitch = "Info";
            LastInitWindow = ELastInitWindow.eLIW_InitMessage;
            ErrorSpecific.Visibility = Visibility.Collapsed;
            ShowFloater();
        }
        private void ShowFloater()
        {
            ShowButtons();
            // The visual states only change opacity, so the control itself must be Visible for
            // anything to appear.
            if (Visibility!=Visibility.Visible)
                Visibility = Visibility.Visible;
            // InitMessage fades MessageArea to 0 over 0.15 s. Its Completed handler,
            // InitCompleted, then goes to TargetSwitch, which fades the grid and MessageArea to 1
            // over 0.2 s and shows that look's icon.
            VisualStateManager.GoToState(this, "InitMessage", false);
            
        }
        private void OnMessageBoxButton(object sender, RoutedEventArgs e)
        {
            // Resetting TargetSwitch before the fade means InitCompleted lands on Intermediate,
            // which hides the grid, instead of replaying the look.
            TargetSwitch = "Intermediate";
            switch (LastInitWindow)
            {
                case ELastInitWindow.eLIW_InitMessage:
                    VisualStateManager.GoToState(this, "InitMessage", true);
                    break;
                case ELastInitWindow.eLIW_InitError:
                    VisualStateManager.GoToState(this, "InitError", true);
                    break;
                default:
                    break;
            }
           
            
            // The exact-type test means any other sender, including a subclass, only runs the
            // fade-out and reports no answer.
            if (sender.GetType() == typeof(SiCMessageBoxFluentButton))
            {
                SiCMessageBoxFluentButton button=(SiCMessageBoxFluentButton)sender;
                Data.eResult = button.Result;
                // Re-enabling ESC clears the YesNo or AbortRetryIgnore restriction until the next
                // Show.
                CanCloseESC = true;
                RaiseEvent(new RoutedEventArgs(SiCMessageBoxFluentControl.ResultEvent, this));
            }
        }

        private void ShowTestButtons(bool bShow)
        {
        }


        private void HideTempTriggers(Object sender, RoutedEventArgs e)
        {
            ShowTestButtons(false);
        }

        /// <summary>
        /// Shared Completed handler of the InitError and InitMessage storyboards; it chains to
        /// whatever state TargetSwitch names at that moment.
        /// </summary>
        private void InitCompleted(object sender, EventArgs e)
        {
            VisualStateManager.GoToState(this, TargetSwitch, true);
        }

        private void UserControl_KeyUp(object sender, KeyEventArgs e)
        {
            if (    CanCloseESC
                &&  (e.Key==Key.Escape)
                )
            {
                // Marking the key handled stops the ESC press from bubbling further once it has
                // been turned into an answer.
                e.Handled = true;
                Data.eResult = ResultESC;
                RaiseEvent(new RoutedEventArgs(SiCMessageBoxFluentControl.ResultEvent, this));
            }
        }

        private void SendReport_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
