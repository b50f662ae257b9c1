/*
 * Extends the toggle button with image sources for the unchecked and checked looks, plus an add-on
 * indicator described by a kind, a progress value and a count. The class only declares dependency
 * properties, and nothing in it reads them. How they appear therefore depends on the style picked
 * up through the overridden style key.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using FenraNo.CustomControls;
using System.Windows.Media;

namespace FenraNo.CustomControls
{
    public class SiCImageToggleButton : SiCToggleButton
    {
       

        static SiCImageToggleButton()
        {
            // Makes the control look for a style keyed by its own type instead of using the style
            // of the base toggle button.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCImageToggleButton), new FrameworkPropertyMetadata(typeof(SiCImageToggleButton)));
        }

        #region ContentImageSource

        /// <summary>
        /// Null until set, as is CheckedContentImageSource; nothing here falls back from one image
        /// to the other.
        /// </summary>
        public static readonly DependencyProperty ContentImageSourceProperty =
            DependencyProperty.Register("ContentImageSource", typeof(ImageSource), typeof(SiCImageToggleButton));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt eine ImageSource für das angezeigt Bild.")]
        public ImageSource ContentImageSource
        {
            get { return (ImageSource)GetValue(ContentImageSourceProperty); }
            set { SetValue(ContentImageSourceProperty, value); }
        }
        #endregion ContentImageSource

        #region CheckedContentImageSource
        public static readonly DependencyProperty CheckedContentImageSourceProperty =
            DependencyProperty.Register("CheckedContentImageSource", typeof(ImageSource), typeof(SiCImageToggleButton));
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt eine ImageSource für das angezeigt Bild, wenn der Button getogglet ist. ")]
        public ImageSource CheckedContentImageSource
        {
            get { return (ImageSource)GetValue(CheckedContentImageSourceProperty); }
            set { SetValue(CheckedContentImageSourceProperty, value); }
        }
        #endregion CheckedContentImageSource

        #region CurrentAddOn

        /// <summary>
        /// Starts at SiEImageToggleButtonAddOn.None, so no add-on is chosen until a caller sets
        /// one.
        /// </summary>
        public static readonly DependencyProperty CurrentAddOnProperty =
            DependencyProperty.Register("CurrentAddOn", typeof(SiEImageToggleButtonAddOn), typeof(SiCImageToggleButton), new FrameworkPropertyMetadata(SiEImageToggleButtonAddOn.None));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt das AddOn, welches zusätzlich an diesem Control dargestellt werden soll.")]
        public SiEImageToggleButtonAddOn CurrentAddOn
        {
            get { return (SiEImageToggleButtonAddOn)GetValue(CurrentAddOnProperty); }
            set { SetValue(CurrentAddOnProperty, value); }
        }

        #endregion CurrentAddOn

        #region AddOnProgress

        /// <summary>
        /// A double defaulting to 0.0, with no coercion or validation callback, so any value is
        /// stored as given.
        /// </summary>
        public static readonly DependencyProperty AddOnProgressProperty =
            DependencyProperty.Register("AddOnProgress", typeof(Double), typeof(SiCImageToggleButton), new FrameworkPropertyMetadata(0.0));

        [Description("Gibt zurück oder setzt den Progress für SiEImageToggleButtonAddOn.Progress und SiEImageToggleButtonAddOn.ErrorProgress.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public Double AddOnProgress
        {
            get { return (Double)GetValue(AddOnProgressProperty); }
            set { SetValue(AddOnProgressProperty, value); }
        }

        #endregion AddOnProgress

        #region AddOnCount

        /// <summary>
        /// An integer defaulting to 0, also stored without a coercion or validation callback.
        /// </summary>
        public static readonly DependencyProperty AddOnCountProperty =
            DependencyProperty.Register("AddOnCount", typeof(int), typeof(SiCImageToggleButton), new FrameworkPropertyMetadata(0));

        [Browsable(true)]
        [Description("Gibt zurück oder setzt den Progress für SiEImageToggleButtonAddOn.Progress und SiEImageToggleButtonAddOn.ErrorProgress.")]
        [Category("Evvovik")]
        public int AddOnCount
        {
            get { return (int)GetValue(AddOnCountProperty); }
            set { SetValue(AddOnCountProperty, value); }
        }
        #endregion AddOnCount
    }
}
