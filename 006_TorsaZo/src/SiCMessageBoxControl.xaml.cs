/*
 * Fills the message box from a SiSMessageBoxData and drives its look through visual states. Show
 * picks the background brush from the color scheme and sets caption, text and error code. It also
 * sets up the remember checkbox, the default button, and the button captions and results chosen by
 * the low four bits of eType. ShowDelayed then focuses the default button and picks a floater
 * (error, warning, confirmation or info) from the icon bits. Each floater stores its target state
 * in TargetSwitch before ShowFloater enters InitMessage, whose storyboard completion moves to that
 * target. A button click or Escape writes Data.eResult and raises the bubbling Result routed event
 * for the host to read.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.ComponentModel;
using VelleVan.Consts;

namespace TorsaZo
{
	/// <summary>
	/// Interaction logic for SiCMessageBoxControl.xaml
	/// </summary>

public partial class SiCMessageBoxControl : UserControl, INotifyPropertyChanged
{
	private Brush _backgroundBrush;

	/// <summary>
	/// Bound to BackgroundRect.Fill in the XAML by element name; the setter raises PropertyChanged
	/// so a brush chosen in Show repaints that rectangle.
	/// </summary>
	public Brush BackgroundBrush
	{
		get { return _backgroundBrush; }
		set { _backgroundBrush = value; RaisePropertyChanged("BackgroundBrush");}
	}


	/// <summary>
	/// Name of the visual state InitCompleted switches to when an InitMessage or InitError
	/// storyboard finishes; the floater methods set it to their own state, and a button click sets
	/// it back to Intermediate.
	/// </summary>
	private string TargetSwitch;

	/// <summary>
	/// Escape closes the box only while this is true; Show sets it per button set, and a button
	/// click turns it back on. ResultESC is the answer Escape writes into Data.eResult.
	/// </summary>
	public bool CanCloseESC = true;
	public EMessageBoxResult ResultESC = EMessageBoxResult.eMBR_Cancel;

	public SiSMessageBoxData Data;
	public IntPtr PtrData = IntPtr.Zero;

	private enum ELastInitWindow
	{
		eLIW_InitMessage,
		eLIW_InitError
	}

	/// <summary>
	/// Chooses which init state a button click replays when closing: the error and fatal floaters
	/// use InitError, the others InitMessage.
	/// </summary>
	private ELastInitWindow LastInitWindow;

	public SiCMessageBoxControl()
	{
		this.InitializeComponent();
		TargetSwitch = "Intermediate";
	}

	private void UserControl_Loaded(object sender, RoutedEventArgs e)
	{
		// Any exception, for example Data still being null because Show has not run yet, is
		// swallowed so loading goes on.
		try
		{
			this.ApplyTemplate();

			// explicit change to intermediate state to prepare animations
			// after loading/measurement of parameters
			VisualStateManager.GoToState(this, "Intermediate", false);
			LastInitWindow = ELastInitWindow.eLIW_InitError;
			VisualStateManager.GoToState(this, "TempBGOff", false);

			ShowTestButtons(false);
			// Starts focus and floater selection from Data once the control is loaded.
			ShowDelayed();
		}
		catch (Exception)
		{
		}
	}

	#region Interface

	// customize  remember Answer checkbox
	public bool IsRememberAnswerChecked()
	{
		return RememberAnswer.IsChecked.Value;
	}

	public void Show(SiSMessageBoxData data, IntPtr ptrData)
	{
		Data = data;

		// At most one of the four schemes can match; if Data is null or the scheme is another
		// value, BackgroundBrush keeps its previous brush.
		if (Data != null && Data.useColorScheme == EColorSchemes.Default)
		{
			BackgroundBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#3A68AC"));
		}
		if (Data != null && Data.useColorScheme == EColorSchemes.Dark)
		{
			BackgroundBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF9E9E9E"));
		}
		if (Data != null && Data.useColorScheme == EColorSchemes.Mint)
		{
			BackgroundBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF9EB4B9"));
		}
		if (Data != null && Data.useColorScheme == EColorSchemes.Bright)
		{
			BackgroundBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFFFF"));
		}

		PtrData = ptrData;

		// A null or empty caption falls back to the title of the application's main window.
		if (string.IsNullOrEmpty(data.sCaption))
			WindowHeadline.Text = Application.Current.MainWindow.Title;
		else
			WindowHeadline.Text = data.sCaption;

		WindowMainText.Text = data.sText;
		ErrorCode.Text = data.sErrorCode;

		// Clearing every caption first matters: ShowButtons later collapses any button whose
		// content is empty, so buttons from an earlier call or unused by the chosen set stay
		// hidden.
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

		// The default-button bits are tested in the order 2, 3, 4, so the first one present wins,
		// and Button1 is the default when none matches; ShowDelayed repeats the same order for
		// focus.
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

		// With eMBF_HideButtons every caption stays empty, so ShowButtons hides all four, and
		// ResultESC and CanCloseESC keep the values they already had.
		if ((Data.eFlags & EMessageBoxFlags.eMBF_HideButtons) == EMessageBoxFlags.eMBF_HideButtons)
		{
			// no buttons
		}
		else
		{
			// Only the low four bits of eType select the button set; all other bits are ignored
			// here.
			EMessageBoxType buttons = data.eType & (EMessageBoxType)0x0f;

			// Reset before the switch so values from an earlier call do not carry over; sets that
			// don't change them keep Cancel with Escape allowed.
			ResultESC = EMessageBoxResult.eMBR_Cancel;
			CanCloseESC = true;

			// A value matching no case leaves all captions empty, so no button is shown.
			switch (buttons)
			{
				case EMessageBoxType.eMBT_DefaultButton1:
					Button1.Content = FindResource("IDS_Button_OK");
					Button1.Result = EMessageBoxResult.eMBR_Ok;

					// With a single OK button, Escape reports Ok as well.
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
					// Abort/Retry/Ignore and Yes/No need a button press, because UserControl_KeyUp
					// ignores Escape while CanCloseESC is false.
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

		// no Dispatcher.Invoke() because of synchronous user dialog
		if (this.IsInitialized)
		{
			// When the control is already initialized the visuals start at once; otherwise
			// UserControl_Loaded calls ShowDelayed later.
			ShowDelayed();
		}
	}

	/// <summary>
	/// Reads Data, so it must run after Show has set it.
	/// </summary>
	private void ShowDelayed()
	{
		// the new window requires immediate focus from the user
		this.Focus();
		ShowButtons();
		// focus default button for mouse/keyboard interaction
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

		//at the end of the Function decide for the color 
		if ((Data.eType & EMessageBoxType.eMBT_IconStop) == EMessageBoxType.eMBT_IconStop ||
			(Data.eType & EMessageBoxType.eMBT_IconStop) == EMessageBoxType.eMBT_IconStop ||
			(Data.eType & EMessageBoxType.eMBT_IconStop) == EMessageBoxType.eMBT_IconStop ||
			((Data.eType & EMessageBoxType.eMBT_RetryCancel) == EMessageBoxType.eMBT_RetryCancel))
		{
			// The red error floater is used when the IconStop bits, or all bits of
			// eMBT_RetryCancel, are set in eType. The checks run in the order error, warning,
			// confirmation, with Info as the fallback.
			ShowErrorFloater();
		}
		else if ((Data.eType & EMessageBoxType.eMBT_IconExclamation) == EMessageBoxType.eMBT_IconExclamation ||
				 (Data.eType & EMessageBoxType.eMBT_IconExclamation) == EMessageBoxType.eMBT_IconExclamation)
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

	}

	private void ShowButtons()
	{
		// A button is visible only when the text of its content is non-empty; a caption from
		// FindResource counts when its ToString is non-empty.
		Button1.Visibility = Button1.Content.ToString().Length > 0 ? Visibility.Visible : Visibility.Collapsed;
		Button2.Visibility = Button2.Content.ToString().Length > 0 ? Visibility.Visible : Visibility.Collapsed;
		Button3.Visibility = Button3.Content.ToString().Length > 0 ? Visibility.Visible : Visibility.Collapsed;
		Button4.Visibility = Button4.Content.ToString().Length > 0 ? Visibility.Visible : Visibility.Collapsed;
	}

	#endregion

		#region GUI_Back

			/// <summary>
			/// Window which will appear will be the window which has been called in the last time ever
			/// </summary>
		private void ShowErrorFloater()
		{
			// Error and Fatal show the error-code row and replay InitError on close; the message
			// floaters hide that row and replay InitMessage.
			TargetSwitch = "Error";
			LastInitWindow = ELastInitWindow.eLIW_InitError;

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
			// Every floater type enters InitMessage without animation, and that storyboard's
			// Completed handler, InitCompleted, then moves to TargetSwitch. This is why
			// TargetSwitch must be set before this call.
			ShowButtons();

			if (this.Visibility != Visibility.Visible)
				this.Visibility = Visibility.Visible;

			VisualStateManager.GoToState(this, "InitMessage", false);
			// Unlike the jump to InitMessage, the background fade-in is animated.
			VisualStateManager.GoToState(this, "TempBGOn", true);
		}

		#endregion

		#region MouseEvents

		private void OnMessageBoxButton(object sender, RoutedEventArgs e)
		{
			// Closing runs the animation the other way: with TargetSwitch back at Intermediate,
			// the replayed init storyboard's completion lands on Intermediate.
			TargetSwitch = "Intermediate";

			VisualStateManager.GoToState(this, "TempBGOff", true);

			switch (LastInitWindow)
			{
				case ELastInitWindow.eLIW_InitMessage:
					VisualStateManager.GoToState(this, "InitMessage", true);
					break;

				case ELastInitWindow.eLIW_InitError:
					VisualStateManager.GoToState(this, "InitError", true);
					break;
			}

			// Only a sender whose exact type is SiCMessageBoxButton sets a result; a subclass or
			// any other sender only runs the closing animation.
			if (sender.GetType() == typeof(SiCMessageBoxButton))
			{
				SiCMessageBoxButton button = (SiCMessageBoxButton)sender;
				
				// The Result that Show gave this button becomes the answer, and the Result routed
				// event tells the host to read Data.eResult.
				Data.eResult = button.Result;
				
				CanCloseESC = true;
				
				RaiseEvent(new RoutedEventArgs(ResultEvent, this));
			}
		}

		#endregion

		#region not_used


		private void ShowTestButtons(bool bShow)
		{

		}

		#region eventhandler

		private void HideTempTriggers(object sender, RoutedEventArgs e)
		{
			ShowTestButtons(false);
		}

		#endregion

		#endregion

	#region RoutedEvent

	/// <summary>
	/// Registered with bubbling, so handlers on containing elements receive it with this control as
	/// the source.
	/// </summary>
	public static readonly RoutedEvent ResultEvent = EventManager.RegisterRoutedEvent("Result", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SiCMessageBoxControl));

	// Provide CLR accessors for the event
	public event RoutedEventHandler Result
	{
		add { AddHandler(ResultEvent, value); }
		remove { RemoveHandler(ResultEvent, value); }
	}

	#endregion

	/// <summary>
	/// Handles Completed for the InitError and InitMessage storyboards.
	/// </summary>
	private void InitCompleted(object sender, EventArgs e)
	{
		// switch to designated VisualState as only task of the 'template animation'
		VisualStateManager.GoToState(this, TargetSwitch, true);
	}

	#region KeyEvents

	private void UserControl_KeyUp(object sender, KeyEventArgs e)
	{

		// hanlde key input

		if (CanCloseESC == true)
		{
			// Only Escape is handled: Data.eResult gets ResultESC, the answer Show chose for the
			// current button set, and then Result is raised just as for a click.
			switch (e.Key)
			{
				case Key.Escape:

					e.Handled = true;

					Data.eResult = ResultESC;

					RaiseEvent(new RoutedEventArgs(ResultEvent, this));

					break;
			}
		}

	}
	#endregion

	private void SendReport_Click(object sender, RoutedEventArgs e)
	{

	}

	#region INotifyPropertyChanged Member

/// <summary>
/// Raise the PropertyChanged event on the property name.
/// </summary>
/// <param name="propertyName">Name of the property that changed.</param>
public virtual void RaisePropertyChanged(string propertyName)
{
	OnPropertyChanged(propertyName);
}

/// <summary>
/// Declaration for the PropertyChanged event when a property has changed.
/// </summary>
public event PropertyChangedEventHandler PropertyChanged;

/// <summary>
/// PropertyChanged event for invoking on bound client objects.
/// </summary>
/// <param name="propertyName">The name of the property that changed.</param>
protected virtual void OnPropertyChanged(string propertyName)
{
	// Copying the delegate first means a handler removed on another thread between the check and
	// the call can't lead to a null call.
	var handler = PropertyChanged;
	if (handler != null)
	{
		var e = new PropertyChangedEventArgs(propertyName);
		handler(this, e);
	}
}

#endregion


}

/// <summary>
/// Simply Class
/// </summary>
public class SiCMessageBoxButton : Button
{
	/// <summary>
	/// Defaults to Ok; Show overwrites it for every button it fills.
	/// </summary>
	public EMessageBoxResult Result = EMessageBoxResult.eMBR_Ok;

	public SiCMessageBoxButton()
	{

	}

}}
