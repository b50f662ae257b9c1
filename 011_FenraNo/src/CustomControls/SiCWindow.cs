/*
 * A window that can refuse to close while Alt+F4 is held, and that hands focus back to its owner
 * when it does close.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace FenraNo.CustomControls
{
    public class SiCWindow : Window
    {


        #region AllowClosingWithAltF4Property
        public static readonly DependencyProperty AllowClosingWithAltF4Property =
            DependencyProperty.Register("AllowClosingWithAltF4", typeof(bool), typeof(SiCWindow), new FrameworkPropertyMetadata(true));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert, der festlegt, ob das Fenster über Alt F4 geschlossen werden darf. Der Default ist true.")]
        public bool AllowClosingWithAltF4 
        {
            get { return (bool)GetValue(AllowClosingWithAltF4Property); }
            set { SetValue(AllowClosingWithAltF4Property, value); }
        }
        #endregion AllowClosingWithAltF4Property

        public SiCWindow()
            : base()
		{
		}

        static SiCWindow()
        {
            
  
        }

        #region Overrides

        /// <summary>
        /// Reads the live keyboard state during Closing and cancels only while F4 is down and Alt
        /// is the only modifier, so a Close call made without those keys held is not blocked.
        /// Closing handlers have already run in base.OnClosing before this check.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (Keyboard.IsKeyDown(Key.F4) && Keyboard.Modifiers == ModifierKeys.Alt && !AllowClosingWithAltF4)
            {
                e.Cancel = true;
                return;
            }
            // Reached only when the close was not cancelled above; the owner then gets focus back.
            if (Owner != null)
            {
                Owner.Focus();
            }
        }

        #endregion Overrides
    }
}
