/*
 * Wraps the WPF MediaElement so playback state is kept in bindable properties and driven by the
 * standard media commands. Play, Pause, Stop, Rewind and Forward update IsPlaying and IsPausing,
 * start or stop a DispatcherTimer and raise a matching event. The class-level command bindings
 * route MediaCommands to these same methods. The timer is created on Loaded and dropped on
 * Unloaded; while running, it writes the playback fraction into CurrentPosition, and a lock flag
 * keeps that write from seeking back into Position. Writing CurrentPosition from outside, for
 * example through a two-way binding, seeks the media, while Play and Pause do nothing until Loaded
 * has created the timer.
 */
namespace FenraNo.CustomControls
{
    #region usings

    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;

    #endregion

    public class SiCMediaElement : MediaElement
    {
        #region props

        /// <summary>
        /// Step size for Forward and Rewind as a fraction of the whole duration, so 0.05 moves 5
        /// percent, which is 9 seconds on a three-minute file.
        /// </summary>
        private const double ForwardValue = 0.05;
        private const double RewindValue = 0.05;

        /// <summary>
        /// Created in the Loaded handler and set to null on Unloaded; Play and Pause treat a null
        /// timer as "not loaded" and ignore the call.
        /// </summary>
        private DispatcherTimer _positionRefreshTimer;
        /// <summary>
        /// Set only while the timer tick writes CurrentPosition, so CurrentPositionChanged can tell
        /// a progress update from a seek request and skip the seek.
        /// </summary>
        private bool _lockCurrentPositionChanged = false;

        #endregion

        #region events

        #region PlayExecuted

        public event EventHandler PlayExecuted;

        #endregion

        #region PauseExecuted

        public event EventHandler PauseExecuted;

        #endregion

        #region StopExecuted

        public event EventHandler StopExecuted;

        #endregion

        #region RewindExecuted

        public event EventHandler RewindExecuted;

        #endregion

        #region ForwardExecuted

        public event EventHandler ForwardExecuted;

        #endregion

        #endregion

        #region Properties

        #region RefreshTime

        /// <summary>
        /// Timer interval in milliseconds, default 500. It is read once when the timer is built on
        /// Loaded, so later changes take effect only after the next Loaded.
        /// </summary>
        public static readonly DependencyProperty RefreshTimeProperty = DependencyProperty.Register("RefreshTime", typeof(int), typeof(SiCMediaElement), new FrameworkPropertyMetadata(500, FrameworkPropertyMetadataOptions.NotDataBindable));

        [Description("Bestimmt die Zeit in Millisekunden in der Werte wie z.B. die Position aktualisiert werden sollen. Der Default ist 500ms.")]
        [Category("Evvovik")]
        [Browsable(true)]
        public int RefreshTime
        {
            get { return (int)GetValue(RefreshTimeProperty); }
            set { SetValue(RefreshTimeProperty, value); }
        }

        #endregion

        #region CurrentPosition

        /// <summary>
        /// Playback position as a fraction from 0.0 to 1.0 of NaturalDuration. It binds two-way by
        /// default, so a control bound to it both follows the playback and seeks it.
        /// </summary>
        public static readonly DependencyProperty CurrentPositionProperty = DependencyProperty.Register("CurrentPosition", typeof(double), typeof(SiCMediaElement), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, CurrentPositionChanged));

        [Category("Evvovik")]
        [Description("Setzt oder gibt die aktuelle prozentuale Position bei einer Wiedergabe zurück.")]
        [Browsable(true)]
        public double CurrentPosition
        {
            get { return (double)GetValue(CurrentPositionProperty); }
            set { SetValue(CurrentPositionProperty, value); }
        } 

        /// <summary>
        /// Turns a new fraction into an absolute Position by multiplying it with the duration's
        /// ticks: 0.25 on a two-minute file seeks to 30 seconds. Nothing happens while the duration
        /// is unknown or while the tick handler holds the lock.
        /// </summary>
        private static void CurrentPositionChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            SiCMediaElement mediaElement = sender as SiCMediaElement;

