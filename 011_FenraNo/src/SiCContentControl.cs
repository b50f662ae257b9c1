/*
 * A ContentControl exposing the read-only IsContentVisible, which is true when it has content that
 * is either not a UIElement or a UIElement whose Visibility is Visible. OnContentChanged moves the
 * IsVisibleChanged handler and the Visibility value-changed subscription from old to new content,
 * and the Loaded and Unloaded handlers switch that subscription on and off. Each of these paths
 * ends in CheckContentVisible, which recomputes the flag.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace FenraNo
{
    public class SiCContentControl : ContentControl
    {
        #region Konstruktoren
        
        /// <summary>
        /// Points the default style key at this type, so WPF looks up a style keyed to
        /// SiCContentControl instead of the ContentControl style.
        /// </summary>
        static SiCContentControl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
              typeof(SiCContentControl), new FrameworkPropertyMetadata(typeof(SiCContentControl))
              );
        }

        public SiCContentControl()
        {
            // The Visibility of the content is followed only while loaded, so that the descriptor
            // holds no reference to a control that is gone.
            Loaded += (s, e) => { TrackVisibility(Content as UIElement, true); CheckContentVisible(); };
            Unloaded += (s, e) => TrackVisibility(Content as UIElement, false);
        }
        #endregion


        #region ContentVisible

        public bool ContentVisible
        {
            get { return (bool)GetValue(ContentVisibleProperty); }
            set { SetValue(ContentVisibleProperty, value); }
        }

        /// <summary>
        /// A settable flag defaulting to false, separate from the computed IsContentVisible.
        /// </summary>
        public static readonly DependencyProperty ContentVisibleProperty =
          DependencyProperty.Register(
            "ContentVisible", typeof(bool), typeof(SiCContentControl),
            new FrameworkPropertyMetadata(false, new PropertyChangedCallback(ContentVisiblePropertyChanged))
            );

        private static void ContentVisiblePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCContentControl scc = sender as SiCContentControl;
            if (scc != null)
            {
                bool newValue = (bool)args.NewValue;
            }
        }

        #endregion ContentVisible


        #region IsContentVisible

        /// <summary>
        /// Registered read-only: only code holding the key can set it, while others read and bind
        /// through IsContentVisibleProperty.
        /// </summary>
        private static readonly DependencyPropertyKey IsContentVisiblePropertyKey =
            DependencyProperty.RegisterReadOnly("IsContentVisible", typeof(bool),
            typeof(SiCContentControl), new PropertyMetadata(false));

        public static readonly DependencyProperty IsContentVisibleProperty =
            IsContentVisiblePropertyKey.DependencyProperty;


        public bool IsContentVisible
        {
            get
            {
                return (bool)GetValue(IsContentVisiblePropertyKey.DependencyProperty);
            }
            private set
            {
                SetValue(IsContentVisiblePropertyKey, value);
            }
        }


        /// <summary>
        /// Unhooks both notifications from the old content before hooking the new, so a replaced
        /// element no longer drives this control. The Visibility subscription is added only if
        /// already loaded; otherwise the Loaded handler adds it later.
        /// </summary>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);

            UIElement oldUIE = oldContent as UIElement;
            if (oldUIE != null)
            {
                oldUIE.IsVisibleChanged -= uie_IsVisibleChanged;
                TrackVisibility(oldUIE, false);
            }

            UIElement newUIE = newContent as UIElement;
            if (newUIE != null)
            {
                newUIE.IsVisibleChanged += uie_IsVisibleChanged;
                TrackVisibility(newUIE, IsLoaded);
            }

            CheckContentVisible();
        }

        private void TrackVisibility(UIElement uie, bool track)
        {
            if (uie == null)
            {
                return;
            }
            // Removing before adding keeps the handler registered at most once per element, even
            // when Loaded fires repeatedly or the same content is set again.
            var descriptor = DependencyPropertyDescriptor.FromProperty(UIElement.VisibilityProperty, typeof(UIElement));
            descriptor.RemoveValueChanged(uie, uie_VisibilityChanged);
            if (track)
            {
                descriptor.AddValueChanged(uie, uie_VisibilityChanged);
            }
        }

        private void uie_VisibilityChanged(object sender, EventArgs e)
        {
            CheckContentVisible();
        }

        /// <summary>
        /// Rechecks on IsVisibleChanged as well, though the result still depends only on the
        /// content's own Visibility.
        /// </summary>
        private void uie_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            CheckContentVisible();
        }

        /// <summary>
        /// Non-UIElement content such as a string counts as visible; Hidden, Collapsed and having
        /// no content all give false.
        /// </summary>
        private void CheckContentVisible()
        {
            if (HasContent)
            {
                UIElement uie = Content as UIElement;
                IsContentVisible = (uie == null || uie.Visibility == Visibility.Visible);
            }
            else
            {
                IsContentVisible = false;
            }
        }

        #endregion IsContentVisible
    }
}
