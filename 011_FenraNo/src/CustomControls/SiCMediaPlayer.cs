/*
 * A templated control that hosts a SiCMediaElement and a SiCSlider, both taken from its template
 * by part name. Pressing on the slider pauses playing media and releasing it resumes playback.
 * Because the pause also stops the element's refresh timer, a drag is not overwritten by progress
 * updates, and a flag makes sure only a pause this control caused is resumed. The player also
 * reports whether the mouse is over the media area, and it answers ApplicationCommands.Save by
 * copying the local source file to a path chosen in a save dialog.
 */
namespace FenraNo.CustomControls
{
    #region usings

    using Microsoft.Win32;
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    #endregion

    [TemplatePart(Name = TemplatePartNameMediaContent, Type = typeof(SiCMediaElement))]
    [TemplatePart(Name = TemplatePartNameMediaSlider, Type = typeof(SiCSlider))]
    public class SiCMediaPlayer : Control
    {
        #region static props

        /// <summary>
        /// Read by Save and by the Save command's CanExecute check.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(Uri), typeof(SiCMediaPlayer));

        public static readonly DependencyProperty IsMouseOverMediaItemProperty = DependencyProperty.Register("IsMouseOverMediaItem", typeof(bool), typeof(SiCMediaPlayer), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty ShowToolBarProperty = DependencyProperty.Register("ShowToolBar", typeof(bool), typeof(SiCMediaPlayer), new FrameworkPropertyMetadata(true));

        #endregion

        #region props

        private const string TemplatePartNameMediaContent = "PART_MediaContent";
        private const string TemplatePartNameMediaSlider = "PART_MediaSlider";

        /// <summary>
        /// True only between a mouse down that paused playing media and the next mouse up, so a
        /// release resumes only playback that this control paused.
        /// </summary>
        private bool _pausingFromSlider = false;
        private SiCMediaElement _mediaContent;
        private SiCSlider _mediaSlider;

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt oder setzt die Medienquell-Datei.")]
        public Uri Source
        {
            get { return (Uri)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        #endregion

        #region IsMouseOverMediaItem

        [Description("Gibt oder setzt einen Wert, der festlegt, ob die Maus über dem MediaItem ist.")]
        [Category("Evvovik")]
        [Browsable(true)]
        public bool IsMouseOverMediaItem
        {
            get { return (bool)GetValue(IsMouseOverMediaItemProperty); }
            set { SetValue(IsMouseOverMediaItemProperty, value); }
        }

        #endregion

        #region ShowToolBar

        [Description("Gibt zurück oder setzt einen Wert, der festlegt ob die entsprechende ToolBar angezeigt werden soll. Der Default ist True.")]
        [Category("Evvovik")]
        [Browsable(true)]
        public bool ShowToolBar
        {
            get { return (bool)GetValue(ShowToolBarProperty); }
            set { SetValue(ShowToolBarProperty, value); }
        }

        #endregion

        #region construction

        public SiCMediaPlayer()
        {
            Unloaded += SiCMediaPlayer_Unloaded;
            Loaded += SiCMediaPlayer_Loaded;
        }

        static SiCMediaPlayer()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCMediaPlayer), new FrameworkPropertyMetadata(typeof(SiCMediaPlayer)));
            // Of the commands the handlers test, only Save is registered here.
            CommandManager.RegisterClassCommandBinding(typeof(SiCMediaPlayer), new CommandBinding(ApplicationCommands.Save, CommandExecuted, CommandCanExecute));
        }

        #endregion

        #region Commands

        /// <summary>
        /// Save needs a Source; the zoom commands are always reported as unavailable.
        /// </summary>
        private void CommandCanExecute(CanExecuteRoutedEventArgs args)
        {
            // Zoom commands are disabled.
            if (args.Command == NavigationCommands.IncreaseZoom)
            {
                args.CanExecute = false;
                return;
            }

            // Zoom commands are disabled.
            if (args.Command == NavigationCommands.DecreaseZoom)
            {
                args.CanExecute = false;
                return;
            }

            // The ApplicationCommands.Save can be executed only if 
            // any source is defined.
            if (args.Command == ApplicationCommands.Save)
            {
                args.CanExecute = Source != null;
                return;
            }
        }

