/*
 * Lays out children in wrapped lines like a WrapPanel, but can anchor those lines at a corner
 * chosen by WrapDirection. ArrangeOverride hands the TopLeft case to the base class. For other
 * values it breaks the children into lines, using either their desired sizes or the fixed item
 * size. ArrangeLine then places each line, mirroring slots horizontally for TopRight and
 * BottomRight and vertically for BottomLeft and BottomRight. UVSize lets one loop serve both
 * orientations.
 */
using System.Windows;
using System.Windows.Controls;

namespace FenraNo {

   /// <summary>
   /// A normal WrapPanel with an extended position system, it means the direction can be 
   /// defined by a SiERectPosition with the DirectionProperty
   /// </summary>
   public class SiCWrapPanel : WrapPanel { 

      // Fields ***********************************

      /// <summary>
      /// Identifies the DirectionProperty dependency property.
      /// </summary>
      public static readonly DependencyProperty DirectionProperty = DependencyProperty.Register("WrapDirection", typeof(SiERectPosition), typeof(SiCWrapPanel), 
         new FrameworkPropertyMetadata(SiERectPosition.TopLeft, FrameworkPropertyMetadataOptions.AffectsArrange) 
                                                                                               );




      // Properties *******************************

      public SiERectPosition WrapDirection { 
                                             get { return (SiERectPosition)GetValue(DirectionProperty); }
                                                        set { SetValue(DirectionProperty, value); }
                                           }





      // Methods **********************************

      private void ArrangeLine(Size finalSize, double v, double lineV, int start, int end, bool useItemU, double itemU) {
         // Running offset along the line; each child's slot starts where the previous one ended.
         double u = 0;
         bool isHorizontal = this.Orientation == Orientation.Horizontal;
         UIElementCollection children = this.InternalChildren;

         for (int i = start; i < end; i++) {
            UIElement child = children[i];
            if (child != null) {
               UVSize sz = new UVSize(this.Orientation, child.DesiredSize.Width, child.DesiredSize.Height);
               // With a fixed item size every slot in the line gets the same length; otherwise
               // each child keeps its own desired length.
               double layoutSlotU = useItemU ? itemU : sz.U;
               // Across the line every slot takes the full line thickness lineV, so every child in
               // a line gets a slot as thick as the thickest child in it.
               Rect slot = new Rect(isHorizontal ? u : v, isHorizontal ? v : u, isHorizontal ? layoutSlotU : lineV, isHorizontal ? lineV : layoutSlotU);
               // Mirroring works on the finished slot: in a panel 100 wide, a slot at X 0 with
               // width 40 moves to X 60, so the first child touches the right edge.
               if (WrapDirection == SiERectPosition.TopRight || WrapDirection == SiERectPosition.BottomRight)
                  slot.X = finalSize.Width - slot.Right;   // mirrored: lines start at the right edge
               if (WrapDirection == SiERectPosition.BottomLeft || WrapDirection == SiERectPosition.BottomRight)
                  slot.Y = finalSize.Height - slot.Bottom; // mirrored: lines start at the bottom edge
               child.Arrange(slot);
               u += layoutSlotU;
                              }
                              }
                                        }

      protected override Size ArrangeOverride(Size finalSize) {

         if (WrapDirection == SiERectPosition.TopLeft)
            return base.ArrangeOverride(finalSize);  // default option uses the base implementation

         // Index of the first child in the line being collected; that line is arranged only once a
         // later child no longer fits.
         int firstInLine = 0;
         double itemWidth = ItemWidth;
         double itemHeight = ItemHeight;
         // Total thickness of the lines already arranged, used as the starting offset of the next
         // line.
         double accumulatedV = 0;
         double itemU = (this.Orientation == Orientation.Horizontal ? itemWidth : itemHeight);
         UVSize curLineSize = new UVSize(this.Orientation);
         UVSize uvFinalSize = new UVSize(this.Orientation, finalSize.Width, finalSize.Height);

         // Each flag is true when the matching ItemWidth or ItemHeight is set, since NaN means
         // unset.
         bool useItemU = !double.IsNaN(itemWidth);
         bool useItemV = !double.IsNaN(itemHeight);
         bool useItem = (this.Orientation == Orientation.Horizontal ? useItemU : useItemV);

         UIElementCollection children = this.InternalChildren;
         int count = children.Count;

         for (int i = 0; i < count; i++) {
            UIElement child = children[i];

            if (child != null) {
               // Example, horizontal, width 100, children 40 wide: the first two fill 80 and the
               // third would reach 120, so the first two are arranged at v 0 and the third starts
               // a new line.
               UVSize sz = new UVSize(this.Orientation, useItemU ? itemWidth : child.DesiredSize.Width, useItemV ? itemHeight : child.DesiredSize.Height);

               // This is the code whick decides if need to wrap to next line
               if (curLineSize.U + sz.U > uvFinalSize.U /*won't fit*/) {
                  // Closes the current line, covering the children from firstInLine up to but not
                  // including i.
                  ArrangeLine(finalSize, accumulatedV, curLineSize.V, firstInLine, i, useItem, itemU);

                  accumulatedV += curLineSize.V;
                  curLineSize = sz;

                  // A child longer than the whole panel gets a line to itself; C# evaluates
                  // arguments left to right, so this call arranges only child i and then advances
                  // i.
                  if (sz.U > uvFinalSize.U) {
                     //need to switch to another line
                     ArrangeLine(finalSize, accumulatedV, sz.V, i, ++i, useItem, itemU);
                     accumulatedV += sz.V;
                     curLineSize = new UVSize(this.Orientation);
                                            }

                  // The next line starts at i, which in the oversized case already points past
                  // that child.
                  firstInLine = i;
                                 }
               else {
                  curLineSize.U += sz.U; // if the item can fit in stack it
                  curLineSize.V = System.Math.Max(sz.V, curLineSize.V);
                    }
                                 }
                              }

         // arrange the remaining elements of the last line
         if (firstInLine < count) {
            // The loop only arranges a line when a later child overflows, so the last line is
            // placed here.
            ArrangeLine(finalSize, accumulatedV, curLineSize.V, firstInLine, count, useItem, itemU);
                                  }

         // Reports the whole final size as used, whatever space the lines actually occupy.
         return finalSize;
                                }

      // Helper structure for code clarity
      private struct UVSize {
         /// <summary>
         /// U runs along a line and V across it: for Horizontal, Width maps to U and Height to V,
         /// and for Vertical the mapping is swapped.
         /// </summary>
         internal UVSize(Orientation orientation, double width, double height) { 
            // Every field has to be assigned before the Width and Height setters can run inside a
            // struct constructor.
            U = V = 0d; 
            _orientation = orientation; 
            Width = width; 
            Height = height; 
                                                                                }

         /// <summary>
         /// A zero-sized value, used to start an empty line.
         /// </summary>
         internal UVSize(Orientation orientation) { 
            U = V = 0d; 
            _orientation = orientation; 
                                                  }

         internal double U; 
         internal double V; 
         private Orientation _orientation;

         internal double Width {
            get { return (_orientation == Orientation.Horizontal ? U : V); }
            set { if (_orientation == Orientation.Horizontal) { U = value; } else { V = value; } }
                               }

         internal double Height {
            get { return (_orientation == Orientation.Horizontal ? V : U); }
                                set { if (_orientation == Orientation.Horizontal) { V = value; } else { U = value; } }
                               }
                              } // UVSize
                                                                       }
                                    } // namespace FenraNo
