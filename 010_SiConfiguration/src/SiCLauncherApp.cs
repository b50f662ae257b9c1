/*
 * Starts the WPF application by merging shared resource dictionaries, deriving a version from the
 * installed executable and initialising the configuration manager singleton with it, then choosing
 * a colour theme from the product flags that singleton reports. If the licence agreement is not
 * yet accepted, a first-start dialog owned by a hidden window runs first and may copy settings
 * from a chosen older version. StartApp is raised only after that dialog completes, or at once
 * when the agreement was already accepted, so StartApp handlers must be attached before OnStartup
 * runs.
 */
using SiConfiguration.Consts;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace SiConfiguration
{
	/// <summary>
	/// Initializes SiCConfigurationManagerBase and sets the desired theme via SiCThemeSettings
	/// </summary>
	public class SiCLauncherApp : Application
	{
#pragma warning disable 0067
		/// <summary>
		/// Invoked when the code which would start the main window can be started
		/// </summary>
		public event EventHandler StartApp;
#pragma warning restore 0067

		/// <summary>
		/// The SiC app icon
		/// </summary>
		public ImageSource Icon;

		/// <summary>
		/// Load the desired resources, initialize the configuration manager 
		/// and invoke StartApp to start the main window
		/// </summary>
		protected override void OnStartup(StartupEventArgs e)
		{
			base.OnStartup(e);

			LoadResources();
			InitConfiguration();

			// The window is borderless and not activated, and it is shown once and then hidden at
			// once, because WPF refuses a window as Owner until it has been shown, and the
			// first-start dialog below uses it as owner.
			var mainWindow = new Window();
			mainWindow.WindowStyle = WindowStyle.None;
			mainWindow.ShowActivated = false;
			mainWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
			MainWindow = mainWindow;
			mainWindow.Show();
			mainWindow.Hide();

			// Clears any application-wide cursor override so that the normal cursor returns for
			// the dialog or the main window.
			Mouse.OverrideCursor = null;

			if (!SiCConfigurationManagerBase.Instance.GetLicenseAgreementAccepted())
			{
				dialog = new SiCFirstStartDialogWindow() { Owner = MainWindow, Icon = Icon };
				dialog.Closed += Dialog_OnClose;
				dialog.Show();
			}
			else
			{
				StartApp?.Invoke(this, null);
			}
		}

		/// <summary>
		/// Stores the current dialog instance
		/// </summary>
		private SiCFirstStartDialogWindow dialog;

		/// <summary>
		/// Checks if it is safe to start main application window.
		/// </summary>
		private void Dialog_OnClose(object sender, EventArgs e)
		{
			dialog.Closed -= Dialog_OnClose;
			var model = dialog.DataContext as SiCDialogFirstStartViewModel;

			// When the dialog closes without completing, StartApp is not raised here.
			if (dialog.IsCompleted)
			{
				if (model != null && !string.IsNullOrEmpty(model.SelectedOlderVersion))
				{
					SiCConfigurationManagerBase.Instance.CopyOldVersionParameter(model.SelectedOlderVersion);
				}

				StartApp?.Invoke(this, null);
			}
		}

		private static void InitConfiguration()
		{
			bool doRegistryCleanup = false;

			// Maps the running assembly path to the executable whose version is read, so
			// "FooSW.exe" becomes "Foo.exe", and on Windows 10 that then becomes "FooWin10.exe".
			string exePath = Assembly.GetEntryAssembly().Location
				.Replace(".vshost", "")
				.Replace("SW.exe", ".exe")
				.Replace("CERECOrtho.exe", "CEREC Ortho.exe")
				.Replace("LabCAM.exe", "Lab CAM.exe");

			if (IsWindows10())
				exePath = exePath.Replace(".exe", "Win10.exe");

			string version;

			try
			{
				version = FileVersionInfo.GetVersionInfo(exePath).ProductVersion;
			}
			catch
			{
				// Any failure to read the file version, such as a missing file, falls back to this
				// value.
				version = "0.0.0.0";
			}

			if (version.EndsWith(".0"))
			{
				version = version.Remove(version.Length - 1) + PlasticSCM.GetChangeset();
			}

			SiCConfigurationManagerBase.InitInstance(version, true, doRegistryCleanup);

			// The theme follows the product flags of the freshly initialised instance; the first
			// matching branch wins, and anything unmatched gets the last theme.
			if (SiCConfigurationManagerBase.Instance.IsCerec ||
				SiCConfigurationManagerBase.Instance.IsCerecConnect ||
				SiCConfigurationManagerBase.Instance.IsCerecPremiumStack ||
				SiCConfigurationManagerBase.Instance.IsCerecOrtho)
			{
				FenraNo.SiCThemeSettings.SelectTheme(FenraNo.EColorSchemes.Purple, FenraNo.EControlStyle.Curved, true);

				// Set Green as the highlight color for Ortho
				if (SiCConfigurationManagerBase.Instance.IsCerecOrtho)
				{
					FenraNo.SiCThemeSettings.CurrentBrightSignatureColorTheme = FenraNo.EBrightSignatureColorTheme.Green;
				}
			}
			else if (SiCConfigurationManagerBase.Instance.IsInLab || SiCConfigurationManagerBase.Instance.IsInLabStack)
			{
				FenraNo.SiCThemeSettings.SelectTheme(FenraNo.EColorSchemes.Blue, FenraNo.EControlStyle.Standard_Max, true);
			}
			else
			{
				FenraNo.SiCThemeSettings.SelectTheme(FenraNo.EColorSchemes.Microflex, FenraNo.EControlStyle.Standard, true);
			}
		}

		/// <summary>
		/// Load the common styles for inLab Software (default styles)
		/// </summary>
		private static void LoadResources()
		{
			var langug = Thread.CurrentThread.CurrentUICulture.Name;

			var uri = new Uri("/SiCommonResources;component/SiCommonResources.xaml", UriKind.Relative);
			// Dictionaries are merged into the application resources in order, and on duplicate
			// keys WPF uses the one merged last.
			Current.Resources.MergedDictionaries.Add(LoadComponent(uri) as ResourceDictionary);

			uri = new Uri("/SiCommonResources;component/SiCommonCoreResources.xaml", UriKind.Relative);
			Current.Resources.MergedDictionaries.Add(LoadComponent(uri) as ResourceDictionary);
		}

		/// <summary>
		/// PrepCheck must install on both Windows 7 and 10
		/// </summary>
		/// <returns>Whether the current OS is Windows 10</returns>
		public static bool IsWindows10()
		{
			using (var reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
			{
				if (reg == null)
					return false;

				return reg.GetValue("ProductName").ToString().StartsWith("Windows 10");
			}
		}
	}
}
