/*
 * Holds one selectable language entry for the first-start wizard as two string dependency
 * properties that WPF can bind and observe. Language carries a culture name such as en-US, and
 * LanguageNativeName carries the text shown to the user. Both default to an empty string, not
 * null, until they are set.
 */
#region using

using System.Windows;

#endregion

namespace SiConfiguration
{
    /// <summary>
    /// Die Klasse SiCConfigLanguageInfoViewModel ist zuständig für die SiCLanguageInfoUserControl
    /// </summary>
    public class SiCConfigLanguageInfoViewModel : DependencyObject
    {
        #region Dependency Properties

        /// <summary>
        /// Sprache
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Sprache")]
        public string Language
        {
            // Filled from the culture's Name when the wizard builds its list. The wizard passes
            // this value to SetCulture and compares it with en-US and with the five culture names
            // that have their own region column.
            get => (string)GetValue(LanguageProperty);
            set => SetValue(LanguageProperty, value);
        }
        /// <summary>
        /// Ist die Eigenschaft, die aktualisiert wird, wenn sich Language ändert.
        /// </summary>
        public static readonly DependencyProperty LanguageProperty =
            DependencyProperty.Register("Language", typeof(string), typeof(SiCConfigLanguageInfoViewModel), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// NativeName der Sprache
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("LanguageNativeName")]
        public string LanguageNativeName
        {
            // Used only for display. The wizard sorts its language list by this text, so the list
            // order follows these native names.
            get => (string)GetValue(LanguageNativeNameProperty);
            set => SetValue(LanguageNativeNameProperty, value);
        }
        /// <summary>
        /// Ist die Eigenschaft, die aktualisiert wird, wenn sich LanguageNativeName ändert.
        /// </summary>
        public static readonly DependencyProperty LanguageNativeNameProperty =
            DependencyProperty.Register("LanguageNativeName", typeof(string), typeof(SiCConfigLanguageInfoViewModel), new FrameworkPropertyMetadata(string.Empty));
        #endregion
    }
}
