/*
 * A Button adding the plain properties ImageOrBrush and Text, neither with a change callback. The
 * static constructor points the default style key at this type, so the button takes its look from
 * a style keyed to SiCImageButton instead of the Button style.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;
using System.Windows.Media;

namespace FenraNo
{
    public class SiCImageButton : Button
    {
        #region Konstruktoren
        static SiCImageButton()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
              typeof(SiCImageButton), new FrameworkPropertyMetadata(typeof(SiCImageButton))
              );
        }
        #endregion


        #region ImageOrBrush

        /// <summary>
        /// Typed as object so any of the listed kinds can be assigned; nothing is converted here,
        /// and the value is stored as given.
        /// </summary>
        [DefaultValue(null), Description("Kann ein Brush, ImageSource, Color, Visual, Color oder Color-String sein.")]
        public object ImageOrBrush
        {
            get { return (object)GetValue(ImageOrBrushProperty); }
            set { SetValue(ImageOrBrushProperty, value); }
        }

        public static readonly DependencyProperty ImageOrBrushProperty =
            DependencyProperty.Register("ImageOrBrush", typeof(object),
              typeof(SiCImageButton), new FrameworkPropertyMetadata((PropertyChangedCallback)null));



        #endregion ImageOrBrush

        #region Text

        [DefaultValue(null)]
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// A null callback means setting it only stores the value for bindings and styles to read.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string),
              typeof(SiCImageButton), new FrameworkPropertyMetadata((PropertyChangedCallback)null));

        #endregion Text
    }
}
