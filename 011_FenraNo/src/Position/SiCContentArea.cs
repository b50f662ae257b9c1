/*
 * Finds the part of a visual that is marked as its content area through an attached Boolean flag.
 * It returns that part's content bounds in the coordinate space of a chosen ancestor.
 */
namespace FenraNo.Position
{
    using System.Windows;
    using System.Windows.Media;

    public static class SiCContentArea
    {
        public static readonly DependencyProperty IsVisualContentAreaProperty =
            DependencyProperty.RegisterAttached(
                "IsVisualContentArea",
                typeof(bool),
                typeof(SiCContentArea),
                new FrameworkPropertyMetadata(false));

        public static Rect GetVisualContentBounds(Visual source, Visual target)
        {
            Visual visual = source;
            // The first descendant with the flag set, in the order GetChildrenRecursive yields
            // them, is used; with no marked descendant the source itself is measured.
            foreach (DependencyObject child in SiCVisualTreeTools.GetChildrenRecursive(source))
            {
                if (GetIsVisualContentArea(child))
                {
                    visual = child as Visual;
                    break;
                }
            }

            Rect result = SiCWpfTools.GetContentBounds(visual);

            if (target == null)
            {
                target = source;
            }

            // TransformToAncestor throws when target is not an ancestor of the measured visual, so
            // target must contain it; a null target means the source.
            return visual == target ? result : visual.TransformToAncestor(target).TransformBounds(result);
        }

        public static bool GetIsVisualContentArea(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsVisualContentAreaProperty);
        }

        public static void SetIsVisualContentArea(DependencyObject obj, bool value)
        {
            obj.SetValue(IsVisualContentAreaProperty, value);
        }
    }
}
