/*
 * Items control that shows a FlowDocument as one SiCFlowDocumentViewerItem per paginated page,
 * with zoom, fit-to-width, print, XPS save and an edit-input toggle exposed as routed commands.
 * Setting Document hooks the control to the document's DynamicDocumentPaginator. Once a page count
 * is known, InvalidateItems grows or shrinks the item list to match and points every item at the
 * document. Commands are bound on Loaded and cleared on Unloaded. A SiCFlowDocumentViewerHelper is
 * attached to the templated scroll viewer and viewport in OnApplyTemplate or Loaded, detached on
 * Unloaded, and told through UpdateMouseCoords about zoom changes and item rebuilds.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Documents.Serialization;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using Microsoft.Win32;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// These named template parts are looked up in OnApplyTemplate; a template that lacks one, or
    /// supplies the wrong type, leaves the matching reference null.
    /// </summary>
    [TemplatePart(Name = "PART_ViewportContent", Type = typeof(ItemsPresenter))]
    [TemplatePart(Name = "PART_ScrollContent", Type = typeof(ScrollViewer))]
    public class SiCFlowDocumentViewer : ItemsControl
    {
        #region Fields

        /// <summary>
        /// Set from the template. It is used to reset the scroll position when the document changes
        /// and is handed to the helper.
        /// </summary>
        ScrollViewer                        _scrollContent;
        /// <summary>
        /// At most one helper is attached at a time: OnApplyTemplate replaces it, Loaded creates it
        /// when absent, and Unloaded detaches and drops it.
        /// </summary>
        SiCFlowDocumentViewerHelper         _flowDocumentViewerHelper;
        #endregion

        #region Construction / Destruction
        public SiCFlowDocumentViewer()
        {
            // Command bindings are added in Loaded and removed in Unloaded, so each load cycle
            // adds them anew.
            Loaded          += SiCFlowDocumentViewer_Loaded;
            Unloaded        += SiCFlowDocumentViewer_Unloaded;
        }
        #endregion

        #region Events

        /// <summary>
        /// PrintFailed carries the exception caught in Print; ItemsInvalidated is raised after
        /// every item rebuild.
        /// </summary>
        public event UnhandledExceptionEventHandler  PrintFailed;
        public event EventHandler                    ItemsInvalidated;
        #endregion

        #region Public Properties
        public bool CanPrint
        {
            get 
            {
                bool canPrint = false;
                // True only when at least one item exists and the first is a page item, since
                // Print goes through that first item.
                if (Items != null && Items.Count > 0 && Items[0] is SiCFlowDocumentViewerItem)
                {
                    canPrint = true;
                }
                return canPrint;
            }
        }
        #endregion

        #region Routed Commands

        /// <summary>
        /// Created once in the static constructor with this type as owner, and bound to handlers in
        /// Loaded.
        /// </summary>
        public static RoutedCommand SaveCommand { get; private set; }
        public static RoutedCommand EditCommand { get; private set; }
        public static RoutedCommand PrintCommand { get; private set; }
        public static RoutedCommand FitToWidthCommand { get; private set; }
        #endregion
        #region DependencyPropertiesCLR

        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt den aktuellen Zoomfactor mit dem das Dokument angezeigt wird.")]
        [Browsable(true)]
        public double Zoomfactor
        {
            get
            {
                return (double)GetValue(ZoomfactorProperty);
            }
            set
            {
                SetValue(ZoomfactorProperty, value);
            }
        }
        /// <summary>
        /// Zoom scale, where 1.0 is both the default and the value set by FitToWidthCommand. The
        /// zoom commands keep it within MinZoomfactor and MaxZoomfactor, but a direct assignment is
        /// not clamped.
        /// </summary>
        public static readonly DependencyProperty   ZoomfactorProperty          = DependencyProperty.Register(
                                                                                                                        "Zoomfactor"
                                                                                                                      , typeof(double)
                                                                                                                      , typeof(SiCFlowDocumentViewer)
                                                                                                                      , new FrameworkPropertyMetadata(1.0));

        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt den maximalen Zoomfactor mit dem das Dokument angezeigt werden soll.")]
        [Browsable(true)]
        public double MaxZoomfactor
        {
            get
            {
                return (double)GetValue(MaxZoomfactorProperty);
            }
            set
            {
                SetValue(MaxZoomfactorProperty, value);
            }
        }
        public static readonly DependencyProperty   MaxZoomfactorProperty       = DependencyProperty.Register(
                                                                                                                        "MaxZoomfactor"
                                                                                                                      , typeof(double)
                                                                                                                      , typeof(SiCFlowDocumentViewer)
                                                                                                                      , new FrameworkPropertyMetadata(10.0));

        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt den minimalen Zoomfactor mit dem das Dokument angezeigt werden soll.")]
        [Browsable(true)]
        public double MinZoomfactor
        {
            get
            {
                return (double)GetValue(MinZoomfactorProperty);
            }
            set
            {
                SetValue(MinZoomfactorProperty, value);
            }
        }
        public static readonly DependencyProperty   MinZoomfactorProperty       = DependencyProperty.Register(
                                                                                                                          "MinZoomfactor"
                                                                                                                        , typeof(double)
                                                                                                                        , typeof(SiCFlowDocumentViewer)
                                                                                                                        , new FrameworkPropertyMetadata(0.1));

        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt ein änderbares FlowDocument, dass in diesem Control entsprechend visuell seitenweise präsentiert wird.")]
        [Browsable(true)]
        public FlowDocument Document
        {
            get
            {
                return (FlowDocument)GetValue(DocumentProperty);
            }
            set
            {
                SetValue(DocumentProperty, value);
            }
        }
        /// <summary>
        /// Every change runs DocumentPropertyChanged, which re-hooks pagination and rebuilds the
        /// page items.
        /// </summary>
        public static readonly DependencyProperty   DocumentProperty            = DependencyProperty.Register(
                                                                                                                        "Document"
                                                                                                                      , typeof(FlowDocument)
                                                                                                                      , typeof(SiCFlowDocumentViewer)
                                                                                                                      , new FrameworkPropertyMetadata(default(FlowDocument), DocumentPropertyChanged));

        private static void DocumentPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCFlowDocumentViewer myControl = sender as SiCFlowDocumentViewer;
            if (myControl != null)
            {
                // With more than one item present, the scroll viewer jumps to the top when its
                // offset lies beyond what the first page's scaled height allows. For a page 1000
                // high at zoom 1.0, offset 500 gives 1000 < 1500 and scrolls to top; offset 0
                // gives 1000 < 1000, which is false.
                if ((myControl._scrollContent != null) &&
                    (myControl.Items != null) &&
                    (myControl.Items.Count > 1))
                {
                    if (myControl.Items[0] is SiCFlowDocumentViewerItem)
                    {
                        SiCFlowDocumentViewerItem item = myControl.Items[0] as SiCFlowDocumentViewerItem;

                        if (item.ActualHeight * myControl.Zoomfactor < myControl._scrollContent.VerticalOffset + item.ActualHeight)
                        {
                            myControl._scrollContent.ScrollToTop();
                        }
                    }
                }

                // The old document's paginator is unhooked so that a replaced document no longer
                // triggers rebuilds of this control.
                if (args.OldValue is IDocumentPaginatorSource)
                {
                    IDocumentPaginatorSource ds = args.OldValue as IDocumentPaginatorSource;
                    if (ds.DocumentPaginator is DynamicDocumentPaginator)
                    {
                        DynamicDocumentPaginator ddp = ds.DocumentPaginator as DynamicDocumentPaginator;
                        ddp.PaginationCompleted -= myControl.CurrentDocumentPaginator_PaginationCompleted;
                    }
                }

                if (args.NewValue is IDocumentPaginatorSource)
                {
                    IDocumentPaginatorSource ds = args.NewValue as IDocumentPaginatorSource;
                    if (ds.DocumentPaginator is DynamicDocumentPaginator)
                    {
                        DynamicDocumentPaginator ddp = ds.DocumentPaginator as DynamicDocumentPaginator;
                        // If pagination is still running, the rebuild waits for
                        // PaginationCompleted; otherwise the known page count is applied at once.
                        if (ds.DocumentPaginator.IsPageCountValid == false)
                        {
                            ddp.PaginationCompleted += myControl.CurrentDocumentPaginator_PaginationCompleted;
                        }
                        else
                        {
                            myControl.InvalidateItems(ddp.PageCount);
                        }
                    }
                }
                else if (args.NewValue == null)
                {
                    // Clearing Document removes all page items; a non-null value that is not a
                    // paginator source leaves the items unchanged.
                    myControl.InvalidateItems(0);
                }
            }
        }

        [Browsable(true)]
        [Description("Gibt zurück oder setzt den Text, der durch editieren gesetzt werden soll.")]
        [Category("Evvovik")]
        public string EditInput
        {
            get 
            { 
                return (string)GetValue(EditInputProperty); 
            }
            set
            { 
                SetValue(EditInputProperty, value); 
            }
        }
        /// <summary>
        /// Binds two-way by default, so a plain binding in XAML writes edited text back to its
        /// source.
        /// </summary>
        public static readonly DependencyProperty   EditInputProperty           = DependencyProperty.Register(
                                                                                                                        "EditInput"
                                                                                                                      , typeof(string)
                                                                                                                      , typeof(SiCFlowDocumentViewer)
                                                                                                                      , new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));


        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert der angibt, ob der Inhalt des Dokumentes mit Hilfe eines Zusatzfensters editiert werden kann oder nicht.")]
        [Browsable(false)]
        public bool IsEditable
        {
            get 
            { 
                return (bool)GetValue(IsEditableProperty); 
            }
            set
            { 
                SetValue(IsEditableProperty, value); 
            }
        }
        public static readonly DependencyProperty   IsEditableProperty          = DependencyProperty.Register(
                                                                                                                        "IsEditable"
                                                                                                                      , typeof(bool)
                                                                                                                      , typeof(SiCFlowDocumentViewer)
                                                                                                                      , new FrameworkPropertyMetadata(false));


        [Browsable(false)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt (privat) die Sichtbarkeit des Eingabefensters.")]
        public Visibility EditInputVisibility
        {
            get 
            { 
                return (Visibility)GetValue(EditInputVisibilityProperty); 
            }
            set
            { 
                SetValue(EditInputVisibilityProperty, value); 
            }
        }
        /// <summary>
        /// Starts Collapsed and is switched by EditCommand.
        /// </summary>
        public static readonly DependencyProperty   EditInputVisibilityProperty = DependencyProperty.Register(
                                                                                                                        "EditInputVisibility"
                                                                                                                      , typeof(Visibility)
                                                                                                                      , typeof(SiCFlowDocumentViewer)
                                                                                                                      , new FrameworkPropertyMetadata(Visibility.Collapsed));


        [Description("Gibt zurück oder setzt einen Defaultnamen für das Speichern des Dokuments.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public string DefaultFilename
        {
            get 
            { 
                return (string)GetValue(DefaultFilenameProperty); 
            }
            set
            { 
                SetValue(DefaultFilenameProperty, value); 
            }
        }
        public static readonly DependencyProperty   DefaultFilenameProperty     = DependencyProperty.Register(
                                                                                                                        "DefaultFilename"
                                                                                                                      , typeof(string)
                                                                                                                      , typeof(SiCFlowDocumentViewer)
                                                                                                                      , new FrameworkPropertyMetadata(string.Empty));
        #endregion
        #region Constructor

        static SiCFlowDocumentViewer()
        {
            // Makes WPF use the theme style keyed by this type instead of the ItemsControl style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCFlowDocumentViewer), new FrameworkPropertyMetadata(typeof(SiCFlowDocumentViewer)));
            InitializeCommands();
        }
        private static void InitializeCommands()
        {
            SaveCommand         = new RoutedCommand("SaveCommand", typeof(SiCFlowDocumentViewer));
            EditCommand         = new RoutedCommand("EditCommand", typeof(SiCFlowDocumentViewer));
            PrintCommand        = new RoutedCommand("PrintCommand", typeof(SiCFlowDocumentViewer));
            FitToWidthCommand   = new RoutedCommand("FitToWidthCommand", typeof(SiCFlowDocumentViewer));
        }
        #endregion
        #region Methods
        /// <summary>
        /// Points every existing item at the current Document, so items kept across a rebuild show
        /// the new document.
        /// </summary>
        private void InvalidateItemsDataContext()
        {
            if (Items != null)
            {
                // updating the items as exist.
                foreach (SiCFlowDocumentViewerItem dvItem in Items)
                {
                    dvItem.Document = (IDocumentPaginatorSource) Document;
                }
            }
        }

        /// <summary>
        /// Makes the item count equal pagecount. With 3 items, pagecount 5 adds items with
        /// PageNumber 3 and 4, pagecount 2 removes index 2 only, and 0 removes all.
        /// </summary>
        private void InvalidateItems(int pagecount)
        {
            InvalidateItemsDataContext();

            //	generating new items
            if (Items != null && pagecount > Items.Count)
            {
                // New items start at the current count, so existing items keep their page numbers
                // and each new one gets its zero-based index.
                for (int i = Items.Count; i < pagecount; i++)
                {
                    var item = new SiCFlowDocumentViewerItem() { PageNumber = i, Document = (IDocumentPaginatorSource) Document };
                    Items.Add(item);
                }
            }
            else if (Items != null && pagecount < Items.Count)
            {
                //	removing missing items
                for (int i = Items.Count - 1; i >= 0; i--)
                {
                    // Walking backwards keeps the lower indices valid while items are removed from
                    // the end.
                    if (i >= pagecount) Items.RemoveAt(i);
                }
            }

            // The helper is null before the template is applied or after Unloaded.
            if (_flowDocumentViewerHelper != null)
            {
                _flowDocumentViewerHelper.UpdateMouseCoords();
            }

            // Raised on every call, even when the item count did not change.
            RaiseItemsInvalidated();
        }

        private void RaiseItemsInvalidated()
        {
            if (ItemsInvalidated != null)
            {
                ItemsInvalidated(this, EventArgs.Empty);
            }
        }

        private void RaisePrintFailedEvent(Exception currentException)
        {
            if (PrintFailed != null)
            {
                // isTerminating is false: the failure is reported to subscribers and not rethrown.
                PrintFailed(this, new UnhandledExceptionEventArgs(currentException, false));
            }
        }

        void OnFitToWidthCommandCanExecuted(object sender, CanExecuteRoutedEventArgs args)
        {
            // CanExecute stays at its default false when the zoom is already exactly 1.0.
            if (!Zoomfactor.Equals(1))
            {
                args.CanExecute = true;
            }
        }

        void OnFitToWidthCommandExecute(object sender, ExecutedRoutedEventArgs args)
        {
            Zoomfactor = 1;
        }

        void OnIncreaseZoomCommandCanExecuted(object sender, CanExecuteRoutedEventArgs args)
        {
            if (Zoomfactor < MaxZoomfactor)
            {
                args.CanExecute = true;
            }
        }

        void OnDecreaseZoomCommandExecute(object sender, ExecutedRoutedEventArgs args)
        {
            // Each step divides by 1.5 and stops at the minimum: with the defaults, 0.12 becomes
            // 0.08 and is raised to 0.1.
            double newZoomfactor = Zoomfactor / 1.5;
            if (newZoomfactor < MinZoomfactor)
            {
                newZoomfactor = MinZoomfactor;
            }
            // UpdateMouseCoords runs before the new Zoomfactor is assigned.
            if (_flowDocumentViewerHelper != null)
            {
                _flowDocumentViewerHelper.UpdateMouseCoords();
            }
            Zoomfactor = newZoomfactor;
        }

        void OnDecreaseZoomCommandCanExecuted(object sender, CanExecuteRoutedEventArgs args)
        {
            // Disabled once the minimum is reached, so repeated steps stop at MinZoomfactor.
            if (Zoomfactor > MinZoomfactor)
            {
                args.CanExecute = true;
            }
        }

        void OnIncreaseZoomCommandExecute(object sender, ExecutedRoutedEventArgs args)
        {
            // Each step multiplies by 1.5, capped at the maximum: with the defaults, 1.0 becomes
            // 1.5, and 9.0 would give 13.5, which is cut to 10.0.
            double newZoomfactor = Zoomfactor * 1.5;
            if (newZoomfactor > MaxZoomfactor)
            {
                newZoomfactor = MaxZoomfactor;
            }
            if (_flowDocumentViewerHelper != null)
            {
                _flowDocumentViewerHelper.UpdateMouseCoords();
            }
            Zoomfactor = newZoomfactor;
        }

        void OnSaveCommandCanExecuted(object sender, CanExecuteRoutedEventArgs args)
        {
            if (Items != null && Items.Count > 0)
            {   // only allowing to save if documents are generated.
                args.CanExecute = true;
            }
        }

        void OnSaveCommandExecute(object sender, ExecutedRoutedEventArgs args)
        {
            // Proposes DefaultFilename and limits the dialog to .xps files.
            SaveFileDialog saveFileDialog     = new SaveFileDialog
            {
                DefaultExt    = ".xps",
                Filter        = "XPS (*.xps) | *.xps",
                FileName      = DefaultFilename
            };

            // ShowDialog returns a nullable bool, so only an explicit true saves; cancelling or
            // closing the dialog does nothing.
            if (saveFileDialog.ShowDialog() == true)
            {
                // Nested using blocks create the file, package and XPS document; FileMode.Create
                // overwrites an existing file.
                using (System.IO.Stream    stream  = new System.IO.FileStream(saveFileDialog.FileName, System.IO.FileMode.Create))
                using (System.IO.Packaging.Package     package = System.IO.Packaging.Package.Open(stream, System.IO.FileMode.Create))
                using (XpsDocument                     xdoc    = new XpsDocument(package, System.IO.Packaging.CompressionOption.Normal))
                {
                DocumentPaginator               pag     = ((IDocumentPaginatorSource)Document).DocumentPaginator;
                // Forces full pagination before serialization, since a DynamicDocumentPaginator
                // may still be paginating in the background.
                pag.ComputePageCount();

                // The second argument false selects non-batch mode for the serialization manager.
                XpsSerializationManager         xsm     = new XpsSerializationManager(new XpsPackagingPolicy(xdoc), false);
                xsm.SaveAsXaml(((IDocumentPaginatorSource)Document).DocumentPaginator);
                // Closes from inner to outer (XPS document, then package, then stream) so the
                // package is flushed before the file closes; the using blocks then dispose them
                // again.
                xdoc.Close();
                package.Close();
                stream.Close();
                }
            }
        }

        void OnPrintCommandCanExecuted(object sender, CanExecuteRoutedEventArgs args)
        {
            // Same rule as CanPrint: a page item must come first.
            args.CanExecute = CanPrint;
        }

        void OnPrintCommandExecute(object sender, ExecutedRoutedEventArgs args)
        {
            Print();
        }

        void OnEditCommandCanExecuted(object sender, CanExecuteRoutedEventArgs args)
        {
            if (Items != null && Items.Count > 0)
            {   // only allowing to edit if documents are generated.
                args.CanExecute = true;
            }
        }

        void OnEditCommandExecute(object sender, ExecutedRoutedEventArgs args)
        {
            // Visible becomes Collapsed, and any other value, Collapsed or Hidden, becomes
            // Visible. SetCurrentValue changes the value without replacing a binding on the
            // property.
            switch (EditInputVisibility)
            {
                case Visibility.Visible:
                    SetCurrentValue(EditInputVisibilityProperty, Visibility.Collapsed);
                    break;
                default:
                    SetCurrentValue(EditInputVisibilityProperty, Visibility.Visible);
                    break;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Prints through the first page item only. Any exception thrown there, including one from
        /// an absent or non-page first item, is caught and reported through PrintFailed instead of
        /// propagating.
        /// </summary>
        public void Print()
        {
            try
            {
                (Items[0] as SiCFlowDocumentViewerItem).Print();
            }
            catch (Exception exc)
            {
                RaisePrintFailedEvent(exc);
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Either part may be null if the template does not provide it.
            _scrollContent      = this.GetTemplateChild("PART_ScrollContent") as ScrollViewer;
            FrameworkElement el = this.GetTemplateChild("PART_ViewportContent") as FrameworkElement;
            // A re-applied template gets a fresh helper; the old one is detached first so only one
            // stays attached.
            if (_flowDocumentViewerHelper != null)
            {
                _flowDocumentViewerHelper.Detach();
                _flowDocumentViewerHelper = null;
            }
            _flowDocumentViewerHelper = new SiCFlowDocumentViewerHelper();
            _flowDocumentViewerHelper.Attach(this, _scrollContent, el);
        }
        #endregion
        #region EventHandlers

        private void SiCFlowDocumentViewer_Loaded(object sender, RoutedEventArgs e)
        {
            //	binding commands to executable methods
            CommandBindings.Add(new CommandBinding(NavigationCommands.IncreaseZoom, OnIncreaseZoomCommandExecute, OnIncreaseZoomCommandCanExecuted));
            CommandBindings.Add(new CommandBinding(NavigationCommands.DecreaseZoom, OnDecreaseZoomCommandExecute, OnDecreaseZoomCommandCanExecuted));

            CommandBindings.Add(new CommandBinding(EditCommand, OnEditCommandExecute, OnEditCommandCanExecuted));
            CommandBindings.Add(new CommandBinding(PrintCommand, OnPrintCommandExecute, OnPrintCommandCanExecuted));
            CommandBindings.Add(new CommandBinding(SaveCommand, OnSaveCommandExecute, OnSaveCommandCanExecuted));

            CommandBindings.Add(new CommandBinding(FitToWidthCommand, OnFitToWidthCommandExecute, OnFitToWidthCommandCanExecuted));

            // Creates the helper only if OnApplyTemplate has not done so, or if an earlier
            // Unloaded dropped it.
            if (_flowDocumentViewerHelper == null)
            {
                _flowDocumentViewerHelper = new SiCFlowDocumentViewerHelper();
                _flowDocumentViewerHelper.Attach(this, _scrollContent, this.GetTemplateChild("PART_ViewportContent") as FrameworkElement);
            }
        }

        private void SiCFlowDocumentViewer_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_flowDocumentViewerHelper != null)
            {
                _flowDocumentViewerHelper.Detach();
                _flowDocumentViewerHelper = null;
            }

            // Clears every command binding on the control, including any added elsewhere, so the
            // next Loaded can add its own again without duplicates.
            CommandBindings.Clear();
        }

        void CurrentDocumentPaginator_PaginationCompleted(object sender, EventArgs e)
        {
            IDocumentPaginatorSource ds = Document;

            // Document may have been cleared between pagination finishing and this handler
            // running.
            if (ds == null)
            {
                return;
            }

            if (ds.DocumentPaginator is DynamicDocumentPaginator)
            {
                // The page count is read now and captured, and the rebuild is queued at Loaded
                // priority on the control's dispatcher.
                int currentPageCount = ds.DocumentPaginator.PageCount;
                // Use Dispatcher to force the update in the UI context in case this event is raised from a different thread context!!!
                Dispatcher.BeginInvoke(new Action(() => { InvalidateItems(currentPageCount); }), DispatcherPriority.Loaded);
            }
        }
        #endregion
    }
}
