/*
 * Viewer item for a single page of a shared document. The parent SiCFlowDocumentViewer creates one
 * item per page, setting PageNumber to the zero-based page index and Document to the whole
 * document, and prints through the first item.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Xps.Packaging;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Document and Print come from DocumentViewerBase; the parent viewer uses both.
    /// </summary>
    public class SiCFlowDocumentViewerItem : DocumentViewerBase
    {
        #region DependencyPropertiesCLR

        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt die Seitenzahl, die aus dem FlowDocument angezeigt werden soll.")]
        [Browsable(true)]
        public int PageNumber
        {
            get
            {
                return (int)GetValue(PageNumberProperty);
            }
            set
            {
                SetValue(PageNumberProperty, value);
            }
        }
        /// <summary>
        /// No metadata is given, so PageNumber defaults to 0 and no change callback runs; this
        /// class itself never reads the value.
        /// </summary>
        public static readonly DependencyProperty   PageNumberProperty          = DependencyProperty.Register(
                                                                                                                          "PageNumber"
                                                                                                                        , typeof(int)
                                                                                                                        , typeof(SiCFlowDocumentViewerItem));
        #endregion
        #region Constructor

        static SiCFlowDocumentViewerItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCFlowDocumentViewerItem), new FrameworkPropertyMetadata(typeof(SiCFlowDocumentViewerItem)));
        }
        #endregion
    }
}
