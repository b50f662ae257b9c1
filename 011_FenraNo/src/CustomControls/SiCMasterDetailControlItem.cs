/*
 * A ListBoxItem that serves as the container for each entry of SiCMasterDetailControl. It adds a
 * typed DataContext that is mirrored into the inherited FrameworkElement.DataContext, plus
 * dependency properties for a banner and for the selection highlight. The banner and selection
 * properties have no callbacks and no logic in this class; they hold values for bindings and for
 * the style keyed by this type. Two overrides shape interaction: a left mouse press selects the
 * item already in the tunneling phase, and becoming selected scrolls the item into view. The
 * owning control sets DataContext when it prepares the container and resets it to null when the
 * container is cleared.
 */
using FenraNo.CustomControls.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace FenraNo.CustomControls
{
    public class SiCMasterDetailControlItem : ListBoxItem
    {
        /// <summary>
        /// Registered under the name DataContext with this class as owner, separate from
        /// FrameworkElement.DataContextProperty. The CLR wrapper below hides the inherited property
        /// only for references typed as this class.
        /// </summary>
        public static readonly DependencyProperty DataContextProperty;
        public static readonly DependencyProperty IsBannerVisibleProperty;
        public static readonly DependencyProperty IsBannerCheckedProperty;
        public static readonly DependencyProperty IsBannerEnabledProperty;
        public static readonly DependencyProperty BannerDescriptionProperty;
        public static readonly DependencyProperty BannerCheckedDescriptionProperty;
        public static readonly DependencyProperty BannerVerticalAlignmentProperty;
        public static readonly DependencyProperty BannerGeometryProperty;
        public static readonly DependencyProperty BannerCheckedGeometryProperty;
        public static readonly DependencyProperty BannerFlagGeometryProperty;
        public static readonly DependencyProperty BannerCheckedFlagGeometryProperty;
        /// <summary>
        /// Registered under the name SelectionVerticalAlignment, which matches its CLR wrapper
        /// rather than the field name.
        /// </summary>
        public static readonly DependencyProperty SelectionVerticalAlignmentAlignmentProperty;
        /// <summary>
        /// Registered without metadata, so its default is 0.0, the default of double.
        /// </summary>
        public static readonly DependencyProperty SelectionHeightProperty;


        [System.ComponentModel.Description("Gibt zurück oder setzt den DataContext, der vorzugsweise fürs Binding verwendet wird.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        public SiIMasterDetailControlItem DataContext
        {
            get
            {
                return (SiIMasterDetailControlItem)GetValue(DataContextProperty);
            }
            set
            {
                SetValue(DataContextProperty, value);
            }
        }

        /// <summary>
        /// The banner flags default to false, the two descriptions to an empty string and both
        /// alignments to Top. The four geometries and SelectionHeight are registered without
        /// metadata, so they start at null and 0.0.
        /// </summary>
        static SiCMasterDetailControlItem()
        {
            DataContextProperty = DependencyProperty.Register("DataContext", typeof(SiIMasterDetailControlItem), typeof(SiCMasterDetailControlItem), new FrameworkPropertyMetadata(null, DataContextPropertyChanged));
            IsBannerVisibleProperty = DependencyProperty.Register("IsBannerVisible", typeof(bool), typeof(SiCMasterDetailControlItem), new FrameworkPropertyMetadata(false));
            IsBannerCheckedProperty = DependencyProperty.Register("IsBannerChecked", typeof(bool), typeof(SiCMasterDetailControlItem), new FrameworkPropertyMetadata(false));
            IsBannerEnabledProperty = DependencyProperty.Register("IsBannerEnabled", typeof(bool), typeof(SiCMasterDetailControlItem), new FrameworkPropertyMetadata(false));

            BannerDescriptionProperty = DependencyProperty.Register("BannerDescription", typeof(string), typeof(SiCMasterDetailControlItem), new FrameworkPropertyMetadata(string.Empty));
            BannerCheckedDescriptionProperty = DependencyProperty.Register("BannerCheckedDescription", typeof(string), typeof(SiCMasterDetailControlItem), new FrameworkPropertyMetadata(string.Empty));
            BannerVerticalAlignmentProperty = DependencyProperty.Register("BannerVerticalAlignment", typeof(VerticalAlignment), typeof(SiCMasterDetailControlItem), new FrameworkPropertyMetadata(VerticalAlignment.Top));
            BannerGeometryProperty = DependencyProperty.Register("BannerGeometry", typeof(Geometry), typeof(SiCMasterDetailControlItem));
            BannerCheckedGeometryProperty = DependencyProperty.Register("BannerCheckedGeometry", typeof(Geometry), typeof(SiCMasterDetailControlItem));
            BannerFlagGeometryProperty = DependencyProperty.Register("BannerFlagGeometry", typeof(Geometry), typeof(SiCMasterDetailControlItem));
            BannerCheckedFlagGeometryProperty = DependencyProperty.Register("BannerCheckedFlagGeometry", typeof(Geometry), typeof(SiCMasterDetailControlItem));

            //SelectionProperties
            SelectionVerticalAlignmentAlignmentProperty = DependencyProperty.Register("SelectionVerticalAlignment", typeof(VerticalAlignment), typeof(SiCMasterDetailControlItem), new FrameworkPropertyMetadata(VerticalAlignment.Top));
            SelectionHeightProperty = DependencyProperty.Register("SelectionHeight", typeof(double), typeof(SiCMasterDetailControlItem));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCMasterDetailControlItem), new FrameworkPropertyMetadata(typeof(SiCMasterDetailControlItem)));
        }

        /// <summary>
        /// Writes through the ListBoxItem-typed reference, which reaches the inherited DataContext
        /// rather than this class's hiding property, so bindings inside the container resolve
        /// against the same object as the typed property.
        /// </summary>
        private static void DataContextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var SiCMasterDetailControlItem = sender as SiCMasterDetailControlItem;
            var listBoxItem = sender as ListBoxItem;

            if (SiCMasterDetailControlItem != null && listBoxItem != null)
            {
                listBoxItem.DataContext = SiCMasterDetailControlItem.DataContext;
            }
        }

        /// <summary>
        /// A plain wrapper: nothing in this class reacts to changes, so any visible effect comes
        /// from the style or template.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Gibt zurück oder setzt einen Wert, der angibt, ob das Banner angezeigt werden soll True oder nicht False.")]
        [System.ComponentModel.Category("Evvovik")]
        public bool IsBannerVisible
        {
            get
            {
                return (bool)GetValue(IsBannerVisibleProperty);
            }
            set
            {
                SetValue(IsBannerVisibleProperty, value);
            }
        }

        /// <summary>
        /// This class does not couple IsBannerChecked to IsBannerVisible, nor does it choose
        /// between the plain and the checked descriptions and geometries; that choice is left to
        /// the style.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Gibt zurück oder setzt einen Wert, der angibt, ob angezeigt das Banner gecheckt werden soll True oder nicht False.")]
        [System.ComponentModel.Category("Evvovik")]
        public bool IsBannerChecked
        {
            get
            {
                return (bool)GetValue(IsBannerCheckedProperty);
            }
            set
            {
                SetValue(IsBannerCheckedProperty, value);
            }
        }

        /// <summary>
        /// Defaults to false, so an item whose style or bindings never set it has a disabled
        /// banner.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Gibt zurück oder setzt einen Wert, der angibt, ob das Banner Enabled ist True oder disabled ist False.")]
        [System.ComponentModel.Category("Evvovik")]
        public bool IsBannerEnabled
        {
            get
            {
                return (bool)GetValue(IsBannerEnabledProperty);
            }
            set
            {
                SetValue(IsBannerEnabledProperty, value);
            }
        }

        /// <summary>
        /// Defaults to string.Empty rather than null, so text bindings to it get an empty string
        /// when nothing is set.
        /// </summary>
        [System.ComponentModel.Description("Gibt zurück oder setzt die Beschreibung, die auf dem ausgefahrenen Banner steht.")]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Browsable(true)]
        public string BannerDescription
        {
            get
            {
                return (string)GetValue(BannerDescriptionProperty);
            }
            set
            {
                SetValue(BannerDescriptionProperty, value);
            }
        }

        /// <summary>
        /// Pairs with BannerDescription the way the checked geometries pair with the plain ones,
        /// and also defaults to string.Empty.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt zurück oder setzt die Beschreibung, die auf dem ausgefahrenen gecheckten Banner steht.")]
        public string BannerCheckedDescription
        {
            get
            {
                return (string)GetValue(BannerCheckedDescriptionProperty);
            }
            set
            {
                SetValue(BannerCheckedDescriptionProperty, value);
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Gibt zurück oder setzt einen Wert, der die vertikale Ausrichtung des Banners bestimmt.")]
        [System.ComponentModel.Category("Evvovik")]
        public VerticalAlignment BannerVerticalAlignment
        {
            get
            {
                return (VerticalAlignment)GetValue(BannerVerticalAlignmentProperty);
            }
            set
            {
                SetValue(BannerVerticalAlignmentProperty, value);
            }
        }

        /// <summary>
        /// None of the four banner geometries has a registered default, so each stays null until it
        /// is set.
        /// </summary>
        [System.ComponentModel.Description("Gibt zurück oder setzt die Geometry, die links neben dem Text angezeigt wird, wenn das Banner ausgefahren ist.")]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Browsable(true)]
        public Geometry BannerGeometry
        {
            get
            {
                return (Geometry)GetValue(BannerGeometryProperty);
            }
            set
            {
                SetValue(BannerGeometryProperty, value);
            }
        }

        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt zurück oder setzt die Geometry, die links neben dem Text angezeigt wird, wenn das checked Banner ausgefahren ist.")]
        [System.ComponentModel.Browsable(true)]
        public Geometry BannerCheckedGeometry
        {
            get
            {
                return (Geometry)GetValue(BannerCheckedGeometryProperty);
            }
            set
            {
                SetValue(BannerCheckedGeometryProperty, value);
            }
        }

        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt zurück oder setzt die Geometry die angezeigt wird wenn das Banner nicht ausgefahren ist.")]
        [System.ComponentModel.Browsable(true)]
        public Geometry BannerFlagGeometry
        {
            get
            {
                return (Geometry)GetValue(BannerFlagGeometryProperty);
            }
            set
            {
                SetValue(BannerFlagGeometryProperty, value);
            }
        }

        /// <summary>
        /// The checked counterpart of BannerFlagGeometry, also null until set.
        /// </summary>
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt zurück oder setzt die Geometry die angezeigt wird wenn das Banner nicht ausgefahren ist.")]
        [System.ComponentModel.Browsable(true)]
        public Geometry BannerCheckedFlagGeometry
        {
            get
            {
                return (Geometry)GetValue(BannerCheckedFlagGeometryProperty);
            }
            set
            {
                SetValue(BannerCheckedFlagGeometryProperty, value);
            }
        }


        /// <summary>
        /// Reads and writes SelectionVerticalAlignmentAlignmentProperty, whose default is Top.
        /// </summary>
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Gibt zurück oder setzt einen Wert, der die vertikale Ausrichtung des Selektion bestimmt.")]
        public VerticalAlignment SelectionVerticalAlignment
        {
            get
            {
                return (VerticalAlignment)GetValue(SelectionVerticalAlignmentAlignmentProperty);
            }
            set
            {
                SetValue(SelectionVerticalAlignmentAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Starts at 0.0 because the property was registered without metadata.
        /// </summary>
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt zurück oder setzt die Höhe der Selektion")]
        [System.ComponentModel.Browsable(true)]
        public Double SelectionHeight
        {
            get
            {
                return (Double)GetValue(SelectionHeightProperty);
            }
            set
            {
                SetValue(SelectionHeightProperty, value);
            }
        }

        public SiCMasterDetailControlItem() : this(null)
        {

        }

        /// <summary>
        /// A null context leaves DataContext at its default; the owning control's
        /// PrepareContainerForItemOverride or a later assignment supplies it.
        /// </summary>
        public SiCMasterDetailControlItem(SiIMasterDetailControlItem masterEditorItemContext)
        {
            if (masterEditorItemContext != null)
            {
                DataContext = masterEditorItemContext;
            }
        }


        /// <summary>
        /// Selects the item in the tunneling preview phase, before child elements of the template
        /// can handle the bubbling mouse-down and keep it from the ListBoxItem, so a click on an
        /// embedded control still selects the entry. SetCurrentValue keeps any binding on
        /// IsSelected. The event is not marked handled, so normal mouse processing continues, and
        /// pressing an item that is already selected writes true again without a change.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);

            SetCurrentValue(SiCMasterDetailControlItem.IsSelectedProperty, true);
        }


        /// <summary>
        /// Scrolls the item into view after the base handling whenever it becomes selected, whether
        /// by mouse, keyboard or code.
        /// </summary>
        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);

            BringIntoView();
        }

    }
}
