using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using FenraNo.Converter;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Eine abstrakte Klasse, die von Actionsspalten in DataGrid geerbt werden kann.
    /// </summary>
    public abstract class SiCDataGridActionColumn : DataGridColumn, SiISortedCommandParameter
    {
        #region Member

        #region PropertyNames

        /// <summary>
        /// Namenskonstante für die gleichnamige Property.
        /// </summary>
        public const string PropCommand = "Command";

        /// <summary>
        /// Namenskonstante für die gleichnamige Property.
        /// </summary>
        public const string PropIsVisible = "IsVisible";

        /// <summary>
        /// Namenskonstante für die gleichnamige Property.
        /// </summary>
        public const string PropDescription = "Description";

        /// <summary>
        /// Namenskonstante für die gleichnamige Property.
        /// </summary>
        public const string PropContentGeometry = "ContentGeometry";

        /// <summary>
        /// Namenskonstante für die CommandBinding-Property.
        /// </summary>
        public const string PropCommandBinding = "CommandBinding";

        /// <summary>
        /// Namenskonstante für die CommandParameterBinding-Property.
        /// </summary>
        public const string PropCommandParameterBinding = "CommandParameterBinding";

        /// <summary>
        /// Namenskonstante für die HasAdditionalActionOnTheRight-Property.
        /// </summary>
        public const string PropHasAdditionalActionOnTheRight = "HasAdditionalActionOnTheRight";

        /// <summary>
        /// Namenskonstante für die IsVisibleBinding-Property.
        /// </summary>
        public const string PropIsVisibleBinding = "IsVisibleBinding";

        /// <summary>
        /// Namenskonstante für die DescriptionBinding-Property.
        /// </summary>
        public const string PropDescriptionBinding = "DescriptionBinding";

        /// <summary>
        /// Namenskonstante für die ContentGeometryBinding-Property.
        /// </summary>
        public const string PropContentGeometryBinding = "ContentGeometryBinding";

        /// <summary>
        /// Namenskonstante für die HasAdditionalActionOnTheRightBinding-Property.
        /// </summary>
        public const string PropHasAdditionalActionOnTheRightBinding = "HasAdditionalActionOnTheRightBinding";

        #endregion PropertyNames

        /// <summary>
        /// CommandBinding-Wert.
        /// </summary>
        private BindingBase _commandBinding;

        /// <summary>
        /// CommandParameterBinding-Wert.
        /// </summary>
        private BindingBase _commandParameterBinding;

        /// <summary>
        /// IsVisibleBinding-Wert.
        /// </summary>
        private BindingBase _isVisibleBinding;

        /// <summary>
        /// DescriptionBinding-Wert.
        /// </summary>
        private BindingBase _descriptionBinding;

        /// <summary>
        /// Wert von ContentGeometryBinding.
        /// </summary>
        private BindingBase _contentGeometryBinding;

        /// <summary>
        /// Wert von HasAdditionalActionOnTheRightBinding.
        /// </summary>
        private BindingBase _hasAdditionalActionOnTheRightBinding;

        #region Dependency-Properties

        /// <summary>
        /// Identifier für die gleichnamige Property.
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty;

        /// <summary>
        /// Identifier für die gleichnamige Property.
        /// </summary>
        public static readonly DependencyProperty ContentGeometryProperty;

        /// <summary>
        /// Identifier für die gleichnamige Property.
        /// </summary>
        public static readonly DependencyProperty HasAdditionalActionOnTheRightProperty;

        #endregion Dependency-Properties

        #region Getter/Setter

        /// <summary>
        /// Gets or sets the <see cref="BindingBase"/> for the Action Command.
        /// </summary>
        /// <remarks>
        /// This command-property overrides the property Command which is directly set in the Xaml-Scope.
        /// If you want to use a relative binding in the Grid please use this implementation.
        /// </remarks>
		public virtual BindingBase CommandBinding
        {
            get { return this._commandBinding; }
            set
            {
                if (this._commandBinding != value)
                {
                    BindingBase oldBinding = this._commandBinding;
                    this._commandBinding = value;
                    this.OnCommandBindingChanged(oldBinding, this._commandBinding);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="BindingBase"/> for the Command-Parameter.
        /// </summary>
        public virtual BindingBase CommandParameterBinding
        {
            get { return this._commandParameterBinding; }

            set
            {
                if (this._commandParameterBinding != value)
                {
                    BindingBase oldBinding = this._commandParameterBinding;
                    this._commandParameterBinding = value;
                    this.OnCommandParameterBindingChanged(oldBinding, this._commandParameterBinding);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="BindingBase"/> for the Action Visibility.
        /// </summary>
        public virtual BindingBase IsVisibleBinding
        {
            get { return this._isVisibleBinding; }
            set
            {
                if (this._isVisibleBinding != value)
                {
                    BindingBase oldBinding = this._isVisibleBinding;
                    this._isVisibleBinding = value;
                    this.OnIsVisibleBindingChanged(oldBinding, this._isVisibleBinding);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Action Description.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt die Beschreibung der Action, die als ToolTip dargestellt werden soll. Wird von DescriptionBinding überschrieben.")]
        public string Description
        {
            get { return (string)this.GetValue(DescriptionProperty); }
            set { this.SetValue(DescriptionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="BindingBase"/> for the Action Description.
        /// </summary>
        public virtual BindingBase DescriptionBinding
        {
            get { return this._descriptionBinding; }
            set
            {
                if (this._descriptionBinding != value)
                {
                    BindingBase oldBinding = this._descriptionBinding;
                    this._descriptionBinding = value;
                    this.OnDescriptionBindingChanged(oldBinding, this._descriptionBinding);
                }
            }
        }

        /// <summary>
        /// Gets or Sets the <see cref="BindingBase"/> for the <see cref="Geometry"/> used on the content.
        /// </summary>
        public virtual BindingBase ContentGeometryBinding
        {
            get { return this._contentGeometryBinding; }
            set
            {
                if (this._contentGeometryBinding != value)
                {
                    BindingBase oldBinding = this._contentGeometryBinding;
                    this._contentGeometryBinding = value;
                    this.OnContentGeometryBindingChanged(oldBinding, this._contentGeometryBinding);
                }
            }
        }

        /// <summary>
        /// Gets or Sets the <see cref="Geometry"/> used on the content.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt die Geometry, die als Flat-Optik dargestellt werden soll. Diese Geometry wird nur angezeigt wenn die Property Content leer ist. Wird von ContentGeometryBinding überschrieben.")]
        public Geometry ContentGeometry
        {
            get { return (Geometry)this.GetValue(ContentGeometryProperty); }
            set { this.SetValue(ContentGeometryProperty, value); }
        }

        /// <summary>
        /// Gets or Sets the <see cref="BindingBase"/>  of HasAdditionalActionOnTheRight.
        /// </summary>
        public virtual BindingBase HasAdditionalActionOnTheRightBinding
        {
            get { return this._hasAdditionalActionOnTheRightBinding; }
            set
            {
                if (this._hasAdditionalActionOnTheRightBinding != value)
                {
                    BindingBase oldBinding = this._hasAdditionalActionOnTheRightBinding;
                    this._hasAdditionalActionOnTheRightBinding = value;
                    this.OnHasAdditionalActionOnTheRightBindingChanged(oldBinding, this._hasAdditionalActionOnTheRightBinding);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether there is an additional action to the right or not.
        /// </summary>
        [Category("Evvovik")]
        [Description("Gibt einen Wert zurück, der festlegt, ob eine weitere Aktion rechts neben dieser liegt.")]
        [Browsable(true)]
        public bool HasAdditionalActionOnTheRight
        {
            get { return (bool)this.GetValue(HasAdditionalActionOnTheRightProperty); }
            internal set { this.SetValue(HasAdditionalActionOnTheRightProperty, value); }
        }

        #endregion Getter/Setter

        #endregion Member

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCDataGridActionColumn"/> class.
        /// </summary>
        public SiCDataGridActionColumn()
            : base()
        {
            // common
            this.CanUserReorder = true;
            this.CanUserResize = false;
            this.CanUserSort = false;
            this.MinWidth = 48;
            this.MaxWidth = 48;
            this.SetValue(SiCDataGridColumnService.PreventVisualSelectionProperty, true);
        }

        /// <summary>
        /// Statischer Constructor, wird nur bei der ersten Instanzierung einer Instanz aufgerufen.
        /// </summary>
        static SiCDataGridActionColumn()
        {
            DescriptionProperty = DependencyProperty.Register(PropDescription, typeof(string), typeof(SiCDataGridActionColumn));
            ContentGeometryProperty = DependencyProperty.Register(PropContentGeometry, typeof(Geometry), typeof(SiCDataGridActionColumn));
            HasAdditionalActionOnTheRightProperty = DependencyProperty.Register(PropHasAdditionalActionOnTheRight, typeof(bool), typeof(SiCDataGridActionColumn), new FrameworkPropertyMetadata(false));
        }

        #endregion Ctor

        #region Methoden

        /// <summary>
        /// Is invoked when the Binding has changed from a current one or to a new one.
        /// </summary>
        /// <param name="oldBinding">
        /// contains the old Command-Binding or null if there is no old binding.
        /// </param>
        /// <param name="newBinding">
        /// contains the new Command-Binding or null if the Binding was set to null.
        /// </param>
        protected virtual void OnIsVisibleBindingChanged(BindingBase oldBinding, BindingBase newBinding)
        {
            this.NotifyPropertyChanged(PropIsVisibleBinding);
        }

        /// <summary>
        /// Is invoked when the Binding has changed from a current one or to a new one.
        /// </summary>
        /// <param name="oldBinding">
        /// contains the old Command-Binding or null if there is no old binding.
        /// </param>
        /// <param name="newBinding">
        /// contains the new Command-Binding or null if the Binding was set to null.
        /// </param>
        protected virtual void OnCommandBindingChanged(BindingBase oldBinding, BindingBase newBinding)
        {
            this.NotifyPropertyChanged(PropCommandBinding);
        }

        /// <summary>
        /// Is invoked when the Binding has changed from a current one or to a new one.
        /// </summary>
        /// <param name="oldBinding">
        /// contains the old Command-Binding or null if there is no old binding.
        /// </param>
        /// <param name="newBinding">
        /// contains the new Command-Binding or null if the Binding was set to null.
        /// </param>
        protected virtual void OnCommandParameterBindingChanged(BindingBase oldBinding, BindingBase newBinding)
        {
            this.NotifyPropertyChanged(PropCommandParameterBinding);
        }

        /// <summary>
        /// Is invoked when the Binding has changed from a current one or to a new one.
        /// </summary>
        /// <param name="oldBinding">
        /// contains the old Command-Binding or null if there is no old binding.
        /// </param>
        /// <param name="newBinding">
        /// contains the new Command-Binding or null if the Binding was set to null.
        /// </param>
        protected virtual void OnDescriptionBindingChanged(BindingBase oldBinding, BindingBase newBinding)
        {
            this.NotifyPropertyChanged(PropDescriptionBinding);
        }

        /// <summary>
        /// Is invoked when the Binding has changed from a current one or to a new one.
        /// </summary>
        /// <param name="oldBinding">
        /// contains the old Command-Binding or null if there is no old binding.
        /// </param>
        /// <param name="newBinding">
        /// contains the new Command-Binding or null if the Binding was set to null.
        /// </param>
        protected virtual void OnContentGeometryBindingChanged(BindingBase oldBinding, BindingBase newBinding)
        {
            this.NotifyPropertyChanged(PropContentGeometryBinding);
        }

        /// <summary>
        /// Is invoked when the Binding has changed from a current one or to a new one.
        /// </summary>
        /// <param name="oldBinding">
        /// contains the old Command-Binding or null if there is no old binding.
        /// </param>
        /// <param name="newBinding">
        /// contains the new Command-Binding or null if the Binding was set to null.
        /// </param>
        protected virtual void OnHasAdditionalActionOnTheRightBindingChanged(BindingBase oldBinding, BindingBase newBinding)
        {
            this.NotifyPropertyChanged(PropHasAdditionalActionOnTheRightBinding);
        }

        object SiISortedCommandParameter.Header
        {
            get
            {
                return this.Header;
            }
        }

        string SiISortedCommandParameter.SortMemberPath
        {
            get
            {
                return this.SortMemberPath;
            }
        }

        ListSortDirection? SiISortedCommandParameter.SortDirection
        {
            get
            {
                return this.SortDirection;
            }
            set
            {
                this.SortDirection = value;
            }
        }

        #endregion Methoden
    }
}
