/*
 * Shows a visual, built by a subclass's CreateContent, inside this element through a HostVisual,
 * with the visual possibly living on another thread. The outer class decides when the content
 * exists, from IsContentShowing and the Loaded and Unloaded events. It also picks the dispatcher
 * that builds the content: its own dispatcher if CreateInHostThread is set, otherwise
 * RootDispatcher, otherwise a new STA thread. The nested ThreadedVisualHelper builds the content
 * on that dispatcher, tracks its desired size and tears it down. Size changes return through a
 * queued InvalidateMeasure on this element's thread, and arrange sizes go out through a queued
 * arrange on the content's thread.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Dispatcher = System.Windows.Threading.Dispatcher;


namespace FenraNo.ThreadingUI
{
    public abstract class SiCVisualHostFrameBase : FrameworkElement
    {
        /// <summary>
        /// Set by CreateContentHelper and cleared by HideContentHelper. MeasureOverride,
        /// ArrangeOverride and ContentVisual fall back to defaults while it is null.
        /// </summary>
        private ThreadedVisualHelper _threadedHelper;
        /// <summary>
        /// Replaced on each creation but not cleared by HideContentHelper, so after the first
        /// creation the element keeps reporting one visual child.
        /// </summary>
        private HostVisual _hostVisual;
        /// <summary>
        /// Records the dispatcher used for the current content, so that OnRootDispatcherChanged can
        /// tell whether the effective dispatcher really changed.
        /// </summary>
        private Dispatcher _rootDispatcher;
        /// <summary>
        /// Set when the content asks for a remeasure. The next ArrangeOverride clears it and raises
        /// RootMeasured.
        /// </summary>
        bool _rootMeasureInitiated;
        object _lockObject = new object();

        protected abstract Visual CreateContent();

        protected abstract bool CreateInHostThread { get; }

        protected SiCVisualHostFrameBase()
        {
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            UpdateContentHelper();
            // When this thread's dispatcher shuts down, the content is hidden, so a private
            // content thread is told to stop as well.
            Dispatcher.CurrentDispatcher.ShutdownStarted += OnShutdownStarted;
            this.IsVisibleChanged += OnIsVisibleChanged;
            // Called directly so the content receives the current Visibility at once, not only
            // after the first change. The handler ignores its arguments.
            OnIsVisibleChanged(this, new DependencyPropertyChangedEventArgs());
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() => ApplyVisibilityToContent()), DispatcherPriority.ApplicationIdle);
        }

        private void ApplyVisibilityToContent()
        {
            // Visibility is read here, on the element's thread, because dependency properties
            // cannot be read from the content thread; the queued action applies this copy. The
            // helper is copied too, so a later HideContentHelper clearing the field does not
            // affect the queued call. Only this element's own Visibility is pushed, not IsVisible.
            Visibility visibility = this.Visibility;
            var helper = _threadedHelper;
            if (helper != null && helper.ContentDispatcher != null)
                helper.ContentDispatcher.BeginInvoke(new Action(() =>
                {
                    UIElement uiElem = helper.ContentVisual as UIElement;
                    if (uiElem != null)
                        uiElem.Visibility = visibility;
                }), DispatcherPriority.ApplicationIdle);
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // UpdateContentHelper then hides the content, unless the element still reports
            // IsLoaded with IsContentShowing true.
            this.IsVisibleChanged -= OnIsVisibleChanged;
            UpdateContentHelper();
            Dispatcher.CurrentDispatcher.ShutdownStarted -= OnShutdownStarted;
        }

        private void OnShutdownStarted(object sender, EventArgs e)
        {
            HideContentHelper();
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Values applied before initialization were coerced to false. Re-coercing now that
            // IsInitialized is true lets the requested value take effect, and a resulting change
            // runs OnIsContentShowingChanged.
            this.CoerceValue(IsContentShowingProperty);
        }

        [Description("Gibt an ob das Control angezeigt werden soll.")]
        [Category("Appearance")]
        public bool IsContentShowing
        {
            get { return (bool)GetValue(IsContentShowingProperty); }
            set { SetValue(IsContentShowingProperty, value); }
        }

        private static object CoerceIsContentShowing(DependencyObject d, object value)
        {
            var frame = (SiCVisualHostFrameBase)d;
            if (!frame.IsInitialized) return false;
            
            return value;
        }

        public static readonly DependencyProperty IsContentShowingProperty =
            DependencyProperty.Register(
                "IsContentShowing",
                typeof(bool),
                typeof(SiCVisualHostFrameBase),
                new FrameworkPropertyMetadata(true, OnIsContentShowingChanged, CoerceIsContentShowing));

        private static void OnIsContentShowingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var frame = (SiCVisualHostFrameBase)d;
            frame.UpdateContentHelper();
        }

        private void UpdateContentHelper()
        {
            // Content exists only while the element is both showing and loaded. The null check
            // stops a second creation from replacing a live helper, and every other state hides
            // the content.
            if (IsContentShowing && IsLoaded)
            {
                if (_threadedHelper == null)
                {
                    CreateContentHelper();
                }
            }
            else
            {
                HideContentHelper();
            }
        }
        protected override int VisualChildrenCount
        {
            get { return _hostVisual == null ? 0 : 1; }
        }

        protected override Visual GetVisualChild(Int32 index)
        {
            if (_hostVisual != null && index == 0)
                return _hostVisual;
            throw new IndexOutOfRangeException("index");
        }

        protected override IEnumerator LogicalChildren
        {
            get
            {
                if (_hostVisual != null)
                    yield return _hostVisual;
            }
        }

        protected void ReCreateContent()
        {
            // Does nothing while hidden or unloaded, because UpdateContentHelper builds fresh
            // content with the current dispatcher once both conditions hold again.
            if (IsContentShowing && IsLoaded)
            {
                HideContentHelper();
                CreateContentHelper();
            }
        }

        private void CreateContentHelper()
        {
            lock (_lockObject)
            {
                _rootDispatcher = GetRootDispatcher();
                string name = this.Name;
                // The element's Name is used only when a new thread is started. The constructor
                // blocks until the content side has its dispatcher and presentation source.
                _threadedHelper = new ThreadedVisualHelper(CreateContent, SafeInvalidateMeasure, _rootDispatcher, string.IsNullOrEmpty(name) ? "BackgroundVisualHostThread" : name);
                _hostVisual = _threadedHelper.HostVisual;
            }
        }

        private void HideContentHelper()
        {
            lock (_lockObject)
            {
                if (_threadedHelper != null)
                {
                    // Exit tears down the content or shuts down the private thread.
                    // InvalidateMeasure then lets MeasureOverride fall back to the base size,
                    // which is zero for FrameworkElement.
                    _threadedHelper.Exit();
                    _threadedHelper = null;
                    InvalidateMeasure();
                }
            }
        }

        private Dispatcher GetRootDispatcher()
        {
            // Building in the host thread ignores RootDispatcher. Otherwise a null RootDispatcher
            // makes the helper start its own thread.
            if (CreateInHostThread)
                return this.Dispatcher;

            return GetRootDispatcherOverrideable();
        }

        protected virtual Dispatcher GetRootDispatcherOverrideable()
        {
            return RootDispatcher;
        }

        public Dispatcher RootDispatcher
        {
            get { return (Dispatcher)GetValue(RootDispatcherProperty); }
            set { SetValue(RootDispatcherProperty, value); }
        }

        public static readonly DependencyProperty RootDispatcherProperty =
            DependencyProperty.Register(
                "RootDispatcher",
                typeof(Dispatcher),
                typeof(SiCVisualHostFrameBase),
                new FrameworkPropertyMetadata(null, RootDispatcherPropertyChanged));

        private static void RootDispatcherPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var frame = (SiCVisualHostFrameBase)sender;
            frame.OnRootDispatcherChanged((Dispatcher)args.OldValue, (Dispatcher)args.NewValue);
        }

        protected virtual void OnRootDispatcherChanged(Dispatcher oldValue, Dispatcher newValue)
        {
            // Example: with CreateInHostThread true, the recorded dispatcher is this.Dispatcher
            // and GetRootDispatcher still returns it, so a new RootDispatcher triggers nothing.
            // Before the first creation the recorded value is null, so any non-null result asks
            // for recreation, which ReCreateContent ignores unless the element is showing and
            // loaded.
            if (_rootDispatcher != GetRootDispatcher())
                ReCreateContent();
        }

        /// <summary>
        /// Calls InvalidateMeasure in the main thread.
        /// </summary>
        private void SafeInvalidateMeasure()
        {
            // Runs as the helper's invalidate callback, often on the content thread, so the flag
            // and InvalidateMeasure are marshalled to this element's dispatcher at Loaded
            // priority.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                _rootMeasureInitiated = true;
                InvalidateMeasure();
            }), DispatcherPriority.Loaded);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            // With a helper present, the content's desired size becomes this element's desired
            // size.
            if (_threadedHelper == null)
                return base.MeasureOverride(availableSize);
            else
                return _threadedHelper.Measure(availableSize);
        }

        public event EventHandler RootMeasured;

        private void OnRootMeasured()
        {
            if (RootMeasured != null)
                RootMeasured(this, EventArgs.Empty);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Arranging the content is only queued on its thread, so it may finish after this
            // method returns.
            if (_threadedHelper != null)
                _threadedHelper.Arrange(finalSize);
            Size size = base.ArrangeOverride(finalSize);
            // RootMeasured fires once, after the arrange pass that follows a content-requested
            // remeasure, even if several requests came before that pass.
            if (_rootMeasureInitiated)
            {
                _rootMeasureInitiated = false;
                OnRootMeasured();
            }
            return size;
        }

        [Browsable(false)]
        public Visual ContentVisual
        {
            get
            {
                if (_threadedHelper == null)
                    return null;
                return _threadedHelper.ContentVisual;
            }
        }

        /// <summary>
        /// Owns the content side: the HostVisual given to the outer element, the presentation
        /// source on the content thread, and the cached desired size shared between both threads.
        /// </summary>
        private class ThreadedVisualHelper
        {
            private readonly HostVisual _hostVisual;
            /// <summary>
            /// Exists only while the constructor waits for another thread. CreateContent signals it
            /// as soon as ContentDispatcher and _source are set, before the content itself is
            /// built.
            /// </summary>
            private readonly AutoResetEvent _sync;
            private readonly Func<Visual> _createContent;
            private readonly Action _invalidateMeasure;
            private bool _isDestroyed;
            object _lockObject = new object();
            /// <summary>
            /// True whenever a dispatcher was passed in, including the same-thread case. It selects
            /// how Exit tears the content down.
            /// </summary>
            private readonly bool _isInExternThread;

            public HostVisual HostVisual
            {
                get { return _hostVisual; }
            }

            public Visual ContentVisual { get; private set; }

            /// <summary>
            /// Der Dispatcher, welcher die GUI Thread hält, in dem der Controlinhalt existiert.
            /// </summary>
            public Dispatcher ContentDispatcher { get; private set; }

            private SiCVisualTargetPresentationSource _source;

            private Size DesiredSize { get; set; }

            public ThreadedVisualHelper(Func<Visual> createContent, Action invalidateMeasure, Dispatcher dispatcher, string threadName)
            {
                _hostVisual = new HostVisual();
                _createContent = createContent;
                _invalidateMeasure = invalidateMeasure;
                _isInExternThread = dispatcher != null;

                // Same thread: the content is built synchronously and no wait handle is created.
                if (dispatcher == Dispatcher.CurrentDispatcher) // Gleicher Thread?
                {
                    CreateContent();
                }
                else
                {
                    _sync = new AutoResetEvent(false);
                    if (dispatcher == null)
                    { // Erstelle neuen Thread
                        // WPF objects need an STA thread. The thread is a background thread, so it
                        // does not keep the process alive, and it stays in Dispatcher.Run until
                        // shutdown.
                        Thread thread = new Thread(CreateAndShowContent);
                        thread.SetApartmentState(ApartmentState.STA);
                        thread.Name = threadName;
                        thread.IsBackground = true;
                        thread.Start();
                    }
                    else // Oder verwende bestehenden Thread und seinen Dispatcher
                    {
                        // Send priority puts the build ahead of other queued work. The given
                        // dispatcher must be processing its queue, or the WaitOne below never
                        // returns.
                        dispatcher.BeginInvoke(new Action(CreateContent), DispatcherPriority.Send);
                    }
                    _sync.WaitOne();
                    _sync = null;
                }
            }

            public void Exit()
            {
                // A supplied dispatcher is not owned here, so only the content is detached. The
                // private thread is shut down instead, and its ShutdownStarted handler runs
                // DestroyContent on that thread.
                if (_isInExternThread)
                    this.DestroyContent();
                else
                    ContentDispatcher.BeginInvokeShutdown(DispatcherPriority.Send);
            }

            private void CreateAndShowContent()
            {
                CreateContent();
                Dispatcher.Run();
            }

            private void CreateContent()
            {
                _isDestroyed = false;
                lock(_lockObject)
                {
                    ContentDispatcher = Dispatcher.CurrentDispatcher;
                    ContentDispatcher.ShutdownStarted += OnDispatcherShutdownStarted;
                    _source = new SiCVisualTargetPresentationSource(_hostVisual);
                    if (_sync != null)
                        _sync.Set();
                    // The final _invalidateMeasure asks the host element to remeasure, which reads
                    // this content's size through Measure.
                    _source.RootVisual = ContentVisual = _createContent();
                    DesiredSize = _source.DesiredSize;
                    UIElement element = ContentVisual as UIElement;
                    if (element != null)
                        element.LayoutUpdated += OnContentVisualLayoutUpdated;
                    _invalidateMeasure();
                }
            }

            private void OnDispatcherShutdownStarted(object sender, EventArgs e)
            {
                DestroyContent();
            }

            private void DestroyContent()
            {
                // Checked before taking the lock, so a repeated call returns at once.
                if (this._isDestroyed)
                    return;

                lock (_lockObject)
                {
                    ContentDispatcher.ShutdownStarted -= OnDispatcherShutdownStarted;
                    UIElement element = ContentVisual as UIElement;
                    if (element != null)
                        element.LayoutUpdated -= OnContentVisualLayoutUpdated;
                    if (_source != null && !_source.IsDisposed)
                        _source.Dispose();
                    _source = null;
                    _isDestroyed = true;
                }
            }

            internal void Arrange(Size finalSize)
            {
                // Posted asynchronously so the arrange runs on the content's own thread.
                if (_source != null)
                    ContentDispatcher.BeginInvoke(new Action<Size>(DoArrange), finalSize);
            }

            private void DoArrange(Size finalSize)
            {
                // Copied to a local because DestroyContent may set _source to null between the
                // check and the use.
                var source = _source;
                if (source == null)
                    return;
                UIElement element = source.RootVisual as UIElement;
                if (element != null)
                    element.Arrange(new Rect(finalSize));
            }

            private void OnContentVisualLayoutUpdated(object sender, EventArgs e)
            {
                UIElement element = ContentVisual as UIElement;
                if (element != null)
                {
                    Size desiredSize = element.DesiredSize;
                    // Example: the content grows from 100x20 to 120x20. The cached size differs,
                    // so it is updated and the host element is asked to remeasure. Equal sizes do
                    // nothing, so an ordinary layout pass does not request another.
                    if (desiredSize != DesiredSize)
                    {
                        DesiredSize = desiredSize;
                        _invalidateMeasure();
                    }
                }
            }

            internal Size Measure(Size availableSize)
            {
                // Without a source, the cached size is returned unchanged.
                if (_source != null)
                {
                    _source.Measure(availableSize);
                    DesiredSize = _source.DesiredSize;
                }
                return DesiredSize;
            }
        }
    }
}
