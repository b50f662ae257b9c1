/*
 * Plays a sequence of images by animating the Image's Source, with one discrete key frame per
 * picture, on a storyboard owned by the control. Setting SiCSceneImages rebuilds the storyboard
 * from the current Delay and CurrentRepeatBehavior. Changing Delay or CurrentRepeatBehavior later
 * stops the storyboard, edits its timing in place and starts it again. The restart is needed
 * because Begin creates the clocks from the timeline as it is at that moment, so edits to a
 * running storyboard would not show.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace FenraNo.Animation
{
    public class SiCSceneControl : Image
    {
        /// <summary>
        /// The one storyboard that every callback edits. It is created in the constructor, so it
        /// exists before any property value can change.
        /// </summary>
        private readonly Storyboard _imageChangeStoryBoard;

        [Description("Gibt zurück oder setzt das Repeat-Verhalten für den Wechsel der Bilder. Default ist Forever.")]
        [Category("Evvovik")]
        [Browsable(true)]
        public RepeatBehavior CurrentRepeatBehavior
        {
            get { return (RepeatBehavior)GetValue(CurrentRepeatBehaviorProperty); }
            set { SetValue(CurrentRepeatBehaviorProperty, value); }
        }

        public static readonly DependencyProperty CurrentRepeatBehaviorProperty =
            DependencyProperty.Register("CurrentRepeatBehavior", typeof(RepeatBehavior), typeof(SiCSceneControl),
            new FrameworkPropertyMetadata(RepeatBehavior.Forever, new PropertyChangedCallback(RepeatBehaviorProperyChanged)));

        private static void RepeatBehaviorProperyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = d as SiCSceneControl;
            if (obj != null && e.NewValue is RepeatBehavior)
            {
                var storyBoard = obj._imageChangeStoryBoard;
                // Stopping first removes the running clocks, and Begin then builds new ones with
                // the new repeat behaviour. If no frames have been set yet, the empty storyboard
                // is started.
                storyBoard.Stop();
                storyBoard.RepeatBehavior = (RepeatBehavior)e.NewValue;
                storyBoard.Begin(obj, true);

            }
        }

        [Browsable(true)]
        [Description("Gibt zurück oder setzt die Verzögerung (Delay) für den Wechsel der Bilder in s. Default ist 1.")]
        [Category("Evvovik")]
        public double Delay
        {
            get { return (double)GetValue(DelayProperty); }
            set { SetValue(DelayProperty, value); }
        }

        public static readonly DependencyProperty DelayProperty =
            DependencyProperty.Register("Delay", typeof(double), typeof(SiCSceneControl),
            new FrameworkPropertyMetadata(1.0, new PropertyChangedCallback(DelayPropertyChanged)));

        private static void DelayPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = d as SiCSceneControl;
            if (obj != null && e.NewValue is double)
            {
                var storyBoard = obj._imageChangeStoryBoard;
                // Stop Storyboard
                storyBoard.Stop();
                // Only timing is rewritten: frame i moves to i * Delay seconds and the duration
                // becomes frame count * Delay, so the last frame stays for one Delay before the
                // cycle repeats. Example, three frames and Delay 0.5: key times 0, 0.5 and 1.0,
                // and a duration of 1.5 s.
                foreach (var child in storyBoard.Children)
                {
                    if (child is ObjectAnimationUsingKeyFrames)
                    {
                        var anim = (ObjectAnimationUsingKeyFrames)child;
                        // Counts only discrete frames, so the duration follows the number of
                        // frames actually retimed.
                        int index = 0;
                        foreach (var frame in anim.KeyFrames)
                        {
                            if (frame is DiscreteObjectKeyFrame)
                            {
                                var discFrame = (DiscreteObjectKeyFrame)frame;
                                discFrame.KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(index++ * obj.Delay));
                            }
                        }
                        storyBoard.Duration = new Duration(TimeSpan.FromSeconds(index * obj.Delay));
                    }
                }
                storyBoard.Begin(obj, true);

            }
        }


        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt Bilder, die abwechselnd animiert dargestellt werden sollen.")]
        [Browsable(true)]
        public SiCSceneFrames SiCSceneImages
        {
            get { return (SiCSceneFrames)GetValue(SceneImagesProperty); }
            set { SetValue(SceneImagesProperty, value); }
        }

        public static readonly DependencyProperty SceneImagesProperty =
            DependencyProperty.Register("SiCSceneImages", typeof(SiCSceneFrames), typeof(SiCSceneControl),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(SceneImagesPropertyChanged)));

        private static void SceneImagesPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = d as SiCSceneControl;
            if (obj != null && e.NewValue is SiCSceneFrames)
            {
                var storyBoard = obj._imageChangeStoryBoard;
                // Old frames are dropped so that a new frame list replaces the animation rather
                // than extending it. Setting null fails the type check and leaves the old
                // animation running.
                storyBoard.Children.Clear();

                var animation = new ObjectAnimationUsingKeyFrames();
                // The animation targets the control itself, so no Name is needed, and sets
                // Image.Source on it.
                Storyboard.SetTarget(animation, obj);
                Storyboard.SetTargetProperty(animation, new PropertyPath(Image.SourceProperty));
                int frameNumber = 0;
                foreach (var frame in ((SiCSceneFrames)e.NewValue).Frames)
                {
                    animation.KeyFrames.Add(new DiscreteObjectKeyFrame()
                    {
                        Value = frame,
                        KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(frameNumber++ * obj.Delay))
                    });
                }
                // Same timing rule as in the Delay callback: frame count times Delay.
                storyBoard.Duration = new Duration(TimeSpan.FromSeconds(frameNumber * obj.Delay));
                storyBoard.Children.Add(animation);
                storyBoard.RepeatBehavior = obj.CurrentRepeatBehavior;
                // Passing isControllable true is what lets the later Stop calls act on this run.
                storyBoard.Begin(obj, true);
            }
        }

        public SiCSceneControl()
        {
            _imageChangeStoryBoard = new Storyboard();
        }
    }
}
