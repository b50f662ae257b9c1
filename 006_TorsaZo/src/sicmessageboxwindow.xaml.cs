/*
 * Shows one modal message box built from an SiSMessageBoxData, or answers it from a stored earlier
 * answer without showing anything. Show first checks the remember flag against the
 * RememberedAnswers section. It then creates the window, either sizes it over the owner's client
 * area or centres it at 800 by 600, and runs it modally. The embedded LanreLixMessageBox control
 * gets the data on Loaded. Its result event copies the control's data back and ends the dialog
 * with a true result, while Escape or any other close yields ResultESC. A chosen answer with the
 * remember box checked is stored under a key made from caption plus text.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Input;
using VelleVan.Consts;
using FenraNo.Helpers;

namespace TorsaZo
{
    /// <summary>
    /// Interaction logic for LanreLixMessageBoxWindow.xaml
    /// </summary>
    public partial class LanreLixMessageBoxWindow : Window
    {
        protected SiSMessageBoxData data;

        protected IntPtr ptrData = IntPtr.Zero;
        protected LanreLixMessageBoxWindow(Window owner, SiSMessageBoxData data, IntPtr ptrData)
        {
            this.data = data;
            this.ptrData = ptrData;

            // Owner starts as null, so if either assignment below throws, the window simply has no
            // owner. A null owner argument falls back to the application's main window.
            this.Owner = null;
            if (owner == null)
            {
                try
                {
                    this.Owner = System.Windows.Application.Current.MainWindow;
                }
                catch (Exception) { }
            }
            else
            {
                try
                {
                    this.Owner = owner;
                }
                catch (Exception) { }
            }

            this.InitializeComponent();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
            if (source != null)
            {
                // The hook can be added only here, once the native window handle exists.
                source.AddHook(new HwndSourceHook(HwndSourceHook));
            }
        }

        protected IntPtr HwndSourceHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == 0x0018) // WM_SHOWWINDOW aufgerufen von HwndSource_AddHook, sobald das Fenster sichtbar wird
            {
                IntPtr sysMenuHandle = SiCWin32Helper.GetSystemMenu(hwnd, false);
                if (sysMenuHandle != IntPtr.Zero)
                {
                    SiCWin32Helper.EnableMenuItem(sysMenuHandle, 0xF060, 1); // SC_CLOSE, MF_GRAYED
                }
            }
            // handled is never set, so every message, including the one acted on above, goes on to
            // normal processing.
            return IntPtr.Zero;
        }

        // Zeigt das Fenster mit dem eigenen MessageBox Fenster
        // Data ist der Input und data.eResult der Output
        public static void Show(Window owner, SiSMessageBoxData data, IntPtr ptrData)
        {
            // Prüfen ob die Frage bereits beantwortet wurde und ob diese Antwort noch gespeichert ist (.Confirm())
            if ((data.eFlags & EMessageBoxFlags.eMBF_RememberAnswer) == EMessageBoxFlags.eMBF_RememberAnswer)
            {
                // Used as a sentinel: a stored value equal to exactly this number is taken to mean
                // that no answer was remembered.
                Int32 defaultValue = 32000;
                Int32 answer = SiCConfigurationManager.Instance.GetConfigInt(SiCConfigurationManager.SiEConfigSection.RememberedAnswers,
                    GenerateRememberKey(data), defaultValue);
                if (answer != defaultValue)
                {
                    try // Gespeicherte Antwort übernehmen
                    {
                        data.eResult = (EMessageBoxResult)answer;
                    }
                    catch (Exception ex)
                    {
                        throw new ApplicationException("SiCAPIMessageGUIShowMessageBox.Confirm(Remembered Answer)", ex);
                    }
                    // A remembered answer returns before any window is created, so the user sees
                    // nothing at all.
                    return;
                }
            }

            // Fenster starten
            LanreLixMessageBoxWindow win = new LanreLixMessageBoxWindow(owner, data, ptrData);

            // Compute a sensible initial cover window position
            bool useOwnerPosition = false;
            if (owner != null)
            {
                try
                {
                    IntPtr ownerHwnd = (new WindowInteropHelper(owner)).Handle;
                    if (ownerHwnd != IntPtr.Zero)
                    {
                        // The cover window takes the client area of the calling window.
                        SiCWin32Helper.Types.RECT ownerClientRect = SiCWin32Helper.GetClientRectScreenCoords(ownerHwnd);
                        win.Left = ownerClientRect.left;
                        win.Top = ownerClientRect.top;
                        win.Width = ownerClientRect.right - ownerClientRect.left;
                        win.Height = ownerClientRect.bottom - ownerClientRect.top;
                        // The owner's geometry is applied even when the owner is hidden. In that
                        // case useOwnerPosition stays false, and the block below replaces the size
                        // and centres the window.
                        useOwnerPosition = owner.IsVisible;
                    }
                }
                catch (Exception) { }
            }  

            // Without a owner or a invisible owner the cover window get a default size and startup position
            if (!useOwnerPosition)
            {
                // Also reached when the owner's handle is zero or reading its geometry threw.
                win.ShowInTaskbar = true;
                win.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                win.Width = 800;
                win.Height = 600;
            }

            try
            {
                // Modales Fenster anzeigen
                bool? result = win.ShowDialog();
                // ShowDialog returns true only after LanreLixMessageBox_Result has set
                // DialogResult. Closing through Window_KeyUp, or in any other way, leaves it
                // false.
                if (result.HasValue && result.Value)
                {
                    // win.data holds the control's Data, copied over by LanreLixMessageBox_Result.
                    data.eResult = win.data.eResult;

                    // Abspeichern der Antwort wenn RememberAnswer-Feature aktiviert ist
                    if (win.LanreLixMessageBox.IsRememberAnswerChecked())
                    {
                        // Only an answer chosen through the control can be stored. An Escape
                        // result never is.
                        SiCConfigurationManager.Instance.SetConfigInt(SiCConfigurationManager.SiEConfigSection.RememberedAnswers,
                            GenerateRememberKey(data), (int)data.eResult);
                    }
                }
                else
                {
                    data.eResult = win.LanreLixMessageBox.ResultESC;
                }          
            }
            catch(Exception)
            {
                // If showing the dialog throws, the caller still gets the control's Escape result.
                data.eResult = win.LanreLixMessageBox.ResultESC;
            }

            try
            {
            }
            catch (Exception ex)
            {
                throw new ApplicationException("SiCAPIMessageGUIShowMessageBox.Confirm", ex);
            }

            return;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.LanreLixMessageBox.Show(this.data, this.ptrData);
        }

        private void LanreLixMessageBox_Result(object sender, RoutedEventArgs e)
        {
            SiCMessageBoxControl box = (SiCMessageBoxControl)sender;
            this.data = box.Data;
            // Setting DialogResult to true is what makes Show treat the answer as chosen and
            // consider remembering it.
            this.DialogResult = true;
            Close();
            return;
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape closes without setting DialogResult, so Show falls back to ResultESC.
                e.Handled = true;
                Close();
            }
        }

        /// <summary>
        /// For example, caption "Delete" and text "Remove file?" give the key "DeleteRemove file?".
        /// The same question with other wording or in another language is therefore remembered
        /// separately.
        /// </summary>
        private static String GenerateRememberKey(SiSMessageBoxData data)
        {
            // Die Frage zur Unterscheidung für die aktuellen Frage ist die Boxbeschriftung (Caption) und der Text (Text) aus data
            return data.sCaption + data.sText;
        }
    }
}
