/*
 * Holds a storyboard paused at a position chosen by a numeric Value, mapping the range from
 * MinValue to MaxValue linearly onto the storyboard's duration. Assigning a storyboard starts it
 * as controllable on this element and pauses it at once. Every change of Storyboard, Value,
 * MinValue or MaxValue then calls UpdateTimeSpan. That method seeks to the matching time and
 * pauses again, so the animation moves only when the value does.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Animation;

namespace FenraNo.Animation
{
    public class SiCStoryBoardController : FrameworkElement
    {
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt die zu steuernde Animation.")]
        public Storyboard Storyboard
        {
            get { return (Storyboard)GetValue(StoryboardProperty); }
            set { SetValue(StoryboardProperty, value); }
        }

        public static readonly DependencyProperty StoryboardProperty =
            DependencyProperty.Register("Storyboard", typeof(Storyboard), typeof(SiCStoryBoardController),
            new FrameworkPropertyMetadata(new Storyboard(), new PropertyChangedCallback(StoryboardPropertyChanged)));

        private static void StoryboardPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Begin with isControllable true is needed for the later Seek and Pause calls to reach
            // the clocks. A null storyboard skips this, and UpdateTimeSpan then does nothing.
            if (e.OldValue != null)
            {
                ((Storyboard)e.OldValue).Remove((FrameworkElement)(SiCStoryBoardController)d);
            }
            if (e.NewValue != null)
            {
                ((Storyboard)e.NewValue).Begin((FrameworkElement)(SiCStoryBoardController)d, true);
                ((Storyboard)e.NewValue).Pause();
            }
            ((SiCStoryBoardController)d).UpdateTimeSpan();
        }

        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt aktuellen Wert, der den aktuellen Zeitpunkt der Animation repräsentiert.")]
        [Browsable(true)]
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double), typeof(SiCStoryBoardController),
            new FrameworkPropertyMetadata(0d, new PropertyChangedCallback(ValuePropertyChanged)));

        private static void ValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SiCStoryBoardController)d).UpdateTimeSpan();
        }

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt maximal möglichen Wert, also das Ende der Animation.")]
        public double MinValue
        {
            get { return (double)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        /// <summary>
        /// MinValue and MaxValue reuse the Value callback, so changing the range also seeks again.
        /// </summary>
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue", typeof(double), typeof(SiCStoryBoardController),
            new FrameworkPropertyMetadata(0d, new PropertyChangedCallback(ValuePropertyChanged)));

        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt minimal möglichen Wert, also den Anfang der Animation.")]
        public double MaxValue
        {
            get { return (double)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(double), typeof(SiCStoryBoardController),
            new FrameworkPropertyMetadata(0d, new PropertyChangedCallback(ValuePropertyChanged)));

        private void UpdateTimeSpan()
        {
            // Equal MinValue and MaxValue make delta 0, which skips the seek and the division but
            // still pauses.
            double delta = MaxValue - MinValue;

            if (Storyboard != null)
            {
                if (delta != 0)
                {
                    // Only an explicit TimeSpan duration can be scaled; Automatic and Forever skip
                    // the seek.
                    if (Storyboard.Duration.HasTimeSpan)
                    {

                        // Example: MinValue 0, MaxValue 100, Value 25 and a 4 s duration give a
                        // ratio of 0.25 and a seek to 1 s. A Value below MinValue gives a negative
                        // ratio and no seek; a Value above MaxValue gives a time past the end.
                        double ratio = (Value - MinValue) / delta;
                        if (ratio >= 0)
                        {
                            TimeSpan modifiedTimeSpan = TimeSpan.FromTicks((long)(Storyboard.Duration.TimeSpan.Ticks * ratio));
                            Storyboard.Seek(this, modifiedTimeSpan, System.Windows.Media.Animation.TimeSeekOrigin.BeginTime);
                        }
                    }
                }

                // Runs even when no seek happened, so the storyboard is held still after every
                // update.
                Storyboard.Pause(this);

            }
        }
    }
}
