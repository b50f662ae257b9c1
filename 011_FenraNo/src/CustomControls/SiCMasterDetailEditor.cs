using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Threading;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// A <see cref="Control"/> class which is enhanced by a master-detail editor functionality.
    /// </summary>
    [TemplatePart(Name = "PART_Detail", Type = typeof(SiCMasterDetailControl))]
    [TemplatePart(Name = "PART_DetailContent", Type = typeof(Control))]
    [TemplatePart(Name = "PART_Master", Type = typeof(SiCMasterDetailControl))]
    public class SiCMasterDetailEditor : Control
    {
        #region members

        // Member which know the currently instantiated master and detail control which refer to its ControlTemplate's specified elements.
        private SiCMasterDetailControl _masterControl;
        private SiCMasterDetailControl _detailControl;
        private Control _detailViewboxContent;

        #endregion members

        #region properties

        #region DataContextProperty

        /// <summary>
        /// <see cref="DependencyProperty"/> which specifies the <see cref="SiIMasterDetailEditor"/> to be the current data context property.
        /// </summary>
        public static readonly DependencyProperty DataContextProperty =
			DependencyProperty.Register("DataContext", typeof(SiIMasterDetailEditor), typeof(SiCMasterDetailEditor),
				new FrameworkPropertyMetadata(null, DataContextPropertyChanged));

		/// <summary>
        /// Gibt zurück oder setzt den DataContext, der vorzugsweise fürs Binding verwendet wird.
		/// </summary>
		[Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt den DataContext, der vorzugsweise fürs Binding verwendet wird.")]
        public new SiIMasterDetailEditor DataContext
		{
			get { return (SiIMasterDetailEditor)GetValue(DataContextProperty); }
			set { SetValue(DataContextProperty, value); }
		}

		private static void DataContextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			var editor = sender as SiCMasterDetailEditor;
			var listBox = sender as ListBox;

			if (editor != null && listBox != null)
			{
				listBox.DataContext = editor.DataContext;
			}
		}

		#endregion DataContextProperty

		#region Title

		/// <summary>
		/// <see cref="DependencyProperty"/> which specifies a string which will be shown in the editor.
		/// </summary>
		public static readonly DependencyProperty TitleProperty =
			DependencyProperty.Register("Title", typeof(string), typeof(SiCMasterDetailEditor),
				new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
		/// Gibt zurück oder setzt den angezeigten Titel des SiCMasterDetailEditors.
		/// </summary>
		[Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt den angezeigten Titel des SiCMasterDetailEditors.")]
        public string Title
		{
			get { return (string)GetValue(TitleProperty); }
			set { SetValue(TitleProperty, value); }
		}
        #endregion Title

        #region IsMasterCollapsible

        /// <summary>
        /// <see cref="DependencyProperty"/> which specifies wether the master area can be collapsed or not.
        /// </summary>
        public static readonly DependencyProperty IsMasterCollapsibleProperty =
			DependencyProperty.Register("IsMasterCollapsible", typeof(bool), typeof(SiCMasterDetailEditor),
				new FrameworkPropertyMetadata(true));

        /// <summary>
		/// Gibt zurück oder setzt einen Wert, der angibt, ob der Master zugeklappt werden kann <see langword="True" /> oder nicht <see langword="False" />.Es wird dann der entsprechende ExpandButton angezeigt <see langword="True" /> oder eben nicht <see langword="False" />.
		/// </summary>
		[Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert, der angibt, ob der Master zugeklappt werden kann True oder nicht False." +
            "Es wird dann der entsprechende ExpandButton angezeigt True oder eben nicht False.")]
        public bool IsMasterCollapsible
		{
			get { return (bool)GetValue(IsMasterCollapsibleProperty); }
			set { SetValue(IsMasterCollapsibleProperty, value); }
		}
        #endregion IsMasterCollapsible

        #region IsDetailCollapsible

        /// <summary>
        /// <see cref="DependencyProperty"/> which specifies wether the detail area can be collapsed or not.
        /// </summary>
        public static readonly DependencyProperty IsDetailCollapsibleProperty =
			DependencyProperty.Register("IsDetailCollapsible", typeof(bool), typeof(SiCMasterDetailEditor),
				new FrameworkPropertyMetadata(true));

        /// <summary>
		/// Gibt zurück oder setzt einen Wert, der angibt, ob der Detail zugeklappt werden kann <see langword="True" /> oder nicht <see langword="False" />.Es wird dann der entsprechende ExpandButton angezeigt <see langword="True" /> oder eben nicht <see langword="False" />.
		/// </summary>
		[Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert, der angibt, ob der Detail zugeklappt werden kann True oder nicht False." +
            "Es wird dann der entsprechende ExpandButton angezeigt True oder eben nicht False.")]
        public bool IsDetailCollapsible
		{
			get { return (bool)GetValue(IsDetailCollapsibleProperty); }
			set { SetValue(IsDetailCollapsibleProperty, value); }
		}
        #endregion IsDetailCollapsible

        #region ShowMasters

        /// <summary>
        /// <see cref="DependencyProperty"/> which specifies wether to show the masters or not. Default is "<see langword="true"/>"
        /// </summary>
        public static readonly DependencyProperty ShowMastersProperty =
			DependencyProperty.Register("ShowMasters", typeof(bool), typeof(SiCMasterDetailEditor),
				new FrameworkPropertyMetadata(true));

        /// <summary>
		/// Gibt zurück oder setzt einen Wert, der angibt, ob der Master angezeigt werden soll. Der
        ///  Default ist <see langword="true" />.
		/// </summary>
		[Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert, der angibt, ob der Master angezeigt werden soll. Der" +
            " Default ist true.")]
        public bool ShowMasters
		{
			get { return (bool)GetValue(ShowMastersProperty); }
			set { SetValue(ShowMastersProperty, value); }
		}
        #endregion ShowMasters

        #region ShowDetails

        /// <summary>
        /// <see cref="DependencyProperty"/> which specifies wether to show the details or not. Default is "<see langword="true"/>"
        /// </summary>
        public static readonly DependencyProperty ShowDetailsProperty =
			DependencyProperty.Register("ShowDetails", typeof(bool), typeof(SiCMasterDetailEditor),
				new FrameworkPropertyMetadata(true));

        /// <summary>
		/// Gibt zurück oder setzt einen Wert, der angibt, ob die Details angezeigt werden sollen. Der
        ///  Default ist <see langword="true" />.
		/// </summary>
		[Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert, der angibt, ob die Details angezeigt werden sollen. Der" +
            " Default ist true.")]
        public bool ShowDetails
		{
			get { return (bool)GetValue(ShowDetailsProperty); }
			set { SetValue(ShowDetailsProperty, value); }
		}
        #endregion ShowDetails

        #region CurrentMasterControlDataContextProperty

        /// <summary>
        /// <see cref="DependencyProperty"/> which specifies the current data context property fot the master control.
        /// </summary>
        public static readonly DependencyProperty CurrentMasterControlDataContextProperty =
			DependencyProperty.Register("CurrentMasterControlDataContext", typeof(object), typeof(SiCMasterDetailEditor),
				new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gibt zurück oder setzt den DataContext für den Master. 
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt den DataContext für den Master. ")]
        public object CurrentMasterControlDataContext
		{
			get { return GetValue(CurrentMasterControlDataContextProperty); }
			set { SetValue(CurrentMasterControlDataContextProperty, value); }
		}
        #endregion CurrentMasterControlDataContextProperty

        #region CurrentDetailControlDataContextProperty

        /// <summary>
        /// <see cref="DependencyProperty"/> which specifies the current data context property fot the detail control.
        /// </summary>
        public static readonly DependencyProperty CurrentDetailControlDataContextProperty =
			DependencyProperty.Register("CurrentDetailControlDataContext", typeof(object), typeof(SiCMasterDetailEditor),
				new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gibt zurück oder setzt den DataContext für den Detail. 
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt den DataContext für den Detail. ")]
        public object CurrentDetailControlDataContext
		{
			get { return GetValue(CurrentDetailControlDataContextProperty); }
			set { SetValue(CurrentDetailControlDataContextProperty, value); }
		}
        #endregion CurrentDetailControlDataContextProperty

        #region MasterItemTemplateSelector

        /// <summary>
        /// <see cref="DependencyProperty"/> which specifies a template selector which specifies all templates for the master items.
        /// </summary>
        public static readonly DependencyProperty MasterItemTemplateSelectorProperty =
			DependencyProperty.Register("MasterItemTemplateSelector", typeof(DataTemplateSelector), typeof(SiCMasterDetailEditor),
				new FrameworkPropertyMetadata(null));

        /// <summary>
		/// Gibt zurück oder setzt einen TemplateSelector für alle Master-Items.
		/// </summary>
		[Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen TemplateSelector für alle Master-Items.")]
        public DataTemplateSelector MasterItemTemplateSelector
		{
			get { return (DataTemplateSelector)GetValue(MasterItemTemplateSelectorProperty); }
			set { SetValue(MasterItemTemplateSelectorProperty, value); }
		}
        #endregion MasterItemTemplateSelector

        #region DetailItemTemplateSelector

        /// <summary>
        /// <see cref="DependencyProperty"/> which specifies a template selector which specifies all templates for the detail items.
        /// </summary>
        public static readonly DependencyProperty DetailItemTemplateSelectorProperty =
			DependencyProperty.Register("DetailItemTemplateSelector", typeof(DataTemplateSelector), typeof(SiCMasterDetailEditor),
				new FrameworkPropertyMetadata(null));

        /// <summary>
		/// Gibt zurück oder setzt einen TemplateSelector für alle Detail-Items.
		/// </summary>
		[Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen TemplateSelector für alle Master-Items.")]
        public DataTemplateSelector DetailItemTemplateSelector
		{
			get { return (DataTemplateSelector)GetValue(DetailItemTemplateSelectorProperty); }
			set { SetValue(DetailItemTemplateSelectorProperty, value); }
		}
        #endregion DetailItemTemplateSelector

        #region DetailStyleResourceKey

        /// <summary>
        /// <see cref="DependencyProperty"/> which specifies the style key for the selected detail item visual content.
        /// </summary>
        public static readonly DependencyProperty DetailStyleResourceKeyProperty =
			DependencyProperty.Register("DetailStyleResourceKey", typeof(ComponentResourceKey), typeof(SiCMasterDetailEditor),
				new FrameworkPropertyMetadata(null, DetailStyleResourceKeyPropertyChanged));

        /// <summary>
		/// Gibt zurück oder setzt einen ComponentResourceKey für die Anzeige eine visuellen Repräsentation des selektierten Detail-Elementes.
		/// </summary>
		[Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen ComponentResourceKey für die Anzeige eine visuellen Repräsentation" +
            " des selektierten Detail-Elementes.")]
        public ComponentResourceKey DetailStyleResourceKey
		{
			get { return (ComponentResourceKey)GetValue(DetailStyleResourceKeyProperty); }
			set { SetValue(DetailStyleResourceKeyProperty, value); }
		}

		private static void DetailStyleResourceKeyPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			var editor = sender as SiCMasterDetailEditor;

			if (editor != null && editor._detailViewboxContent != null)
			{
				editor._detailViewboxContent.Style = args.NewValue != null ? editor.TryFindResource(args.NewValue) as Style : null;
			}
		}
        #endregion DetailStyleResourceKey

        #region PreviewKeyDownCommandProperty

        /// <summary>
        /// <see cref="DependencyProperty"/> which specifies a command which is called when a keyboard button has been pressed.
        /// </summary>
        public static readonly DependencyProperty PreviewKeyDownCommandProperty =
			DependencyProperty.Register("PreviewKeyDownCommand", typeof(ICommand), typeof(SiCMasterDetailEditor),
				new FrameworkPropertyMetadata(null));

        /// <summary>
		/// Gibt zurück oder setzt ein Command, dass gefeuert wird, sobald die Tastatur bedient wird.
		/// </summary>
		[Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt ein Command, dass gefeuert wird, sobald die Tastatur bedient wird.")]
        public ICommand PreviewKeyDownCommand
		{
			get { return (ICommand)GetValue(PreviewKeyDownCommandProperty); }
			set { SetValue(PreviewKeyDownCommandProperty, value); }
		}
        #endregion PreviewKeyDownCommandProperty

        #region SetFocusSwitch

        /// <summary>
        /// <see cref="DependencyProperty"/> which allows to specify whether to focus the editor control or not.
        /// <remarks>At least this property changes, the <see cref="Control.Focus"/> will be invoked.</remarks>
        /// </summary>
        public static readonly DependencyProperty SetFocusSwitchProperty =
            DependencyProperty.Register("SetFocusSwitch", typeof(bool), typeof(SiCMasterDetailEditor),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, SetFocusSwitchPropertyChanged));

        /// <summary>
		/// Gibt zurück oder setzt einen Wert, der wie ein Tastschalter zu bedienen ist. Ein Setzen der Property auf <see langword="True"/> bewirkt die Ausführung der Funktion Focus.
		/// </summary>
		[Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert, der wie ein Tastschalter zu bedienen ist. Ein Setzen der Property auf True bewirkt die Ausführung der Funktion Focus.")]
        public bool SetFocusSwitch
		{
			get { return (bool)GetValue(SetFocusSwitchProperty); }
			set { SetValue(SetFocusSwitchProperty, value); }
		}

        private static void SetFocusSwitchPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var element = sender as SiCMasterDetailEditor;
            if (element != null && args.NewValue != null && ((bool)args.NewValue))
            {
                element.Focus();
                element.Dispatcher.BeginInvoke((Action)(() =>
                {
                    element.SetCurrentValue(SetFocusSwitchProperty, false);
                }), DispatcherPriority.Send);
            }
        }
        #endregion SetFocusSwitch

        #endregion properties

        #region ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCMasterDetailEditor"/> class.
        /// </summary>
        public SiCMasterDetailEditor() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCMasterDetailEditor"/> class.
        /// </summary>
        /// <param name="masterDetailEditorContext">The context of type <see cref="SiIMasterDetailEditor"/> which will correspond to the current <see cref="SiCMasterDetailEditor"/>'s DataContext</param>
        public SiCMasterDetailEditor(SiIMasterDetailEditor masterDetailEditorContext = null)
		{
			if (masterDetailEditorContext != null)
			{
				DataContext = masterDetailEditorContext;
			}

			Loaded += SiCMasterDetailEditor_Loaded;
        }

        // Focus the editor once it is loaded, so that the focused behavior is already shown when it appears.
        private void SiCMasterDetailEditor_Loaded(object sender, RoutedEventArgs e)
        {
            Focus();
        }
        #endregion ctors

        #region base overrides

        /// <summary>
        /// Performs the static initialization tasks for this class.
        /// </summary>
        static SiCMasterDetailEditor()
		{
			// Set the DefaultStyleKey to the id of this control in the respective Generic.xaml.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCMasterDetailEditor),
				new FrameworkPropertyMetadata(typeof(SiCMasterDetailEditor)));
		}

		/// <summary>
		/// Builds the visual tree for the <see cref="SiCMasterDetailEditor"/> when the template's
		/// root is expanded.
		/// </summary>
		public override void OnApplyTemplate()
		{
			// Call the base behavior of OnApplyTemplate.
			base.OnApplyTemplate();

			// Get the instances of the SiCMasterDetailControls and the Control
			// which refers to its ControlTemplate.
			_masterControl = GetTemplateChild("PART_Master") as SiCMasterDetailControl;
			_detailControl = GetTemplateChild("PART_Detail") as SiCMasterDetailControl;
			_detailViewboxContent = GetTemplateChild("PART_DetailContent") as Control;

			// Apply a detail style key that was set before the template was available.
			if (_detailViewboxContent != null && DetailStyleResourceKey != null)
			{
				_detailViewboxContent.Style = TryFindResource(DetailStyleResourceKey) as Style;
			}
		}

		/// <inheritdoc />
		protected override void OnPreviewKeyDown(KeyEventArgs e)
		{
			// Call the original implementation.
			base.OnPreviewKeyDown(e);

			// If a PreviewKeyDownCommand is defined and can be executed, execute it.
			if (PreviewKeyDownCommand != null && PreviewKeyDownCommand.CanExecute(e))
			{
				PreviewKeyDownCommand.Execute(e);
			}
		}

		/// <inheritdoc />
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return base.OnCreateAutomationPeer();
		}
		#endregion base overrides

	} // SiCMasterDetailEditor
}
