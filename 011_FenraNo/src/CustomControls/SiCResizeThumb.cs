/*
 * Resizes a target element while the user drags this thumb, turning each drag step into a new
 * Height and/or Width on ElementToResize. Location decides which edges react: an edge value
 * changes one dimension, while a corner value matches both a vertical and a horizontal branch.
 * Each step is capped by the element's ActualHeight/ActualWidth minus its MinHeight/MinWidth, so
 * shrinking stops at the minimum; growing is not capped here. Nothing is resized until
 * ElementToResize is set.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace FenraNo.CustomControls
{
    public class SiCResizeThumb : System.Windows.Controls.Primitives.Thumb
    {
        #region DependencyProperties

        /// <summary>
        /// Das FrameworkElement, welches in der Größe verändert werden soll.
        /// </summary>
        public static readonly DependencyProperty ElementToResizeProperty = DependencyProperty.Register
            ("ElementToResize", typeof (FrameworkElement), typeof (SiCResizeThumb), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Ein Aufzählungstyp, der auf diesen Wert die Position des SiCResizeThumb bestimmt.
        /// </summary>
        public static readonly DependencyProperty LocationProperty = DependencyProperty.Register
            ("Location", typeof (SiEResizeThumbLocation), typeof (SiCResizeThumb),
             new FrameworkPropertyMetadata(SiEResizeThumbLocation.Bottom));

        #endregion

        #region Properties

        /// <summary>
        /// Das FrameworkElement, welches in der Größe verändert werden soll.
        /// </summary>
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("MyDescription")]
        public FrameworkElement ElementToResize
        {
            get { return (FrameworkElement) GetValue(ElementToResizeProperty); }
            set { SetValue(ElementToResizeProperty, value); }
        }


        /// <summary>
        /// Ein Aufzählungstyp, der angibt, wo dieser {SiCResizeThumb} sich befindet.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Setzt oder gibt die Position dieses SiCResizeThumb zurück.")]
        [System.ComponentModel.Category("Evvovik")]
        public SiEResizeThumbLocation Location
        {
            get { return (SiEResizeThumbLocation) GetValue(LocationProperty); }
            set { SetValue(LocationProperty, value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Erstellt eine neue Instanz des SiCResizeThumb.
        /// </summary>
        public SiCResizeThumb()
        {
            // Hooks the resize logic to this thumb's own drag steps.
            DragDelta += ResizeThumb_DragDelta;
        }

        #endregion

        #region Events

        /// <summary>
        /// DragDelta-Event von dem zu steuernden Thumb.
        /// </summary>
        /// <param name="sender">Der Auslöser.</param>
        /// <param name="e">Die EventArgs.</param>
        private void ResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Without a target the drag is still consumed, because Handled is set below in either
            // case.
            if (ElementToResize != null)
            {
                Double dragValue;
                // This is the room left to shrink, and the capped drag values below never take
                // more than this off the current size.
                double actHeightRest = ElementToResize.ActualHeight - ElementToResize.MinHeight;
                double actWidthRest = ElementToResize.ActualWidth - ElementToResize.MinWidth;

                // Top edges grow when dragged up because the change is subtracted: with
                // ActualHeight 100, MinHeight 40 and a change of -15, Height becomes 115, while a
                // change of 80 is capped to 60 and gives 40.
                if (Location == SiEResizeThumbLocation.Top || Location == SiEResizeThumbLocation.TopLeft ||
                    Location == SiEResizeThumbLocation.TopRight)
                {
                    dragValue = Math.Min(e.VerticalChange, actHeightRest);
                    ElementToResize.Height = ElementToResize.ActualHeight - dragValue;
                }
                if (Location == SiEResizeThumbLocation.Bottom || Location == SiEResizeThumbLocation.BottomLeft ||
                    Location == SiEResizeThumbLocation.BottomRight)
                {
                    // Bottom edges invert the sign, so dragging down grows: with ActualHeight 100,
                    // a change of 20 gives a dragValue of -20 and a Height of 120, while -80
                    // becomes 80, is capped to 60 and gives 40.
                    dragValue = Math.Min(-e.VerticalChange, actHeightRest);
                    ElementToResize.Height = ElementToResize.ActualHeight - dragValue;
                }
                if (Location == SiEResizeThumbLocation.Left || Location == SiEResizeThumbLocation.TopLeft ||
                    Location == SiEResizeThumbLocation.BottomLeft)
                {
                    // The top-edge rule applies on the width axis, so moving left (a negative
                    // change) widens the element.
                    dragValue = Math.Min(e.HorizontalChange, actWidthRest);
                    ElementToResize.Width = ElementToResize.ActualWidth - dragValue;
                }
                if (Location == SiEResizeThumbLocation.Right || Location == SiEResizeThumbLocation.TopRight ||
                    Location == SiEResizeThumbLocation.BottomRight)
                {
                    // The sign is inverted as for the bottom edge, so moving right widens the
                    // element, still stopping at MinWidth.
                    dragValue = Math.Min(-e.HorizontalChange, actWidthRest);
                    ElementToResize.Width = ElementToResize.ActualWidth - dragValue;
                }
            }
            // Marks every DragDelta as processed so it goes no further along its route.
            e.Handled = true;
        }

        #endregion
    }
}
