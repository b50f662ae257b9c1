/*
 * Shows a modal message box window unless the user has already saved an answer for the same
 * caption and text. Static Show first looks up a stored integer result in the RememberedAnswers
 * configuration section. If one is found, it returns that result without any UI. Otherwise it
 * builds the window, sets the owner, places it over the owner's client area or centers it, and
 * calls ShowDialog. Window_Loaded passes the data to the embedded control, whose Result event sets
 * DialogResult to true and closes the window; Show then copies the answer and may save it. A
 * window hook grays the Close item of the system menu.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Input;
using VelleVan.Consts;
using FenraNo.Helpers;

namespace TorsaZo
{
public partial class SiCMessageBoxFluentWindow : Window
{
	protected SiSMessageBoxData data;
	protected IntPtr ptrData = IntPtr.Zero;

	protected SiCMessageBoxFluentWindow(Window owner, SiSMessageBoxData data, IntPtr ptrData)
	{
		this.data = data;
		this.ptrData = ptrData;

		// set owner
		Owner = null;
		// Without an explicit owner the application's main window is used; a failure while
		// assigning Owner is swallowed and leaves the window without one.
		if (owner == null)
		{
			try
			{
				Owner = Application.Current.MainWindow;
			}
			catch (Exception)
			{
			}
		}
		else
		{
			try
			{
				Owner = owner;
			}
			catch (Exception)
			{
			}
		}

		InitializeComponent();
	}

	protected override void OnSourceInitialized(EventArgs e)
	{
		base.OnSourceInitialized(e);
		HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
		if (source != null)
		{
			source.AddHook(HwndSourceHook);
		}
	}

	/// <summary>
	/// Each time the window is shown, the Close item of its system menu is grayed. The hook returns
	/// IntPtr.Zero without setting handled, so every message still goes on to normal processing.
	/// </summary>
	protected IntPtr HwndSourceHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
	{
		const int WM_SHOWWINDOW = 0x00000018;

		switch (msg)
		{
			case WM_SHOWWINDOW:
				IntPtr hMenu = SiCWin32Helper.GetSystemMenu(hwnd, false);
				if (hMenu != IntPtr.Zero)
				{
					const uint MF_GRAYED = 0x00000001;
					uint SC_CLOSE = 0xF060;
					SiCWin32Helper.EnableMenuItem(hMenu, SC_CLOSE, MF_GRAYED);
				}
				break;
		}

		return IntPtr.Zero;
	}

	public static void Show(Window owner, SiSMessageBoxData data, IntPtr ptrData)
	{
		// A remembered answer is stored as the integer value of the result under a key built from
		// caption and text. Any value other than the 32000 default passed to GetConfigInt is
		// returned without showing a window.
		if ((data.eFlags & EMessageBoxFlags.eMBF_RememberAnswer) == EMessageBoxFlags.eMBF_RememberAnswer)
		{
			int iDoNotAskAnswerMagic = 32000;
			int doNotAskAnswer = SiCConfigurationManager.Instance.GetConfigInt(SiCConfigurationManager.SiEConfigSection.RememberedAnswers, GenerateRememberKey(data), iDoNotAskAnswerMagic);
			// doNotAskAnswer == 32000 when no key was loaded
			if (!(doNotAskAnswer == iDoNotAskAnswerMagic))
			{
				// return remembered answer
				try
				{
					data.eResult = (EMessageBoxResult)doNotAskAnswer;
				}
				catch (Exception ex)
				{
					throw new System.ApplicationException("SiCAPIMessageGUIShowMessageBox.Confirm(Remembered Answer)", ex);
				}

				return;
			}
		}
		
		SiCMessageBoxFluentWindow window = new SiCMessageBoxFluentWindow(owner, data, ptrData);

		// #region Window_placement
		bool bLocate = false;

		if (owner != null)
		{
			try
			{
				IntPtr handle = new System.Windows.Interop.WindowInteropHelper(owner).Handle;
				if (handle != IntPtr.Zero)
				{
					// The window covers the owner's client area in screen coordinates; a client
					// rect from (100,50) to (900,650) gives Left 100, Top 50, Width 800 and Height
					// 600.
					SiCWin32Helper.Types.RECT rect = SiCWin32Helper.GetClientRectScreenCoords(handle);
					window.Left = rect.left;
					window.Top = rect.top;
					window.Width = rect.right - rect.left;
					window.Height = rect.bottom - rect.top;

					bLocate = owner.IsVisible;
				}
			}
			catch (Exception)
			{
			}

		}

		// When there is no usable owner or the owner is hidden, the window is centered and 640
		// wide, while Height keeps any owner client height set above.
		if (!bLocate)
		{
			window.ShowInTaskbar = true;
			window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
			window.Width = 640;
		}
		// #endregion Window_placement

		try
		{
			// ShowDialog returns true only when the control's Result event closed the window;
			// Escape, a close from elsewhere or an exception report the control's ResultESC
			// instead.
			if (window.ShowDialog() == true)
			{
				data.eResult = window.data.eResult;

				// The answer is saved only after a button result with the remember checkbox
				// ticked.
				if (window.SiCMessageBox.IsRememberAnswerChecked())
				{
					SiCConfigurationManager.Instance.SetConfigInt(SiCConfigurationManager.SiEConfigSection.RememberedAnswers, GenerateRememberKey(data), (int)data.eResult);
				}
			}
			else
			{
				data.eResult = window.SiCMessageBox.ResultESC;
			}
		}
		catch (Exception)
		{
			data.eResult = window.SiCMessageBox.ResultESC;
		}
	}

	private void Window_Loaded(object sender, RoutedEventArgs e)
	{
		// let control do
		SiCMessageBox.Show(data, ptrData);
	}


	private void SiCMessageBox_Result(object sender, RoutedEventArgs e)
	{
		// get new data, via reference (?)
		// default sets Dialogresult to false, if we want to remeber, set it to true
		// so it gets the data from data

		SiCMessageBoxFluentControl u = (SiCMessageBoxFluentControl)sender;

		data = u.Data;

		// Setting DialogResult to true is what makes ShowDialog in Show return true and copy
		// data.eResult.
		this.DialogResult = true;
		this.Close();
	}

	#region KeyEvents

	private void Window_KeyUp(object sender, KeyEventArgs e)
	{
		if (e.Key == Key.Escape)
		{
			e.Handled = true;
			// Closing without setting DialogResult makes ShowDialog return false, so Show reports
			// ResultESC.
			this.Close();
		}
	}
	#endregion

	#region not_yet_sorted

	private static string GenerateRememberKey(SiSMessageBoxData data)
	{
		// Caption and text are joined without a separator, so messages with the same caption and
		// text share one remembered answer.
		return data.sCaption + data.sText;
	}

	#endregion
}}
