/*
 * Extends the WPF DocumentViewer to load an XPS file from a Uri, save the displayed document as
 * XPS, and apply a fit mode whenever a new document is shown. Setting Source opens the file
 * read-only, assigns its FixedDocumentSequence to Document and keeps the opened XpsDocument in a
 * field, closing the one it replaces. The resulting Document change reaches OnPropertyChanged,
 * which applies CurrentDocumentLoadBehavior. The Save command is bound at class level. Static
 * handlers forward it to instance methods, which enable it only when both Document and Source are
 * set and then write Document through an XPS serializer. Tooltip texts default to the Text of the
 * matching built-in WPF commands.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Xps.Packaging;

namespace FenraNo.CustomControls
{
    public class SiCDocumentViewer : DocumentViewer
    {
        public static readonly DependencyProperty ShowToolBarProperty;
        public static readonly DependencyProperty CurrentDocumentLoadBehaviorProperty;
        public static readonly DependencyProperty SourceProperty;

        /// <summary>
        /// The XpsDocument currently backing Document; it stays open while its pages are displayed
        /// and is closed only when a new Source replaces it.
        /// </summary>
        private XpsDocument xpsDocument;

        public static readonly DependencyProperty PrintToolTipTextProperty;
        public static readonly DependencyProperty SaveToolTipTextProperty;
        public static readonly DependencyProperty IncreaseZoomToolTipTextProperty;
        public static readonly DependencyProperty DecreaseZoomToolTipTextProperty;
        public static readonly DependencyProperty FitToWidthToolTipTextProperty;
        public static readonly DependencyProperty FitToMaxPagesAcrossToolTipTextProperty;

        /// <summary>
        /// Gibt zurück oder setzt einen Wert, der festlegt ob die entsprechende ToolBar angezeigt werden soll. Der Default ist True.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert, der festlegt ob die entsprechende ToolBar angezeigt werden soll. Der Default ist True.")]
        public bool ShowToolBar
        {
            get { return (bool)GetValue(ShowToolBarProperty); }
            set { SetValue(ShowToolBarProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt einen Zustand der angezeigt werden soll, wenn ein neues Dokument geladen wurde. Der Default ist SiEDocumentLoadBehavior.FitToPage.
        /// </summary>
        [Description("Gibt zurück oder setzt einen Zustand der angezeigt werden soll, wenn ein neues Dokument geladen wurde. Der Default ist SiEDocumentLoadBehavior.FitToPage.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public SiEDocumentLoadBehavior CurrentDocumentLoadBehavior
        {
            get { return (SiEDocumentLoadBehavior)GetValue(CurrentDocumentLoadBehaviorProperty); }
            set { SetValue(CurrentDocumentLoadBehaviorProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt ein XPS-Dokument als Datei.
        /// </summary>
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt ein XPS-Dokument als Datei.")]
        [Browsable(true)]
        public Uri Source
        {
            get { return (Uri)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// Property-changed callback for Source; a null new value or a sender of another type does
        /// nothing, so clearing Source leaves the current document and its open XpsDocument in
        /// place.
        /// </summary>
        private static void SourcePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCDocumentViewer docViewer = sender as SiCDocumentViewer;
            Uri value = args.NewValue as Uri;

            if ((docViewer != null) && (value != null))
            {
                // The Uri is turned into a path through ToString and opened read-only; an
                // unreadable or missing file throws here, before Document or the stored
                // XpsDocument are touched.
                XpsDocument xpsDoc = new XpsDocument(value.ToString(), FileAccess.Read);
                // SetCurrentValue changes Document without replacing a binding or local value that
                // may be set on it; this also triggers OnPropertyChanged and the load behavior.
                docViewer.SetCurrentValue(DocumentViewerBase.DocumentProperty, xpsDoc.GetFixedDocumentSequence());
                // The previous package is closed only after the new sequence has been assigned, so
                // Document never points into an already closed package.
                if (docViewer.xpsDocument != null)
                {
                    docViewer.xpsDocument.Close();
                }
                docViewer.xpsDocument = xpsDoc;
            }
        }

        /// <summary>
        /// Gibt zurück oder setzt den Text für den Print-ToolTip. Der Default wird über das entsprechende Command geholt.
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt den Text für den Print-ToolTip. Der Default wird über das entsprechende Command geholt.")]
        public string PrintToolTipText
        {
            get { return (string)GetValue(PrintToolTipTextProperty); }
            set { SetValue(PrintToolTipTextProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt den Text für den Save-ToolTip. Der Default wird über das entsprechende Command geholt.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt den Text für den Save-ToolTip. Der Default wird über das entsprechende Command geholt.")]
        public string SaveToolTipText
        {
            get { return (string)GetValue(SaveToolTipTextProperty); }
            set { SetValue(SaveToolTipTextProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt den Text für den IncreaseZoom-ToolTip. Der Default wird über das entsprechende Command geholt.
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt den Text für den IncreaseZoom-ToolTip. Der Default wird über das entsprechende Command geholt.")]
        public string IncreaseZoomToolTipText
        {
            get { return (string)GetValue(IncreaseZoomToolTipTextProperty); }
            set { SetValue(IncreaseZoomToolTipTextProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt den Text für den DecreaseZoom-ToolTip. Der Default wird über das entsprechende Command geholt.
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt den Text für den DecreaseZoom-ToolTip. Der Default wird über das entsprechende Command geholt.")]
        public string DecreaseZoomToolTipText
        {
            get { return (string)GetValue(DecreaseZoomToolTipTextProperty); }
            set { SetValue(DecreaseZoomToolTipTextProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt den Text für den FitToWidth-ToolTip. Der Default wird über das entsprechende Command geholt.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt den Text für den FitToWidth-ToolTip. Der Default wird über das entsprechende Command geholt.")]
        public string FitToWidthToolTipText
        {
            get { return (string)GetValue(FitToWidthToolTipTextProperty); }
            set { SetValue(FitToWidthToolTipTextProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt den Text für den FitToMaxPagesAcrossCommand-ToolTip. Der Default wird über das entsprechende Command geholt.
        /// </summary>
        [Description("Gibt zurück oder setzt den Text für den FitToMaxPagesAcrossCommand-ToolTip. Der Default wird über das entsprechende Command geholt.")]
        [Category("Evvovik")]
        [Browsable(true)]
        public string FitToMaxPagesAcrossToolTipText
        {
            get { return (string)GetValue(FitToMaxPagesAcrossToolTipTextProperty); }
            set { SetValue(FitToMaxPagesAcrossToolTipTextProperty, value); }
        }

        #region StaticConstructor
        static SiCDocumentViewer()
        {
            // ShowToolBar defaults to true and CurrentDocumentLoadBehavior to FitToPage; only
            // Source has a change callback.
            ShowToolBarProperty = DependencyProperty.Register(nameof(ShowToolBar), typeof(bool), typeof(SiCDocumentViewer), new FrameworkPropertyMetadata(true));
            CurrentDocumentLoadBehaviorProperty = DependencyProperty.Register(nameof(CurrentDocumentLoadBehavior), typeof(SiEDocumentLoadBehavior), typeof(SiCDocumentViewer), new FrameworkPropertyMetadata(SiEDocumentLoadBehavior.FitToPage));
            SourceProperty = DependencyProperty.Register(nameof(Source), typeof(Uri), typeof(SiCDocumentViewer), new FrameworkPropertyMetadata(null, SourcePropertyChanged));

            // Each tooltip default is read once, when the type initializes, from the command's
            // Text, so later changes to that text do not reach these defaults.
            PrintToolTipTextProperty = DependencyProperty.Register(nameof(PrintToolTipText), typeof(string), typeof(SiCDocumentViewer), new FrameworkPropertyMetadata(ApplicationCommands.Print.Text));
            SaveToolTipTextProperty = DependencyProperty.Register(nameof(SaveToolTipText), typeof(string), typeof(SiCDocumentViewer), new FrameworkPropertyMetadata(ApplicationCommands.Save.Text));
            IncreaseZoomToolTipTextProperty = DependencyProperty.Register(nameof(IncreaseZoomToolTipText), typeof(string), typeof(SiCDocumentViewer), new FrameworkPropertyMetadata(NavigationCommands.IncreaseZoom.Text));
            DecreaseZoomToolTipTextProperty = DependencyProperty.Register(nameof(DecreaseZoomToolTipText), typeof(string), typeof(SiCDocumentViewer), new FrameworkPropertyMetadata(NavigationCommands.DecreaseZoom.Text));
            FitToWidthToolTipTextProperty = DependencyProperty.Register(nameof(FitToWidthToolTipText), typeof(string), typeof(SiCDocumentViewer), new FrameworkPropertyMetadata(DocumentViewer.FitToWidthCommand.Text));
            FitToMaxPagesAcrossToolTipTextProperty = DependencyProperty.Register(nameof(FitToMaxPagesAcrossToolTipText), typeof(string), typeof(SiCDocumentViewer), new FrameworkPropertyMetadata(DocumentViewer.FitToMaxPagesAcrossCommand.Text));

            // Makes the control look up a default style keyed on SiCDocumentViewer instead of the
            // base DocumentViewer style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCDocumentViewer), new FrameworkPropertyMetadata(typeof(SiCDocumentViewer)));
            // Only ApplicationCommands.Save is registered for the class; the static handlers cast
            // the sender and forward to the instance overloads.
            CommandManager.RegisterClassCommandBinding(typeof(SiCDocumentViewer), new CommandBinding(ApplicationCommands.Save, CommandExecuted, CommandCanExecute));
        }
        #endregion

        #region Methods
        /// <summary>
        /// For Save, CanExecute is true only when both a Document is shown and a Source is set,
        /// because Save reads its name and extension from Source.
        /// </summary>
        private void CommandCanExecute(CanExecuteRoutedEventArgs args)
        {
            if (args.Command == NavigationCommands.IncreaseZoom)
            {
                args.CanExecute = false;
                return;
            }
            if (args.Command == NavigationCommands.DecreaseZoom)
            {
                args.CanExecute = false;
                return;
            }
            if (args.Command == ApplicationCommands.Save)
            {
                args.CanExecute = ((Document == null || Source == null) ? false : true);
            }
        }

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
            }
        }

        /// <summary>
        /// Writes the displayed Document to a new XPS file chosen by the user; the source file is
        /// only checked for existence, not copied.
        /// </summary>
        private void Save()
        {
            // Example: Source C:\docs\report.xps gives extension .xps, file name report.xps and,
            // being absolute, path C:\docs\report.xps; a relative Source is resolved against the
            // current directory.
            String extension = System.IO.Path.GetExtension(Source.OriginalString);
            String fileName = System.IO.Path.GetFileName(Source.OriginalString);
            String path = Source.IsAbsoluteUri ? Source.LocalPath : System.IO.Path.GetFullPath(Source.OriginalString);

            Microsoft.Win32.SaveFileDialog saveFileDlg = new Microsoft.Win32.SaveFileDialog();
            saveFileDlg.DefaultExt = string.Format("{0}", extension);
            // With extension .xps the filter becomes ".XPS (*.xps) | *.xps"; an extension-less
            // Source yields an empty extension and a filter matching "*".
            saveFileDlg.Filter = string.Format("{0} (*{1}) | *{1}", extension.ToUpper(), extension.ToLower());
            saveFileDlg.FileName = fileName;

            // Nothing is written unless the dialog is confirmed, the source file still exists at
            // the resolved path and a target name is set.
            if (saveFileDlg.ShowDialog() == true && System.IO.File.Exists(path) && !string.IsNullOrEmpty(saveFileDlg.FileName))
            {
                // FileMode.Create truncates an existing target file; the stream, package and
                // XpsDocument are nested so each is disposed even if serialization throws.
                using (FileStream fileStream = new FileStream(saveFileDlg.FileName, FileMode.Create))
                using (System.IO.Packaging.Package package = System.IO.Packaging.Package.Open(fileStream, FileMode.Create))
                using (XpsDocument xpsDoc = new XpsDocument(package, System.IO.Packaging.CompressionOption.Normal))
                {
                DocumentPaginator paginator = Document.DocumentPaginator;
                // Forces pagination to finish before the serializer walks the pages.
                paginator.ComputePageCount();
                System.Windows.Xps.Serialization.XpsSerializationManager serializationMgr = new System.Windows.Xps.Serialization.XpsSerializationManager(new System.Windows.Xps.Serialization.XpsPackagingPolicy(xpsDoc), false);
                serializationMgr.SaveAsXaml(Document.DocumentPaginator);

                // Closing in reverse order of opening flushes the XPS parts into the package
                // before the underlying file stream is closed.
                xpsDoc.Close();
                package.Close();
                fileStream.Close();
                }
            }
        }

        /// <summary>
        /// The base call runs first so the viewer has taken in the new Document before the fit
        /// command is applied; a null Document skips the fit.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if ((e.Property == DocumentProperty) && (Document != null))
            {
                switch (CurrentDocumentLoadBehavior)
                {
                    case SiEDocumentLoadBehavior.FitToPage:
                        // FitToPage is implemented as fitting one page across the view; values
                        // other than FitToPage and FitToWidth keep the current zoom.
                        OnFitToMaxPagesAcrossCommand(1);
                        break;
                    case SiEDocumentLoadBehavior.FitToWidth:
                        OnFitToWidthCommand();
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Class-level handler signature required by CommandBinding; a sender that is not a
        /// SiCDocumentViewer is ignored and CanExecute stays at its default.
        /// </summary>
        private static void CommandCanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            SiCDocumentViewer instance = sender as SiCDocumentViewer;
            if (instance != null)
            {
                instance.CommandCanExecute(args);
            }
        }

        private static void CommandExecuted(object sender, ExecutedRoutedEventArgs args)
        {
            SiCDocumentViewer instance = sender as SiCDocumentViewer;
            if (instance != null)
            {
                instance.CommandExecuted(args);
            }
        }
        #endregion
    }
}
