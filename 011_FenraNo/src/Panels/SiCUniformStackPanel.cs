/*
 * Lays out children in one row or column and shares the main-axis space evenly, while children
 * that need less than an equal share keep their own size. MeasureOverride first measures every
 * child against the full space. It then keeps splitting the space left over by the small children
 * among the rest, and re-measures only the oversized children with that share. ArrangeOverride
 * places children end to end at the desired sizes left by the last measure pass. Both passes size
 * the cross axis from the largest child, capped by the space offered.
 */
namespace FenraNo.Panels
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Linq;

    public class SiCUniformStackPanel : StackPanel
    {
        public SiCUniformStackPanel()
        {
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            var children = Children.Count;
            var childrensList = Children.Cast<UIElement>().ToList();

            // precalculations
            var ishorizontal = Orientation == Orientation.Horizontal;

            // If no children just return 0
            if (children == 0)
                return new Size(0, 0);

            // First, we measure all children
            foreach (var child in childrensList)
            {
                // Each child first gets the whole available size, so its DesiredSize shows what it
                // wants before any sharing.
                child.Measure(availableSize);
            }

            // check desired size
            var list = childrensList;
            var pickedlist = Enumerable.Empty<UIElement>();

            // this runs until no changes
            var lastCount = default(int);

            Size allowedSize;

            // Children whose desired size fits the current equal share are picked, and the share
            // is recomputed from the space they leave, until no new child fits. Example with width
            // 300 and children wanting 50, 200 and 200: the first share is 300/3 = 100, so only
            // the 50 is picked. The next share is (300-50)/2 = 125; nothing new fits, so the loop
            // stops with 125.
            do
            {
                lastCount = pickedlist.Count();

                // Sum single elements
                if (ishorizontal)
                {
                    var sum = pickedlist.Select(child => child.DesiredSize.Width).Sum();

                    // get allowed size
                    var width = (availableSize.Width - sum) / list.Count();
                    allowedSize = new Size(width, availableSize.Height);
                }
                else
                {
                    var sum = pickedlist.Select(child => child.DesiredSize.Height).Sum();

                    // get allowed size
                    var height = (availableSize.Height - sum) / list.Count();
                    allowedSize = new Size(availableSize.Width, height);
                }

                // get children for recalc
                if (ishorizontal)
                {
                    pickedlist = childrensList.Where(child => child.DesiredSize.Width <= allowedSize.Width).ToList();
                }
                else
                {
                    pickedlist = childrensList.Where(child => child.DesiredSize.Height <= allowedSize.Height).ToList();
                }
                list = childrensList.Except(pickedlist).ToList();
            }
            while (pickedlist.Count() > lastCount && list.Any());

            // If elements need to be redraw measure again
            foreach (var child in list)
            {
                // Only the children larger than the final share are measured again with it; the
                // picked ones keep their first measurement.
                child.Measure(allowedSize);
            }

            // caluclate desired size
            var m = default(Size);

            if (ishorizontal)
            {
                m.Width = childrensList.Select(child => child.DesiredSize.Width).Sum();
                // On the main axis the panel reports the sum of all desired sizes. On the cross
                // axis it reports the largest child, capped by the offered size.
                m.Height = Math.Min(childrensList.Select(child => child.DesiredSize.Height).Max(), availableSize.Height);
            }
            else
            {
                m.Width = Math.Min(childrensList.Select(child => child.DesiredSize.Width).Max(), availableSize.Width);
                m.Height = childrensList.Select(child => child.DesiredSize.Height).Sum();
            }

            // return it.
            return m;
        }

        protected override Size ArrangeOverride(Size availableSize)
        {
            var children = Children.Count;

            // precalculations
            var childrensList = Children.Cast<UIElement>().ToList();
            var ishorizontal = Orientation == Orientation.Horizontal;

            // If no children, just make us invisible
            if (children == 0)
                return new Size(0, 0);

            /* How much space do we need? We need to find that out
               so that we arrange our children precisely*/
            var r = new Rect(0, 0, 0, 0);
            var m = default(Size);

            // get max value for elements
            if (ishorizontal)
            {
                // Every child gets the same cross-axis extent: the largest desired size, capped by
                // the final size.
                var max = childrensList.Select(child => child.DesiredSize.Height).Max();
                r.Y = 0;
                r.Height = Math.Min(availableSize.Height, max);
            }
            else
            {
                var max = childrensList.Select(child => child.DesiredSize.Width).Max();
                r.X = 0;
                r.Width = Math.Min(availableSize.Width, max);
            }

            var offset = 0d;

            // Children are stacked from zero in Children order, and each one gets exactly its
            // desired main-axis size; leftover space is not handed out here.
            foreach (UIElement child in Children)
            {
                // set the height or width using the max value
                if (ishorizontal)
                {
                    r.X = offset;

                    var childSize = child.DesiredSize;
                    r.Width = childSize.Width;
                    offset += r.Width;
                }
                else
                {
                    r.Y = offset;
                    r.Height = child.DesiredSize.Height;
                    offset += r.Height;
                }

                // arrange it
                child.Arrange(r);
            }

            // return the defined width and height
            if (ishorizontal)
            {
                // The returned size is never smaller than the size offered, and it grows to the
                // stacked length when the children run past it.
                m.Height = Math.Max(r.Height, availableSize.Height);
                m.Width = Math.Max(offset, availableSize.Width);
            }
            else
            {
                m.Width = Math.Max(r.Width, availableSize.Width);
                m.Height = Math.Max(offset, availableSize.Height);
            }

            return m;
        }
    }
}
