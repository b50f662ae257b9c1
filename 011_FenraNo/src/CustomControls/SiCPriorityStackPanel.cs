/*
 * Hides the lowest-priority children of a stack panel when they no longer fit along its
 * orientation, and brings them back when space returns. MeasureOverride compares the summed child
 * sizes with the constraint and then calls HideChildren or ShowChildren. Those two methods share a
 * stack of hidden elements and a list of the same elements, and they go through HideElement or
 * inline restore code, with or without a storyboard. While a storyboard runs, measuring skips this
 * logic. The completion handler sets the final values and asks for another measure pass, so the
 * panel settles step by step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace FenraNo.CustomControls
{
    public class SiCPriorityStackPanel : StackPanel
    {
        /// <summary>
        /// When true, hiding and restoring fade Opacity over AnimationDuration instead of setting
        /// it at once; defaults to false.
        /// </summary>
        public bool IsAnimatingEnabled
        {
            get { return (bool)GetValue(IsAnimatingEnabledProperty); }
            set { SetValue(IsAnimatingEnabledProperty, value); }
        }

        /// <summary>
        /// When true, hidden children are also set to Collapsed; when false they only become
        /// transparent and the base StackPanel still gives them space. Defaults to true.
        /// </summary>
        public bool IsCollapsingEnabled
        {
            get { return (bool)GetValue(IsCollapsingEnabledProperty); }
            set { SetValue(IsCollapsingEnabledProperty, value); }
        }

        /// <summary>
        /// Length of each fade in seconds, passed to TimeSpan.FromSeconds; defaults to 0.2.
        /// </summary>
        public Double AnimationDuration
        {
            get { return (double)GetValue(AnimationDurationProperty); }
            set { SetValue(AnimationDurationProperty, value); }
        }

        public static readonly DependencyProperty IsAnimatingEnabledProperty = DependencyProperty.Register("IsAnimatingEnabled", typeof(bool), typeof(SiCPriorityStackPanel), new UIPropertyMetadata(false));
        public static readonly DependencyProperty IsCollapsingEnabledProperty = DependencyProperty.Register("IsCollapsingEnabled", typeof(bool), typeof(SiCPriorityStackPanel), new UIPropertyMetadata(true));
        public static readonly DependencyProperty AnimationDurationProperty = DependencyProperty.Register("AnimationDuration", typeof(double), typeof(SiCPriorityStackPanel), new UIPropertyMetadata(0.2));
        /// <summary>
        /// Attached per child: the visible child with the lowest value is hidden first, and the
        /// default is 0.
        /// </summary>
        public static readonly DependencyProperty PriorityProperty = DependencyProperty.RegisterAttached("Priority", typeof(int), typeof(SiCPriorityStackPanel), new UIPropertyMetadata(0));

        /// <summary>
        /// Attached per child: when not Visible, the child is left out of the size sum in
        /// MeasureOverride, skipped when restoring, and given this visibility by
        /// RefreshChildrenVisiblity.
        /// </summary>
        public static readonly DependencyProperty OverriddenVisibilityProperty = DependencyProperty.RegisterAttached("OverriddenVisibility", typeof(Visibility), typeof(SiCPriorityStackPanel), new UIPropertyMetadata(Visibility.Visible));

        public static int GetPriority(DependencyObject obj)
        {
            return (int)obj.GetValue(PriorityProperty);
        }

        public static void SetPriority(DependencyObject obj, int value)
        {
            obj.SetValue(PriorityProperty, value);
        }

        public static Visibility GetOverriddenVisibility(DependencyObject obj)
        {
            return (Visibility)obj.GetValue(OverriddenVisibilityProperty);
        }

        public static void SetOverriddenVisibility(DependencyObject obj, Visibility value)
        {
            obj.SetValue(OverriddenVisibilityProperty, value);
        }

        /// <summary>
        /// Hidden elements in hiding order, each with its DesiredSize and Opacity at the moment it
        /// was hidden; restoring pops from the top, so the element hidden last comes back first.
        /// </summary>
        private Stack<Tuple<UIElement, Size, double>> collapsedElementsStack;

        /// <summary>
        /// Holds the same elements as the stack, so the code can test membership without walking
        /// the stack.
        /// </summary>
        private List<UIElement> collapsedLists;

        /// <summary>
        /// Set while a storyboard runs; MeasureOverride then skips hiding and showing until the
        /// completion handler clears it.
        /// </summary>
        private bool isAnimationInProgress;

        /// <summary>
        /// The storyboard last started, its element, and the Opacity and Visibility to apply once
        /// it completes.
        /// </summary>
        private Tuple<Storyboard, UIElement, double, Visibility> fadeInStoryboardInformation;

        public SiCPriorityStackPanel()
        {
            collapsedElementsStack = new Stack<Tuple<UIElement, Size, Double>>();
            collapsedLists = new List<UIElement>();

            // MeasureOverride does nothing before IsLoaded, so a new measure is requested once the
            // panel is loaded.
            this.Loaded += SiCPriorityStackPanel_Loaded;
        }

        /// <summary>
        /// Hides children one at a time until the remaining length fits. For example, with widths
        /// 100, 100, 100, priorities 2, 1, 3 and a limit of 250, the value starts at 300; the
        /// priority-1 child is hidden, leaving 200, which ends the loop.
        /// </summary>
        private void HideChildren(double desiredValue, double maxValue)
        {
            bool hideElement = true;

            while (this.Children.Count > 0 && hideElement != false)
            {
                int minPriority = int.MaxValue;
                bool elementHidden = false;
                foreach (UIElement element in this.Children)
                {
                    if (element.IsVisible)
                    {
                        int value = (int)element.GetValue(PriorityProperty);
                        // Elements already hidden still count as IsVisible while their fade runs,
                        // so the list check keeps them from being picked again.
                        if (value < minPriority && !collapsedLists.Contains(element))
                        {
                            minPriority = value;
                        }
                    }
                }

                foreach (UIElement element in this.Children)
                {
                    if (element.IsVisible)
                    {
                        int value = (int)element.GetValue(PriorityProperty);
                        // Only the first child found with the lowest priority is hidden per pass;
                        // children that tie wait for later passes.
                        if (value == minPriority && !collapsedLists.Contains(element))
                        {
                            if (Orientation == Orientation.Horizontal)
                            {
                                desiredValue -= element.DesiredSize.Width;
                            }
                            else
                            {
                                desiredValue -= element.DesiredSize.Height;
                            }
                            HideElement(element);
                            elementHidden = true;
                            break;
                        }
                    }
                }

                // Stopping when nothing was hidden ends the loop once every visible child is
                // already in the hidden list.
                if (desiredValue <= maxValue || !elementHidden)
                {
                    hideElement = false;
                }
            }
        }

        private void HideElement(UIElement element)
        {
            if (element != null)
            {
                // The size and opacity are recorded before anything changes, so ShowChildren can
                // later reserve the right length and restore the original opacity.
                collapsedElementsStack.Push(new Tuple<UIElement, Size, double>(element, element.DesiredSize, element.Opacity));
                collapsedLists.Add(element);
                if (IsAnimatingEnabled)
                {
                    // Records opacity 0 and the final visibility (Collapsed, or the current one
                    // when collapsing is off) for the completion handler to apply.
                    fadeInStoryboardInformation = new Tuple<Storyboard, UIElement, double, Visibility>(new Storyboard(), element, 0, IsCollapsingEnabled ? Visibility.Collapsed : element.Visibility);
                    // With FillBehavior.Stop the animated values drop back when the storyboard
                    // ends, so the completion handler has to write the final values itself.
                    fadeInStoryboardInformation.Item1.FillBehavior = FillBehavior.Stop;
                    var storyboardInformation = fadeInStoryboardInformation;
                    // HideChildren can start several storyboards in one pass and each overwrites
                    // the field; the lambda puts back its own tuple before calling the handler, so
                    // each element gets its own final values.
                    fadeInStoryboardInformation.Item1.Completed += (s, args) => { fadeInStoryboardInformation = storyboardInformation; FadeInAnimation_Completed(s, args); };
                    isAnimationInProgress = true;

                    DoubleAnimation animation = new DoubleAnimation(element.Opacity, 0, new Duration(TimeSpan.FromSeconds(AnimationDuration)));
                    Storyboard.SetTarget(animation, element);
                    Storyboard.SetTargetProperty(animation, new PropertyPath(OpacityProperty));
                    fadeInStoryboardInformation.Item1.Children.Add(animation);

                    if (IsCollapsingEnabled)
                    {
                        ObjectAnimationUsingKeyFrames collapsingAnimation = new ObjectAnimationUsingKeyFrames();
                        collapsingAnimation.Duration = TimeSpan.FromSeconds(AnimationDuration);
                        collapsingAnimation.KeyFrames.Add(new DiscreteObjectKeyFrame(Visibility.Collapsed));
                        Storyboard.SetTarget(collapsingAnimation, element);
                        Storyboard.SetTargetProperty(collapsingAnimation, new PropertyPath(VisibilityProperty));
                        fadeInStoryboardInformation.Item1.Children.Add(collapsingAnimation);
                    }
                    fadeInStoryboardInformation.Item1.Begin();
                }
                else
                {
                    element.Opacity = 0;
                    if (IsCollapsingEnabled)
                    {
                        element.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// Restores hidden elements, newest first, while their recorded length still fits under
        /// maxValue.
        /// </summary>
        private void ShowChildren(double desiredValue, double maxValue)
        {
            bool addElement = true;

            while (collapsedElementsStack.Count > 0 && addElement != false)
            {
                Visibility visibility = Visibility.Collapsed;
                Tuple<UIElement, Size, Double> elementSize = null;
                // Pops entries until one has OverriddenVisibility Visible or the stack is empty;
                // skipped entries only get their old opacity back and leave the hidden list
                // without being shown.
                do
                {
                    elementSize = collapsedElementsStack.Pop();
                    if (elementSize != null)
                    {
                        collapsedLists.Remove(elementSize.Item1);
                        visibility = (Visibility)elementSize.Item1.GetValue(OverriddenVisibilityProperty);
                        if (visibility != Visibility.Visible)
                        {
                            elementSize.Item1.Opacity = elementSize.Item3;
                        }
                    }
                }
                while (visibility != Visibility.Visible && elementSize != null && collapsedElementsStack.Count > 0);

                if (Orientation == Orientation.Horizontal)
                {
                    desiredValue += elementSize.Item2.Width;
                }
                else
                {
                    desiredValue += elementSize.Item2.Height;
                }

                // If the element would overflow, it goes back on the stack and restoring stops.
                // For example, with 200 used, a recorded width of 100 and a limit of 280, the
                // total is 300 > 280, so the element stays hidden.
                if (desiredValue > maxValue)
                {
                    collapsedElementsStack.Push(elementSize);
                    addElement = false;
                    return;
                }
                if (elementSize != null && elementSize.Item1 != null && visibility == Visibility.Visible)
                {
                    if (IsAnimatingEnabled)
                    {
                        // The completion handler sets opacity 1 and Visible, while the fade itself
                        // runs from 0 to the recorded opacity.
                        fadeInStoryboardInformation = new Tuple<Storyboard, UIElement, double, Visibility>(new Storyboard(), elementSize.Item1, 1, Visibility.Visible);
                        fadeInStoryboardInformation.Item1.FillBehavior = FillBehavior.Stop;
                        var storyboardInformation = fadeInStoryboardInformation;
                        fadeInStoryboardInformation.Item1.Completed += (s, args) => { fadeInStoryboardInformation = storyboardInformation; FadeInAnimation_Completed(s, args); };
                        isAnimationInProgress = true;

                        DoubleAnimation animation = new DoubleAnimation(0, elementSize.Item3, new Duration(TimeSpan.FromSeconds(AnimationDuration)));
                        Storyboard.SetTarget(animation, elementSize.Item1);
                        Storyboard.SetTargetProperty(animation, new PropertyPath(OpacityProperty));
                        fadeInStoryboardInformation.Item1.Children.Add(animation);

                        if (IsCollapsingEnabled)
                        {
                            ObjectAnimationUsingKeyFrames collapsingAnimation = new ObjectAnimationUsingKeyFrames();
                            collapsingAnimation.Duration = TimeSpan.FromSeconds(AnimationDuration);
                            // A key frame at 0% makes the element visible at the start, so the
                            // fade-in can be seen.
                            collapsingAnimation.KeyFrames.Add(new DiscreteObjectKeyFrame(visibility, KeyTime.FromPercent(0.0)));
                            Storyboard.SetTarget(collapsingAnimation, elementSize.Item1);
                            Storyboard.SetTargetProperty(collapsingAnimation, new PropertyPath(VisibilityProperty));
                            fadeInStoryboardInformation.Item1.Children.Add(collapsingAnimation);
                        }
                        fadeInStoryboardInformation.Item1.Begin();
                    }
                    else
                    {
                        elementSize.Item1.Opacity = elementSize.Item3;
                        if (IsCollapsingEnabled)
                        {
                            elementSize.Item1.Visibility = visibility;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies each child's OverriddenVisibility directly, except to children the panel is
        /// holding hidden, whose visibility it manages itself.
        /// </summary>
        public void RefreshChildrenVisiblity()
        {
            foreach (UIElement element in this.Children)
            {
                if (!collapsedLists.Contains(element))
                {
                    element.Visibility = (Visibility)element.GetValue(OverriddenVisibilityProperty);
                }
            }
        }

        /// <summary>
        /// The child sizes read here come from the previous layout pass, because the children are
        /// measured again only in base.MeasureOverride below. Both width and height are summed, but
        /// only the one that matches Orientation is compared.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            if (IsLoaded && !isAnimationInProgress)
            {
                Size desiredSize = new Size();

                Size garbageChildSize = new Size();
                Tuple<UIElement, Size, Double> garbageElementSize = null;

                foreach (UIElement element in this.Children)
                {
                    // Children the panel has hidden, and children whose overridden visibility
                    // isn't Visible, add nothing to the total.
                    var overridenVisibility = (Visibility)element.GetValue(OverriddenVisibilityProperty);
                    if (!collapsedLists.Contains(element) && overridenVisibility == Visibility.Visible)
                    {
                        desiredSize.Height += element.DesiredSize.Height;
                        desiredSize.Width += element.DesiredSize.Width;
                    }
                }

                // The size of the element hidden last decides whether restoring is worth trying:
                // with 200 used, a recorded width of 100 and a limit of 320, 300 <= 320, so
                // ShowChildren runs.
                if (collapsedElementsStack.Count > 0)
                {
                    garbageElementSize = collapsedElementsStack.Peek();
                    if (garbageElementSize != null)
                    {
                        garbageChildSize = garbageElementSize.Item2;
                    }
                }

                if (Orientation == Orientation.Horizontal)
                {
                    if (desiredSize.Width > constraint.Width)
                    {
                        HideChildren(desiredSize.Width, constraint.Width);
                    }
                    else if (desiredSize.Width + garbageChildSize.Width <= constraint.Width)
                    {
                        ShowChildren(desiredSize.Width, constraint.Width);
                    }
                }
                else if (Orientation == Orientation.Vertical)
                {
                    if (desiredSize.Height > constraint.Height)
                    {
                        HideChildren(desiredSize.Height, constraint.Height);
                    }
                    else if (desiredSize.Height + garbageChildSize.Height <= constraint.Height)
                    {
                        ShowChildren(desiredSize.Height, constraint.Height);
                    }
                }
            }

            // The base StackPanel still does the real measuring, using whatever visibilities the
            // code above set.
            return base.MeasureOverride(constraint);
        }

        /// <summary>
        /// Writes the final visibility and opacity that FillBehavior.Stop would otherwise drop,
        /// clears the busy flag, and requests another measure so that hiding or showing can go on
        /// with fresh sizes.
        /// </summary>
        private void FadeInAnimation_Completed(object sender, EventArgs e)
        {
            if (fadeInStoryboardInformation != null)
            {
                fadeInStoryboardInformation.Item1.Completed -= FadeInAnimation_Completed;
                fadeInStoryboardInformation.Item2.Visibility = fadeInStoryboardInformation.Item4;
                fadeInStoryboardInformation.Item2.Opacity = fadeInStoryboardInformation.Item3;
                fadeInStoryboardInformation = null;
            }
            isAnimationInProgress = false;
            this.InvalidateMeasure();
        }

        void SiCPriorityStackPanel_Loaded(object sender, RoutedEventArgs e)
        {
            this.InvalidateMeasure();
        }
    }
}
