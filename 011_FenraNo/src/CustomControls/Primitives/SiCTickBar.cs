/*
 * A TickBar that replaces the stock tick drawing with its own OnRender. It takes DrawStartEndTick,
 * TextTicks and DrawOnlyTextTicks over from SiCSlider by AddOwner, each with AffectsRender, so
 * changing any of them redraws the bar. OnRender first turns Placement into a start point, an end
 * point, a signed scale and a tick length, then swaps the ends when the direction is reversed. It
 * then draws optional full-length start and end ticks and exactly one set of inner ticks, chosen
 * in the order labelled values, explicit Ticks, TickFrequency. Selection triangles follow, and
 * finally pixel-snapping guidelines are stored when SnapsToDevicePixels is set.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace FenraNo.CustomControls.Primitives
{
    /// <summary>
    /// Defines the <see cref="SiCTickBar"/> class which is used by <see cref="SiCSlider"/>.
    /// </summary>
    public class SiCTickBar : TickBar
    {
        /// <summary>
        /// Identifies the <see cref="SiCSlider.DrawStartEndTick"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DrawStartEndTickProperty = SiCSlider.DrawStartEndTickProperty.AddOwner(typeof(SiCTickBar),
                                                                                                                          new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Gets or sets whether the <see cref="SiCTickBar"/> must draw a tick at start and end.
        /// </summary>
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert, der festlegt ob der Anfangs- und der Endpunkt in der Tickbar gezeichnet werden soll.")]
        [Browsable(true)]
        public bool DrawStartEndTick
        {
            get { return (bool)GetValue(DrawStartEndTickProperty); }
            set { SetValue(DrawStartEndTickProperty, value); }
        }

        #region 
        /// <summary>
        /// Identifies the TextTicks dependency property. 
        /// </summary>
        public static readonly DependencyProperty TextTicksProperty = SiCSlider.TextTicksProperty.AddOwner(typeof(SiCTickBar),
                                                                                                            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        /// <summary>
        /// Gets or sets whether the <see cref="SiCTickBar.TextTicks"/>.
        /// </summary>
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt ein Liste mit double-Werten als an denen ein Text angezeigt werden soll.")]
        [Browsable(true)]
        public DoubleCollection TextTicks
        {
            // The default value is null, and OnRender reads this property only when it was set
            // from somewhere other than its default.
            get { return (DoubleCollection)GetValue(TextTicksProperty); }
            set { SetValue(TextTicksProperty, value); }
        }
        #endregion

        /// <summary>
        /// Identifies the <see cref="DrawOnlyTextTicks"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DrawOnlyTextTicksProperty = SiCSlider.DrawOnlyTextTicksProperty.AddOwner(typeof(SiCTickBar),
                                                                                                                            new FrameworkPropertyMetadata(false,
                                                                                                                                FrameworkPropertyMetadataOptions.AffectsRender));
        /// <summary>
        /// Gets or sets whether the <see cref="SiCTickBar.DrawOnlyTextTicks"/>.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert, der festlegt ob die Ticks nur an den TextTicks gezeichnet werden sollen.")]
        public bool DrawOnlyTextTicks
        {
            get { return (bool)GetValue(DrawOnlyTextTicksProperty); }
            set { SetValue(DrawOnlyTextTicksProperty, value); }
        }
                                                                                                                                                                                                                                                                

        static SiCTickBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCTickBar), new FrameworkPropertyMetadata(typeof(SiCTickBar)));        
        }
             
        #region OnRender

        /// <summary>
        /// Provokes rendering of the <see cref="SiCTickBar"/> ticks.
        /// </summary>
        /// <param name="dc">The <see cref="DrawingContext"/> to render the ticks.</param>
        protected override void OnRender(DrawingContext dc)
        {
            // This is a local copy that the switch shrinks by ReservedSpace along the bar axis.
            // ActualWidth and ActualHeight themselves are used again for the final guidelines.
            Size size = new Size(ActualWidth, ActualHeight);

            double range = Maximum - Minimum;
            // Holds the full signed length across the bar, not a scale factor. For Top placement
            // with height 10 it is -10, so ticks grow upward from the bottom edge. Start and end
            // ticks use it at full length.
            double logicalToPhysical = 0d;   // "logicalToPhysical" is not just a coefficient, it 
                                             // also takes into account the direction of the M-axis.
            double reservedSpace = ReservedSpace;
            // The logical size of this
            // dimension of the bounding box
            // excluding the indent at each end.
            // This will be used to "grow" the
            // Ticks in this dimension.
            double physicalToLogical = 1.0;
            double tickToBarCoeff = 1.0;     // Will be 1.0 or -1.0. In some cases, ticks
                                             // have to be drawn in the reverse direction of
                                             // the M-axis; in those cases we use this
                                             // field to flip the ticks.
            double tickWidth;                // The width of each Tick, along the M-axis
            Point startPoint = new Point(0, 0);        // Start point reflects the Minimum. The tick
                                                       // specified by this point is guaranteed to be
                                                       // drawn - it is drawn at the Minimum value.
            Point endPoint = new Point(0, 0);          // This point is guaranteed to fall within the
                                                       // bounding box. It is calculated as the
                                                       // last Tick that falls not further than one
                                                       // tick increment from the Maximum value.

            switch (Placement)
            {
                case TickBarPlacement.Top:
                    // When the reserved space reaches or comes close to the available width,
                    // nothing is drawn and no guidelines are set.
                    if (ReservedSpace.GreaterThanOrClose(size.Width))
                    {
                        return;
                    }

                    // Example for Top or Bottom: ActualWidth 210 and ReservedSpace 10 give
                    // size.Width 200, startPoint.X 5 and endPoint.X 205. With Minimum 0 and
                    // Maximum 100, physicalToLogical is 2, so the value 30 lands at x = 5 + 60 =
                    // 65.
                    size.Width -= ReservedSpace;
                    logicalToPhysical = -size.Height;
                    startPoint = new Point(reservedSpace * 0.5, size.Height);
                    endPoint = new Point((reservedSpace * 0.5) + size.Width, size.Height);
                    physicalToLogical = size.Width / range;

                    tickToBarCoeff = 1.0;
                    break;

                case TickBarPlacement.Bottom:
                    if (ReservedSpace.GreaterThanOrClose(size.Width))
                    {
                        return;
                    }

                    size.Width -= ReservedSpace;
                    logicalToPhysical = size.Height;
                    // Bottom starts ticks at y 0 with a positive length, so they grow downward,
                    // the mirror image of Top.
                    startPoint = new Point(reservedSpace * 0.5, 0);
                    endPoint = new Point((reservedSpace * 0.5) + size.Width, 0);
                    physicalToLogical = size.Width / range;
                    tickToBarCoeff = 1.0;
                    break;

                case TickBarPlacement.Left:
                    if (ReservedSpace.GreaterThanOrClose(size.Height))
                    {
                        return;
                    }

                    size.Height -= ReservedSpace;
                    logicalToPhysical = -size.Width;
                    // Vertical bars put Minimum at the bottom, which is why physicalToLogical is
                    // negative. Example: ActualHeight 110, ReservedSpace 10 and range 0 to 50 give
                    // size.Height 100, start y 105, end y 5 and scale -2, so the value 20 is drawn
                    // at 105 - 40 = 65.
                    startPoint = new Point(size.Width, size.Height + (reservedSpace * 0.5));
                    endPoint = new Point(size.Width, reservedSpace * 0.5);
                    physicalToLogical = (size.Height / range) * -1;
                    tickToBarCoeff = -1.0;
                    break;

                case TickBarPlacement.Right:
                    if (ReservedSpace.GreaterThanOrClose(size.Height))
                    {
                        return;
                    }

                    size.Height -= ReservedSpace;
                    // Right draws ticks toward positive x from the left edge. Left uses a negative
                    // length from the right edge instead.
                    logicalToPhysical = size.Width;
                    startPoint = new Point(0, size.Height + (reservedSpace * 0.5));
                    endPoint = new Point(0, reservedSpace * 0.5);
                    physicalToLogical = (size.Height / range) * -1;
                    tickToBarCoeff = -1.0;
                    break;
            } // switch

            // The length of the tick is by design 3/4 of the total length
            tickWidth = logicalToPhysical * 0.75;

            // Reversing swaps the end points and negates the scale, so Minimum maps to the
            // opposite end. Flipping tickToBarCoeff keeps the selection triangles pointing into
            // the selected span.
            if (IsDirectionReversed)
            {
                tickToBarCoeff = -tickToBarCoeff;
                physicalToLogical *= -1.0;

                Point tempPt = startPoint;
                startPoint = endPoint;
                endPoint = tempPt;
            }

            // A single 1-unit pen in the Fill brush draws every line, and the same Fill also fills
            // the selection triangles.
            Pen p = new Pen(Fill, 1.0);
            bool snapsToDevicePixels = this.SnapsToDevicePixels;
            // The guideline collections exist only when snapping is on. Every later Add is guarded
            // by the same flag, so they are never touched while null.
            DoubleCollection snappingGuidelines = (snapsToDevicePixels) ? new DoubleCollection() : null;
            DoubleCollection yguidelines = (snapsToDevicePixels) ? new DoubleCollection() : null;

            if (Placement == TickBarPlacement.Left ||
                Placement == TickBarPlacement.Right)
            {
                double tickFrequency = this.TickFrequency;
                if (tickFrequency > 0)
                {
                    // A positive frequency is raised to at least one range unit per pixel of bar
                    // length. Example: range 1000 over a height of 100 gives a minimum of 10, so a
                    // frequency of 1 draws 99 inner ticks instead of 999.
                    double minimumTickFrequency = (Maximum - Minimum) / size.Height;

                    if (tickFrequency < minimumTickFrequency)
                    {
                        tickFrequency = minimumTickFrequency;
                    }
                }

                // Start and end ticks span the full cross length, while inner ticks are drawn at
                // tickWidth, 3/4 of it. With this off, Minimum and Maximum get no tick at all,
                // because the inner loops exclude both ends.
                if (DrawStartEndTick)
                {
                    // Start-tick is at the minimum, end-tick is at the m inimum
                    // plus the range scaled to the bounding box; the guaranteed ticks.
                    dc.DrawLine(p, startPoint, new Point(startPoint.X + logicalToPhysical, startPoint.Y));

                    // On a vertical bar both end points share the same X, so the end tick reuses
                    // startPoint.X with endPoint.Y.
                    dc.DrawLine(p,
                        new Point(startPoint.X, endPoint.Y),
                        new Point(startPoint.X + logicalToPhysical, endPoint.Y));
                }

                if (snapsToDevicePixels)
                {
                    snappingGuidelines.Add(startPoint.X);
                    yguidelines.Add(startPoint.Y - 0.5);

                    snappingGuidelines.Add(startPoint.X + logicalToPhysical);
                    yguidelines.Add(endPoint.Y - 0.5);

                    snappingGuidelines.Add(startPoint.X + tickWidth);
                }

                DoubleCollection Ticks = null;

                // Ticks is used only when it has a non-default base value source. A collection
                // left at its default is ignored, and drawing falls back to TickFrequency.
                ValueSource src = DependencyPropertyHelper.GetValueSource(this, TicksProperty);
                if (src.BaseValueSource != BaseValueSource.Default)
                {
                    Ticks = this.Ticks;
                }

                DoubleCollection TextTicks = null;
                ValueSource src2 = DependencyPropertyHelper.GetValueSource(this, TextTicksProperty);
                if (src2.BaseValueSource != BaseValueSource.Default)
                {
                    TextTicks = this.TextTicks;
                }

                // Only one tick set is drawn. Labelled values win when DrawOnlyTextTicks is true
                // and the list is non-empty; otherwise explicit Ticks, otherwise TickFrequency. An
                // empty TextTicks with the flag set falls through to the next choice.
                if (this.DrawOnlyTextTicks && TextTicks != null && TextTicks.Count > 0)
                {
                    for (int i = 0; i < TextTicks.Count; i++)
                    {
                        // Only values strictly inside the range are drawn. Values at or close to
                        // Minimum or Maximum are skipped here, and those positions show a tick
                        // only through the start and end ticks.
                        if (!TextTicks[i].LessThanOrClose(Minimum) && !TextTicks[i].GreaterThanOrClose(Maximum))
                        {
                            double tickLogicalOffset = (TextTicks[i] - Minimum);
                            // The offset from Minimum is scaled and added to startPoint.Y. After a
                            // reversal startPoint is the swapped point, so the same formula also
                            // serves reversed bars.
                            double tickPhysicalOffset = (tickLogicalOffset * physicalToLogical) + startPoint.Y;
                            dc.DrawLine(p,
                                new Point(startPoint.X, tickPhysicalOffset),
                                new Point(startPoint.X + tickWidth, tickPhysicalOffset));

                            if (snapsToDevicePixels)
                            {
                                yguidelines.Add(tickPhysicalOffset - 0.5);
                            }
                        }
                    }
                }
                else if (Ticks != null && Ticks.Count > 0)
                {
                    for (int i = 0; i < Ticks.Count; i++)
                    {
                        if (!Ticks[i].LessThanOrClose(Minimum) && !Ticks[i].GreaterThanOrClose(Maximum))
                        {
                            double tickLogicalOffset = (Ticks[i] - Minimum);
                            double tickPhysicalOffset = (tickLogicalOffset * physicalToLogical) + startPoint.Y;

                            dc.DrawLine(p,
                                 new Point(startPoint.X, tickPhysicalOffset),
                                 new Point(startPoint.X + tickWidth, tickPhysicalOffset));

                            if (snapsToDevicePixels)
                            {
                                yguidelines.Add(tickPhysicalOffset - 0.5);
                            }
                        }
                    }
                }
                else if (tickFrequency > 0)
                {
                    // Stepping starts one frequency above Minimum and stops before the range, so
                    // both ends are left out. Example: range 10 with frequency 2.5 draws ticks at
                    // 2.5, 5 and 7.5.
                    for (double tickLogicalOffset = tickFrequency;
                        tickLogicalOffset < range;
                        tickLogicalOffset += tickFrequency)
                    {
                        double tickPhysicalOffset = (tickLogicalOffset * physicalToLogical) + startPoint.Y;

                        dc.DrawLine(p,
                                 new Point(startPoint.X, tickPhysicalOffset),
                                 new Point(startPoint.X + tickWidth, tickPhysicalOffset));

                        if (snapsToDevicePixels)
                        {
                            yguidelines.Add(tickPhysicalOffset - 0.5);
                        }
                    }
                }

                // Each selection end becomes a filled triangle. p1 lies on the bar line, p2 at the
                // tick tip, and p3 sits beside the tip, shifted along the axis by tickWidth's
                // magnitude in the direction of tickToBarCoeff.
                if (IsSelectionRangeEnabled)
                {
                    // Start-tick at the selection-start.
                    double tickLogicalOffset = (SelectionStart - Minimum);
                    double tickPhysicalOffset = (tickLogicalOffset * physicalToLogical) + startPoint.Y;

                    Point p1 = new Point(startPoint.X, tickPhysicalOffset);
                    Point p2 = new Point(startPoint.X + tickWidth, tickPhysicalOffset);

                    // Because the scale is negative on vertical bars, the start triangle is offset
                    // with +tickToBarCoeff and the end triangle with the opposite sign, so the two
                    // triangles point toward each other.
                    Point p3 = new Point(startPoint.X + tickWidth,
                                              tickPhysicalOffset + Math.Abs(tickWidth) * tickToBarCoeff);

                    PathSegment[] points = new PathSegment[] {
                        new LineSegment(p3, true), new LineSegment(p1, true) };

                    PathGeometry pg = new PathGeometry(
                        new PathFigure[] { new PathFigure(p2, points, true) });

                    dc.DrawGeometry(Fill, p, pg);

                    // Paint the end-tick of the range
                    tickLogicalOffset = (SelectionEnd - Minimum);
                    tickPhysicalOffset = (tickLogicalOffset * physicalToLogical) + startPoint.Y;

                    p1 = new Point(startPoint.X, tickPhysicalOffset);
                    p2 = new Point(startPoint.X + tickWidth, tickPhysicalOffset);

                    p3 = new Point(startPoint.X + tickWidth,
                                            tickPhysicalOffset - Math.Abs(tickWidth) * tickToBarCoeff);

                    points = new PathSegment[] {
                         new LineSegment(p3, true), new LineSegment(p1, true) };

                    pg = new PathGeometry(
                        new PathFigure[] { new PathFigure(p2, points, true) });

                    dc.DrawGeometry(Fill, p, pg);
                }
            }
            else
            {
                // The horizontal branch mirrors the vertical one. It clamps against the width and
                // offsets along X instead of Y.
                double tickFrequency = TickFrequency;
                if (tickFrequency > 0)
                {
                    double minimumTickFrequency = (Maximum - Minimum) / size.Width;

                    if (tickFrequency < minimumTickFrequency)
                    {
                        tickFrequency = minimumTickFrequency;
                    }
                }

                if (DrawStartEndTick)
                {
                    // Start-tick is at the minimum, end-tick is at the m inimum
                    // plus the range scaled to the bounding box; the guaranteed ticks.
                    dc.DrawLine(p, startPoint, new Point(startPoint.X, startPoint.Y + logicalToPhysical));

                    // The end tick sits at endPoint.X, which already reflects any reversal applied
                    // earlier.
                    dc.DrawLine(p,
                                new Point(endPoint.X, startPoint.Y),
                                new Point(endPoint.X, startPoint.Y + logicalToPhysical));
                }

                if (snapsToDevicePixels)
                {
                    // Guidelines at the start edge and at the tick lengths, so the full-length
                    // start and end ticks and the shorter inner ticks align to device pixels.
                    snappingGuidelines.Add(startPoint.X - 0.5);
                    yguidelines.Add(startPoint.Y);

                    snappingGuidelines.Add(startPoint.X - 0.5);
                    yguidelines.Add(endPoint.Y + logicalToPhysical);

                    yguidelines.Add(endPoint.Y + tickWidth);
                }

                DoubleCollection Ticks = null;

                ValueSource src = DependencyPropertyHelper.GetValueSource(this, TicksProperty);
                if (src.BaseValueSource != BaseValueSource.Default)
                {
                    Ticks = this.Ticks;
                }

                DoubleCollection TextTicks = null;
                ValueSource src2 = DependencyPropertyHelper.GetValueSource(this, TextTicksProperty);
                if (src2.BaseValueSource != BaseValueSource.Default)
                {
                    TextTicks = this.TextTicks;
                }

                // Uses the same priority and the same strict-inside filter as the vertical branch;
                // only the axis differs.
                if (this.DrawOnlyTextTicks && TextTicks != null && TextTicks.Count > 0)
                {
                    for (int i = 0; i < TextTicks.Count; i++)
                    {
                        if (!TextTicks[i].LessThanOrClose(Minimum) && !TextTicks[i].GreaterThanOrClose(Maximum))
                        {
                            double tickLogicalOffset = (TextTicks[i] - Minimum);
                            double tickPhysicalOffset = (tickLogicalOffset * physicalToLogical) + startPoint.X;
                            dc.DrawLine(p,
                                new Point(tickPhysicalOffset, startPoint.Y),
                                new Point(tickPhysicalOffset, startPoint.Y + tickWidth));

                            if (snapsToDevicePixels)
                            {
                                snappingGuidelines.Add(tickPhysicalOffset - 0.5);
                            }
                        }
                    }
                }
                else if (Ticks != null && Ticks.Count > 0)
                {
                    for (int i = 0; i < Ticks.Count; i++)
                    {
                        if (!Ticks[i].LessThanOrClose(Minimum) && !Ticks[i].GreaterThanOrClose(Maximum))
                        {
                            double tickLogicalOffset = (Ticks[i] - Minimum);
                            double tickPhysicalOffset = (tickLogicalOffset * physicalToLogical) + startPoint.X;
                            dc.DrawLine(p,
                                new Point(tickPhysicalOffset, startPoint.Y),
                                new Point(tickPhysicalOffset, startPoint.Y + tickWidth));

                            if (snapsToDevicePixels)
                            {
                                snappingGuidelines.Add(tickPhysicalOffset - 0.5);
                            }
                        }
                    }
                }
                else if (tickFrequency > 0)
                {
                    // The loop bound is the same as in the vertical branch, so the positions at
                    // Minimum and Maximum are never produced here either.
                    for (double tickLogicalOffset = tickFrequency;
                        tickLogicalOffset < range;
                        tickLogicalOffset += tickFrequency)
                    {
                        double tickPhysicalOffset = (tickLogicalOffset * physicalToLogical) + startPoint.X;
                        dc.DrawLine(p,
                                 new Point(tickPhysicalOffset, startPoint.Y),
                                 new Point(tickPhysicalOffset, startPoint.Y + tickWidth));

                        if (snapsToDevicePixels)
                        {
                            snappingGuidelines.Add(tickPhysicalOffset - 0.5);
                        }
                    }
                }

                if (IsSelectionRangeEnabled)
                {
                    // Start-tick at the selection-start.
                    double tickLogicalOffset = (SelectionStart - Minimum);
                    double tickPhysicalOffset = (tickLogicalOffset * physicalToLogical) + startPoint.X;

                    Point p1 = new Point(tickPhysicalOffset, startPoint.Y);
                    Point p2 = new Point(tickPhysicalOffset, startPoint.Y + tickWidth);

                    // The start triangle is shifted along X by +tickToBarCoeff and the end
                    // triangle by the negative, so both lean into the selected span.
                    Point p3 = new Point(tickPhysicalOffset + Math.Abs(tickWidth) * tickToBarCoeff,
                                              startPoint.Y + tickWidth);

                    PathSegment[] points = new PathSegment[] {
                    new LineSegment(p3, true), new LineSegment(p1, true) };

                    PathGeometry pg = new PathGeometry(
                        new PathFigure[] { new PathFigure(p2, points, true) });

                    dc.DrawGeometry(Fill, p, pg);

                    tickLogicalOffset = (SelectionEnd - Minimum);
                    tickPhysicalOffset = (tickLogicalOffset * physicalToLogical) + startPoint.X;

                    p1 = new Point(tickPhysicalOffset, startPoint.Y);
                    p2 = new Point(tickPhysicalOffset, startPoint.Y + tickWidth);

                    p3 = new Point(tickPhysicalOffset - Math.Abs(tickWidth) * tickToBarCoeff,
                                            startPoint.Y + tickWidth);

                    points = new PathSegment[] {
                        new LineSegment(p3, true), new LineSegment(p1, true) };

                    pg = new PathGeometry(
                        new PathFigure[] { new PathFigure(p2, points, true) });

                    dc.DrawGeometry(Fill, p, pg);
                }
            }

            // The control's outer edges are added as the last guidelines. Assigning the visual
            // snapping guidelines only while snapping is on leaves them untouched when it is off.
            if (snapsToDevicePixels)
            {
                snappingGuidelines.Add(this.ActualWidth);
                yguidelines.Add(this.ActualHeight);

                this.VisualXSnappingGuidelines = snappingGuidelines;
                this.VisualYSnappingGuidelines = yguidelines;
            }
        }
        #endregion
    }
}
