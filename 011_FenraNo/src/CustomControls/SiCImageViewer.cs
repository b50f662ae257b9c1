/*
 * Shows an ImageSource and answers three routed commands through class-wide bindings: the static
 * handlers check that the sender is a viewer and pass the arguments on to its instance handlers.
 * The zoom commands always report that they cannot run and do nothing here, so any zoom behaviour
 * has to come from the control template. Save can run only when Source is a BitmapImage with a
 * UriSource. It then asks for a target file, decodes the original image again, and writes every
 * frame back with an encoder of the same container format. OnApplyTemplate looks up the image part
 * of the template.
 */
using Microsoft.Win32;
using FenraNo.CustomControls.Primitives;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.ComponentModel;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents the <see cref="SiCImageViewer"/> control that displays an image in a control with simple pan and zoom functionality.
    /// </summary>
    [TemplatePart(Name = TemplatePartNameImageContent, Type = typeof(SiCImage))]
    public class SiCImageViewer : Control
    {
        #region private members
        private const string TemplatePartNameImageContent = "PART_ImageContent";
        private SiCImage _imageContent;
        #endregion

        #region Dependency properties
        /// <summary>
        /// Identifies the <see cref="SiCImageViewer.Source"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source",
                                                                                               typeof(ImageSource),
                                                                                               typeof(SiCImageViewer));

        /// <summary>
        /// Gets or sets the image source of the <see cref="SiCImageViewer"/>.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.Description("Gibt oder setzt die Bild-Source.")]
        [Category("Evvovik")]
        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }
        #endregion

        #region 
        /// <summary>
        /// Identifies the <see cref="ShowToolBar"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowToolBarProperty = DependencyProperty.Register("ShowToolBar", typeof(bool), typeof(SiCImageViewer), new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Gets or sets whether the <see cref="SiCImageViewer"/> shows its ToolBar.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [System.ComponentModel.Description("Gibt zurück oder setzt einen Wert, der festlegt ob die entsprechende ToolBar angezeigt werden soll. Der Default ist True.")]
        public bool ShowToolBar
        {
            get { return (bool)GetValue(ShowToolBarProperty); }
            set { SetValue(ShowToolBarProperty, value); }
        }
        #endregion     

        #region public methods
        static SiCImageViewer()
        {
            // Points the default style key at this type, so the theme style defined for
            // SiCImageViewer is used instead of the plain Control style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCImageViewer), new FrameworkPropertyMetadata(typeof(SiCImageViewer)));
           
            // Class command bindings apply to every instance without per-instance setup. The
            // static overloads match the CommandBinding delegate signature and forward to the
            // private instance methods of the same name.
            CommandManager.RegisterClassCommandBinding(typeof(SiCImageViewer), new CommandBinding(NavigationCommands.IncreaseZoom, CommandExecuted, CommandCanExecute));
            CommandManager.RegisterClassCommandBinding(typeof(SiCImageViewer), new CommandBinding(NavigationCommands.DecreaseZoom, CommandExecuted, CommandCanExecute));
            
            CommandManager.RegisterClassCommandBinding(typeof(SiCImageViewer), new CommandBinding(ApplicationCommands.Save, CommandExecuted, CommandCanExecute));
        }

        private void CommandCanExecute(CanExecuteRoutedEventArgs args)
        {
            if (args.Command == NavigationCommands.IncreaseZoom)
            {
                args.CanExecute = false; // We define how to zoom in our case in the ControlTemplate          
            }
            else if (args.Command == NavigationCommands.DecreaseZoom)
            {
                args.CanExecute = false; // We define how to zoom out in our case in the ControlTemplate 
            }
            else if (args.Command == ApplicationCommands.Save)
            {
                // If Source is not a BitmapImage, CanExecute stays at its default of false. A
                // DrawingImage, or a bitmap built without a Uri, therefore keeps Save disabled.
                if ((Source as BitmapImage) != null)
                {
                    args.CanExecute = (Source as BitmapImage).UriSource != null; // We only save a file if we have loaded one (or at least provided a path for the current image)
                }
            }
        }

        private void CommandExecuted(ExecutedRoutedEventArgs args)
        {
            if (args.Command == NavigationCommands.IncreaseZoom)
            {
                return; // We define how to zoom in our case in the ControlTemplate                                                          
            }
            else if (args.Command == NavigationCommands.DecreaseZoom)
            {
                return; // We define how to zoom out in our case in the ControlTemplate 
            }
            else if (args.Command == ApplicationCommands.Save)
            {
                Save();
            }
        }
        
        private void Save()
        {
            // Save is reached only after CommandCanExecute has allowed it, so this cast yields a
            // BitmapImage whose UriSource is set. The variable holds the image, not a path string.
            var path = (Source as BitmapImage);

            // Example: OriginalString "images/photo.PNG" gives Extension ".PNG" and File
            // "photo.PNG". The filter then reads ".PNG (*.png) | *.png" and the dialog suggests
            // "photo.PNG".
            string Extension = System.IO.Path.GetExtension(path.UriSource.OriginalString);
            string File = System.IO.Path.GetFileName(path.UriSource.OriginalString);
            string FullPath = path.UriSource.IsAbsoluteUri ? path.UriSource.OriginalString : System.IO.Path.GetFullPath(path.UriSource.OriginalString);

            var Dialog = new Microsoft.Win32.SaveFileDialog()
            {
                DefaultExt = String.Format("{0}", Extension),
                Filter = String.Format("{0} (*{1}) | *{1}", Extension.ToUpper(), Extension.ToLower()),
                FileName = File,
            };

            // ShowDialog returns a nullable bool, so comparing with true treats both false and
            // null as a cancel, and nothing is written in either case.
            if (Dialog.ShowDialog() == true)
            {
                // FileMode.Create replaces an existing file of that name. The file is created
                // before it is known whether a decoder can be built.
                var SaveStream = new FileStream(Dialog.FileName, FileMode.Create);
                try
                {
                BitmapDecoder ImageDecoder = null;

                // StreamSource takes precedence over UriSource when both are set. Decoding again
                // with PreservePixelFormat works from the original encoded data rather than from
                // the displayed bitmap.
                if (path.StreamSource != null)
                {
                    ImageDecoder = BitmapDecoder.Create(path.StreamSource, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
                }
                else if (path.UriSource != null)
                {
                    ImageDecoder = BitmapDecoder.Create(path.UriSource, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
                }
                if (ImageDecoder != null && ImageDecoder.CodecInfo != null)
                {
                    // The encoder uses the decoder's container format, so the file keeps the
                    // original format, and copying every frame keeps all images of a multi-frame
                    // file.
                    BitmapEncoder ImageEncoder = BitmapEncoder.Create(ImageDecoder.CodecInfo.ContainerFormat);
                    foreach (var x in ImageDecoder.Frames)
                    {
                        ImageEncoder.Frames.Add(BitmapFrame.Create(x));
                    }
                    ImageEncoder.Save(SaveStream);
                }
                
                }
                finally
                {
                // The stream is closed whether or not anything was encoded. When no decoder or
                // codec info was available, the new file stays empty.
                SaveStream.Close();
                }
            }
        }
        #endregion

        #region Overrides
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The as-cast leaves the field null when the template has no part with this name or
            // the part is not a SiCImage.
            _imageContent = GetTemplateChild(TemplatePartNameImageContent) as SiCImage;
        }

        private static void CommandCanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            // The sender is the element the class binding is attached to. Any other sender is
            // ignored and the arguments are left untouched.
            SiCImageViewer navigationViewerWpf = sender as SiCImageViewer;
            if (navigationViewerWpf != null)
            {
                navigationViewerWpf.CommandCanExecute(args);
            }
        }

        private static void CommandExecuted(object sender, ExecutedRoutedEventArgs args)
        {
            SiCImageViewer navigationViewerWpf = sender as SiCImageViewer;
            if (navigationViewerWpf != null)
            {
                navigationViewerWpf.CommandExecuted(args);
            }
        }
        #endregion
    }
}
