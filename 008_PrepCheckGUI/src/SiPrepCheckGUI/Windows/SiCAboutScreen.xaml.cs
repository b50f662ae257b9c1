/*
 * Shows an about screen as a user control with two string dependency properties, InfoText and
 * VersionText, both defaulting to an empty string. Its button dismisses the screen. The click
 * removes the control from the main window's lock content layer, hides that layer, then gives the
 * main window a forced screen-saver lock record.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using VelleVan.Consts;
using SiCommonGUI;
using FenraNo;

namespace SiPrepCheckGUI.Windows
{
    /// <summary>
    /// Interaction logic for AboutScreen.xaml
    /// </summary>

    
    public partial class SiCAboutScreen
    {
        /// <summary>
        /// FrameworkPropertyMetadata makes every change, including one made through a binding, run
        /// InfoTextPropertyChanged. The default is an empty string, not null.
        /// </summary>
        public static readonly DependencyProperty InfoTextProperty =
            DependencyProperty.Register("InfoText", typeof(string), typeof(SiCAboutScreen),
                new FrameworkPropertyMetadata("", InfoTextPropertyChanged));

        public string InfoText
        {
            get { return (string)GetValue(InfoTextProperty); }
            set { SetValue(InfoTextProperty, value); }
        }

        private static void InfoTextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // ReSharper disable InvocationIsSkipped
            var tmp = sender as SiCAboutScreen;

            if(tmp != null)
            {
                var newValue = (string)args.NewValue;
            }
            // ReSharper restore InvocationIsSkipped
        }

        /// <summary>
        /// Follows the same pattern as InfoText, with its own change callback and an empty-string
        /// default.
        /// </summary>
        public static readonly DependencyProperty VersionTextProperty =
            DependencyProperty.Register("VersionText", typeof(string), typeof(SiCAboutScreen),
                new FrameworkPropertyMetadata("", VersionTextPropertyChanged));

        public string VersionText
        {
            get { return (string)GetValue(VersionTextProperty); }
            set { SetValue(VersionTextProperty, value); }
        }

        private static void VersionTextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // ReSharper disable InvocationIsSkipped
            var tmp = sender as SiCAboutScreen;

            if(tmp != null)
            {
                var newValue = (string)args.NewValue;
            }
            // ReSharper restore InvocationIsSkipped
        }

        ///<summary>
        ///Public initialization
        ///</summary>
        public SiCAboutScreen()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Application.Current.MainWindow must be a SiCCommonMainWindow, otherwise the cast throws
        /// InvalidCastException.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            SiCCommonMainWindow mainWindow;

            mainWindow = (SiCCommonMainWindow)Application.Current.MainWindow;


            // The control is removed and the layer hidden only when the layer holds this control,
            // so a second click leaves the layer as it is.
            if (mainWindow.LockContentLayerInstance.Children.Contains(this))
            {
                mainWindow.LockContentLayerInstance.Children.Remove(this);

                mainWindow.LockContentLayerInstance.Visibility = Visibility.Hidden;
            }

            // The screen-saver lock record is assigned in every case, even when the control was
            // not in the layer.
            SiSLockInterfaceData lockData = new SiSLockInterfaceData();

            lockData.eID = ELockInterfaceID.SCREEN_SAVER;
            lockData.eFlags = ELockInterfaceFlags.eLIF_Forced;

            mainWindow.UiLock = lockData;
        }
    }
}