            if (!mediaElement._lockCurrentPositionChanged)
            {
                var Duration = mediaElement.NaturalDuration;
                if (Duration.HasTimeSpan)
                {
                    mediaElement.Position = new TimeSpan((long)((double)args.NewValue * mediaElement.NaturalDuration.TimeSpan.Ticks));
                }
            }
        }

        #endregion

        #region IsPlaying

        /// <summary>
        /// Set only by this class's own methods and by MediaOpened, since the setter is private; it
        /// is not read back from the media.
        /// </summary>
        public static readonly DependencyProperty IsPlayingProperty = DependencyProperty.Register("IsPlaying", typeof(bool), typeof(SiCMediaElement), new FrameworkPropertyMetadata(false));
        
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Setzt oder gibt einen Wert zurück, der angibt, ob gerade eine Media-Datei abgespielt wird oder nicht.")]
        public bool IsPlaying
        {
            get { return (bool)GetValue(IsPlayingProperty); }
            private set { SetValue(IsPlayingProperty, value); }
        }

        #endregion

        #region IsPausing
        
        /// <summary>
        /// Counterpart of IsPlaying for the paused state; every method here that sets the two flags
        /// leaves at most one of them true. Unlike IsPlaying, its setter is public.
        /// </summary>
        public static readonly DependencyProperty IsPausingProperty = DependencyProperty.Register("IsPausing", typeof(bool), typeof(SiCMediaElement), new FrameworkPropertyMetadata(false));
        
        [Description("Setzt oder gibt einen Wert zurück, der angibt, ob gerade eine Media-Datei pausiert wird oder nicht.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public bool IsPausing
        {
            get { return (bool)GetValue(IsPausingProperty); }
            set { SetValue(IsPausingProperty, value); }
        }

        #endregion

        #region ShowFirstFrame

        /// <summary>
        /// When true, a Source set while ScrubbingEnabled is on gets a Play followed by a Pause, so
        /// the first frame shows while nothing plays.
        /// </summary>
        public static readonly DependencyProperty ShowFirstFrameProperty = DependencyProperty.Register("ShowFirstFrame", typeof(bool), typeof(SiCMediaElement), new FrameworkPropertyMetadata(true));

        [Description("Gibt oder setzt einen Wert, der festlegt, ob beim Laden einer Medien-Datei das erste Bild direkt angezeigt werden soll.")]
        [Category("Evvovik")]
        [Browsable(true)]
        public bool ShowFirstFrame
        {
            get { return (bool)GetValue(ShowFirstFrameProperty); }
            set { SetValue(ShowFirstFrameProperty, value); }
        }

        #endregion

        #endregion

        #region Construction

        /// <summary>
        /// Hooks the lifecycle events that build and drop the refresh timer and that set the state
        /// flags once media has opened.
        /// </summary>
        public SiCMediaElement()
        {
            Loaded += SiCMediaElement_Loaded;
            Unloaded += SiCMediaElement_Unloaded;
            MediaOpened += SiCMediaElement_MediaOpened;
        }

        /// <summary>
        /// Class bindings make every instance answer the five media commands without per-instance
        /// CommandBindings; both static handlers forward to the instance methods below.
        /// </summary>
        static SiCMediaElement()
        {
            CommandManager.RegisterClassCommandBinding(typeof(SiCMediaElement), new CommandBinding(MediaCommands.Play, CommandExecuted, CommandCanExecute));
            CommandManager.RegisterClassCommandBinding(typeof(SiCMediaElement), new CommandBinding(MediaCommands.Stop, CommandExecuted, CommandCanExecute));
            CommandManager.RegisterClassCommandBinding(typeof(SiCMediaElement), new CommandBinding(MediaCommands.Pause, CommandExecuted, CommandCanExecute));
            CommandManager.RegisterClassCommandBinding(typeof(SiCMediaElement), new CommandBinding(MediaCommands.Rewind, CommandExecuted, CommandCanExecute));
            CommandManager.RegisterClassCommandBinding(typeof(SiCMediaElement), new CommandBinding(MediaCommands.FastForward, CommandExecuted, CommandCanExecute));
        }

        #endregion

        #region Commands

        /// <summary>
        /// Any command not listed here leaves CanExecute at its default of false.
        /// </summary>
        private void CommandCanExecute(CanExecuteRoutedEventArgs args)
        {
            //////////////////////////Event-building from binded commands////////////////////
            // The MediaCommands.Play only can be executed if the media 
            // is currently not playing and a source is defined.
            if (args.Command == MediaCommands.Play)
            {
                args.CanExecute = !IsPlaying && Source != null;
                return;
            }
            // MediaCommands.Stop only can be executed if the 
            // media is currently playing.
            if (args.Command == MediaCommands.Stop)
            {
                args.CanExecute = IsPlaying && Source != null;
                return;
            }
            // MediaCommands.Pause only can be executed if the 
            // media is currently playing and it can pause.
            if (args.Command == MediaCommands.Pause)
            {
                args.CanExecute = IsPlaying && Source != null && CanPause;
                return;
            }
            // MediaCommands.Rewind requires a defined source.
            if (args.Command == MediaCommands.Rewind)
            {
                args.CanExecute = Source != null;
                return;
            }
            // MediaCommands.FastForward requires a defined source.
            if (args.Command == MediaCommands.FastForward)
            {
                args.CanExecute = Source != null;
                return;
            }
        }

        /// <summary>
        /// Dispatches to the public methods, so commands and direct calls share the same state
        /// updates and events.
        /// </summary>
        private void CommandExecuted(ExecutedRoutedEventArgs args)
        {
            //////////////////////////Event-building from binded commands////////////////////
            // Since canExecute is True only for MediaCommands.Play if 
            // the media is not playing we build the event for Playing.
            if (args.Command == MediaCommands.Play)
            {
                Play();
                return;
            }
            // Since canExecute is True only for MediaCommands.Stop if the 
            // media is playing we build the event for Stoping.
            if (args.Command == MediaCommands.Stop)
            {
                Stop();
                return;
            }
            // Since canExecute is True only for MediaCommands.Pause if the 
            // media is playing we build the event for Pausing.
            if (args.Command == MediaCommands.Pause)
            {
                Pause();
                return;
            }
            // Since canExecute is True for MediaCommands.Rewind if a 
            // source is defined we buidl the event for Rewind.
            if (args.Command == MediaCommands.Rewind)
            {
                Rewind();
                return;
            }
            // Since canExecute is True for MediaCommands.FastForward if a 
            // source is defined we buidl the event for FastForward.
            if (args.Command == MediaCommands.FastForward)
            {
                Forward();
                return;
            }
        }

        #endregion


        #region Player Control functions

        /// <summary>
        /// All five conditions must hold. Play then Pause loads and renders the first frame and
        /// leaves the state as paused, so IsPausing becomes true and PauseExecuted fires. Before
        /// Loaded, both calls are no-ops because the timer is still null.
        /// </summary>
        private void SetFirstFrame()
        {
            if (ShowFirstFrame && ScrubbingEnabled && Source != null && !IsPlaying && !IsPausing)
            {
                Play();
                Pause();
            }
        }

        /// <summary>
        /// Hides MediaElement.Play, so a call through a MediaElement reference skips the state
        /// tracking. The timer starts only when the duration is already known; otherwise
        /// MediaOpened starts it once IsPlaying is true.
        /// </summary>
        public new void Play()
        {
            //dirty trick to recognize whether media is playing or now.
            if (_positionRefreshTimer != null)
            {
                IsPlaying = true;
                IsPausing = false;
                if (NaturalDuration.HasTimeSpan)
                {
                    _positionRefreshTimer.Start();
                }
                base.Play();

                if (PlayExecuted != null)
                {
                    PlayExecuted(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Also hides the base method. Stopping the timer freezes CurrentPosition at its last value
        /// until playback resumes.
        /// </summary>
        public new void Pause()
        {
            //dirty trick to recognize whether media is playing or not.
            if (_positionRefreshTimer != null)
            {
                IsPlaying = false;
                IsPausing = true;
                _positionRefreshTimer.Stop();
                base.Pause();

                if (PauseExecuted != null)
                {
                    PauseExecuted(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Moves back by RewindValue of the duration, clamped at 0; media whose duration is unknown
        /// or zero is skipped. Example: at 30 s of 200 s the fraction 0.15 becomes 0.10 and the
        /// media seeks to 20 s. Playing media is paused around the seek through the base methods,
        /// so IsPlaying stays unchanged and no Pause or Play events fire.
        /// </summary>
        public void Rewind()
        {
            if (NaturalDuration.HasTimeSpan && NaturalDuration.TimeSpan.Ticks != 0)
            {
                //if media playing we pause it.
                var isPlaying = IsPlaying;
                if (isPlaying)
                {
                    if (_positionRefreshTimer != null)
                    {
                        _positionRefreshTimer.Stop();
                    }
                    base.Pause();
                }

                //rewind the element.
                double currPos = (double)this.Position.Ticks / NaturalDuration.TimeSpan.Ticks;
                currPos -= RewindValue;
                if (currPos < 0)
                {
                    currPos = 0;
                }
                // Written with the lock off, so CurrentPositionChanged performs the actual seek.
                CurrentPosition = currPos;

                //if media was playing we play it again.
                if (isPlaying)
                {
                    if (_positionRefreshTimer != null)
                    {
                        _positionRefreshTimer.Start();
                    }
                    base.Play();
                }

                if (RewindExecuted != null)
                {
                    RewindExecuted(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Works like Rewind in the other direction, except that reaching or passing the end wraps
        /// to the start: at 0.97, adding 0.05 gives 1.02, so the position becomes 0.
        /// </summary>
        public void Forward()
        {
            if (NaturalDuration.HasTimeSpan && NaturalDuration.TimeSpan.Ticks != 0)
            {
                //if media playing we pause it.
                var isPlaying = IsPlaying;
                if (isPlaying)
                {
                    if (_positionRefreshTimer != null)
                    {
                        _positionRefreshTimer.Stop();
                    }
                    base.Pause();
                }

                //fast forward.
                double currPos = (double)this.Position.Ticks / NaturalDuration.TimeSpan.Ticks;
                currPos += ForwardValue;
                if (currPos >= 1)
                {
                    currPos = 0;
                }
                CurrentPosition = currPos;

                //if media was playing we play it again.
                if (isPlaying)
                {
                    if (_positionRefreshTimer != null)
                    {
                        _positionRefreshTimer.Start();
                    }
                    base.Play();
                }

                if (ForwardExecuted != null)
                {
                    ForwardExecuted(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Hides the base Stop and raises StopExecuted when the media was playing or paused.
        /// </summary>
        public new void Stop()
        {
            Stop(true);
        }

        /// <summary>
        /// Always clears both flags, stops the timer and sets CurrentPosition to 0, which seeks to
        /// the start unless the tick handler holds the lock. Base Stop and the event follow only if
        /// the media was playing or paused; passing false resets without raising StopExecuted.
        /// </summary>
        public void Stop(bool sendEvent)
        {
            //dirty trick to recognize whether media is playing.
            bool isTimerStarted = IsPlaying;
            bool isPausing = IsPausing;

            IsPlaying = false;
            IsPausing = false;

            if (_positionRefreshTimer != null)
            {
                _positionRefreshTimer.Stop();
            }

            //current position becomes zero.
            CurrentPosition = 0.0;

            //stops the player if it is playing.
            if (isTimerStarted || isPausing)
            {
                // Base Stop is called only when LoadedBehavior or UnloadedBehavior is Manual, the
                // mode in which MediaElement accepts its interactive control methods.
                if (LoadedBehavior == MediaState.Manual || UnloadedBehavior == MediaState.Manual)
                {
                    base.Stop();
                }
                if (StopExecuted != null)
                {
                    if (sendEvent)
                    {
                        StopExecuted(this, EventArgs.Empty);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// A new Source, or a change of ScrubbingEnabled, re-runs the first-frame preview.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == SourceProperty || e.Property == ScrubbingEnabledProperty)
            {
                SetFirstFrame();
            }
        }

        #region callbacks

        /// <summary>
        /// Static handler required by the class command binding; it forwards to the instance
        /// overload when the sender is a SiCMediaElement and ignores any other sender.
        /// </summary>
        private static void CommandCanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            SiCMediaElement mediaElement = sender as SiCMediaElement;

            if (mediaElement != null)
            {
                mediaElement.CommandCanExecute(args);
            }
        }

        private static void CommandExecuted(object sender, ExecutedRoutedEventArgs args)
        {
            SiCMediaElement mediaElement = sender as SiCMediaElement;

            if (mediaElement != null)
            {
                mediaElement.CommandExecuted(args);
            }
        }

        #endregion

        #region events

        void SiCMediaElement_Loaded(object sender, RoutedEventArgs e)
        {
            // This DispatcherTimer constructor overload starts the timer at once, so the Stop that
            // follows keeps it idle until Play or MediaOpened starts it. Send priority runs the
            // ticks ahead of other queued dispatcher work.
            _positionRefreshTimer = new DispatcherTimer(new TimeSpan(0, 0, 0, 0, RefreshTime), DispatcherPriority.Send, PositionRefreshTimerTick, Dispatcher);
            _positionRefreshTimer.Stop();
            // Runs the preview again, because calls from OnPropertyChanged before Loaded found no
            // timer and did nothing.
            SetFirstFrame();
        }

        void SiCMediaElement_Unloaded(object sender, RoutedEventArgs e)
        {
            // Dropping the reference turns Play and Pause into no-ops until the next Loaded builds
            // a new timer.
            _positionRefreshTimer.Stop();
            _positionRefreshTimer = null;
        }

        /// <summary>
        /// Each tick converts Position into a fraction, so 45 s of 180 s gives 0.25. Reaching 1.0,
        /// or a duration that is unknown or zero, calls Stop. InvalidateRequerySuggested then makes
        /// command sources query CanExecute again, so Play becomes available.
        /// </summary>
        private void PositionRefreshTimerTick(object sender, EventArgs args)
        {
            //Behaves like split track. Checks the position of the media playing and compares with its natural duration 
            //to get ti current position in percentage (0.0 .. 1.0).
            if (NaturalDuration.HasTimeSpan && (NaturalDuration.TimeSpan.TotalMilliseconds != 0))
            {
                // The lock stays set through Stop, so Stop's reset of CurrentPosition to 0 also
                // skips the seek.
                _lockCurrentPositionChanged = true;
                CurrentPosition = (Position.TotalMilliseconds / NaturalDuration.TimeSpan.TotalMilliseconds);
                if (CurrentPosition >= 1)
                {
                    //parameterless stop completes the media routine.
                    Stop();
                    //invalidates the query for the commands
                    CommandManager.InvalidateRequerySuggested();
                }
                _lockCurrentPositionChanged = false;
            }
            else
            {
                //parameterless stop completes the media routine.
                Stop();
                //invalidates the query for the commands
                CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// Maps LoadedBehavior to the state flags when media opens; with Manual, neither flag
        /// changes. The timer starts here when playback began automatically, or when Play ran
        /// before the duration was known.
        /// </summary>
        void SiCMediaElement_MediaOpened(object sender, RoutedEventArgs e)
        {
            if (LoadedBehavior == MediaState.Pause)
            {
                IsPlaying = false;
                IsPausing = true;
            }
            else if (LoadedBehavior == MediaState.Play)
            {
                IsPlaying = true;
                IsPausing = false;
            }
            else if (LoadedBehavior == MediaState.Close || LoadedBehavior == MediaState.Stop)
            {
                IsPlaying = false;
                IsPausing = false;
            }

            if (IsPlaying && _positionRefreshTimer != null)
            {
                _positionRefreshTimer.Start();
            }
        }

        #endregion
    }
}