        /// <summary>
        /// Zoom commands return without any action; Save opens the dialog.
        /// </summary>
        private void CommandExecuted(ExecutedRoutedEventArgs args)
        {
            if (args.Command == NavigationCommands.IncreaseZoom)
            {
                return;
            }

            if (args.Command == NavigationCommands.DecreaseZoom)
            {
                return;
            }

            if (args.Command == ApplicationCommands.Save)
            {
                Save();
                return;
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Absolute URIs use their local path and relative ones their original string, which
        /// GetFullPath resolves against the current directory. For an extension of ".Mp4" the
        /// filter becomes ".MP4 (*.mp4) | *.mp4". The copy runs only for file or relative sources
        /// that exist on disk, and it overwrites an existing target.
        /// </summary>
        private void Save()
        {
            //configuring params for the saving dialog.
            string sourcePath = Source.IsAbsoluteUri ? Source.LocalPath : Source.OriginalString;
            string ext = Path.GetExtension(sourcePath);
            string fileName = Path.GetFileName(sourcePath);
            string fullPath = Path.GetFullPath(sourcePath);
            SaveFileDialog dialog =
                new SaveFileDialog
                {
                    DefaultExt = string.Format("{0}", ext),
                    Filter = string.Format("{0} (*{1}) | *{1}", ext.ToUpper(), ext.ToLower()),
                    FileName = fileName
                };

            //shows it and if positiv saves the file with its original extension.
            bool? result = dialog.ShowDialog();
            if (result == true 
                && (!Source.IsAbsoluteUri || Source.IsFile)
                && File.Exists(fullPath) 
                && !String.IsNullOrEmpty(dialog.FileName))
            {
                File.Copy(fullPath, dialog.FileName, true);
            }
        }

        #endregion

        /// <summary>
        /// Both parts are looked up again each time the template is applied. A missing part leaves
        /// its field null, and the null checks elsewhere then skip slider handling and report the
        /// mouse as not over the media.
        /// </summary>
        public override void OnApplyTemplate()
	    {
		    base.OnApplyTemplate();
		    //getting the parts from the template
            _mediaContent =         GetTemplateChild(TemplatePartNameMediaContent) as SiCMediaElement;
            _mediaSlider =          GetTemplateChild(TemplatePartNameMediaSlider) as SiCSlider;

            if (_mediaSlider != null)
            {
                //add event to start and reset the media if it draged the slider element.
                _mediaSlider.PreviewMouseDown += MediaSlider_PreviewMouseDown;
                _mediaSlider.PreviewMouseUp += MediaSlider_PreviewMouseUp;
            }
	    }

        protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // The position is relative to the media element, so "inside" means 0 to ActualWidth
            // and 0 to ActualHeight; with no media part, the check fails and the flag is set to
            // false.
            System.Windows.Point mousePosition = Mouse.GetPosition(_mediaContent);
            if (_mediaContent != null && mousePosition.X >= 0 && mousePosition.Y >= 0 
                && mousePosition.X <= _mediaContent.ActualWidth && mousePosition.Y <= _mediaContent.ActualHeight)
            {
                IsMouseOverMediaItem = true;
            }
            else
            {
                IsMouseOverMediaItem = false;
            }
        }

        #region events

        /// <summary>
        /// Removing each handler before adding it keeps a single subscription, both when Loaded
        /// fires again after Unloaded and when the handlers were already added in OnApplyTemplate.
        /// </summary>
        private void SiCMediaPlayer_Loaded(object sender, RoutedEventArgs e)
        {
            if (_mediaSlider != null)
            {
                //re-add the events for dragging the slider element.
                _mediaSlider.PreviewMouseDown -= MediaSlider_PreviewMouseDown;
                _mediaSlider.PreviewMouseUp -= MediaSlider_PreviewMouseUp;
                _mediaSlider.PreviewMouseDown += MediaSlider_PreviewMouseDown;
                _mediaSlider.PreviewMouseUp += MediaSlider_PreviewMouseUp;
            }
        }

        void SiCMediaPlayer_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_mediaSlider != null)
            {
                //remove the events added for dragging the slider element.
                _mediaSlider.PreviewMouseDown -= MediaSlider_PreviewMouseDown;
                _mediaSlider.PreviewMouseUp -= MediaSlider_PreviewMouseUp;
            }
        }

        /// <summary>
        /// Resumes only if the matching mouse down paused the media; clearing the flag first keeps
        /// a second release from starting playback.
        /// </summary>
        private void MediaSlider_PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (_mediaContent != null && _pausingFromSlider)
            {
                _pausingFromSlider = false;
                _mediaContent.Play();
            }
        }

        /// <summary>
        /// Pauses through SiCMediaElement.Pause, which also stops the refresh timer, so the slider
        /// value is not overwritten during the drag.
        /// </summary>
        private void MediaSlider_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (_mediaContent != null && _mediaContent.IsPlaying)
            {
                _pausingFromSlider = true;
                _mediaContent.Pause();
            }
        }

        #endregion

        #region callbacks

        /// <summary>
        /// Static handler required by the class binding; it forwards to the instance method when
        /// the sender is a SiCMediaPlayer.
        /// </summary>
        private static void CommandCanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            SiCMediaPlayer mediaElement = sender as SiCMediaPlayer;

            if (mediaElement != null)
            {
                mediaElement.CommandCanExecute(args);
            }
        }

        private static void CommandExecuted(object sender, ExecutedRoutedEventArgs args)
        {
            SiCMediaPlayer mediaElement = sender as SiCMediaPlayer;

            if (mediaElement != null)
            {
                mediaElement.CommandExecuted(args);
            }
        }
        #endregion
    }
}
