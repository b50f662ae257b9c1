namespace FenraNo.CustomControls
{
  using FenraNo.Converter;
  using PritaTia.Enumerations;
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.ComponentModel;
  using System.IO;
  using System.Linq;
  using System.Reflection;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Controls.Primitives;
  using System.Windows.Data;
  using System.Windows.Input;
  using System.Windows.Media;
  using System.Xml.Serialization;

  /// <summary>
  ///   Class SiCDataGrid
  /// </summary>
  public class SiCDataGrid : DataGrid
  {
    #region Fields

    /// <summary>
    ///   The is one click edit property
    /// </summary>
    public static readonly DependencyProperty IsOneClickEditProperty =
      DependencyProperty.Register(
        "IsOneClickEdit",
        typeof ( bool ),
        typeof ( SiCDataGrid ),
        new FrameworkPropertyMetadata(false));

    /// <summary>
    ///   The group style property
    /// </summary>
    public static readonly DependencyProperty GroupStyleWrapperProperty =
      DependencyProperty.Register(
        "GroupStyleWrapper",
        typeof ( ObservableCollection<GroupStyle> ),
        typeof ( SiCDataGrid ),
        new PropertyMetadata(new ObservableCollection<GroupStyle>()));

    /// <summary>
    ///   The prevent double click on last column property
    /// </summary>
    public static readonly DependencyProperty PreventDoubleClickOnLastColumnProperty =
      DependencyProperty.RegisterAttached(
        "PreventDoubleClickOnLastColumn",
        typeof ( bool ),
        typeof ( SiCDataGrid ),
        new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits));

    /// <summary>
    ///   The column name property
    /// </summary>
    public static readonly DependencyProperty ColumnNameProperty = DependencyProperty.RegisterAttached(
      "ColumnName",
      typeof ( string ),
      typeof ( DataGridColumn ),
      new FrameworkPropertyMetadata(string.Empty));

    /// <summary>
    ///   The save grid settings property
    /// </summary>
    public static readonly DependencyProperty SaveGridSettingsProperty =
      DependencyProperty.Register(
        "SaveGridSettings",
        typeof ( bool ),
        typeof ( SiCDataGrid ),
        new FrameworkPropertyMetadata(false));

    /// <summary>
    ///   The column info property
    /// </summary>
    public static readonly DependencyProperty ColumnInfoProperty =
      DependencyProperty.Register(
        "ColumnInfo",
        typeof ( ObservableCollection<ColumnInfo> ),
        typeof ( SiCDataGrid ),
        new FrameworkPropertyMetadata(
          null,
          FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
          ColumnInfoChangedCallback));

    /// <summary>
    ///   The config helper property
    /// </summary>
    public static readonly DependencyProperty ConfigHelperProperty =
      DependencyProperty.Register(
        "ConfigHelper",
        typeof ( SiIConfigurationHelper ),
        typeof ( SiCDataGrid ),
        new FrameworkPropertyMetadata(null));

    /// <summary>
    ///   The can commit edit property
    /// </summary>
    public static readonly DependencyProperty CanCommitEditProperty =
      DependencyProperty.Register(
        "CanCommitEdit",
        typeof ( bool ),
        typeof ( SiCDataGrid ),
        new FrameworkPropertyMetadata(true));

    /// <summary>
    ///   The activate row edit mode property
    /// </summary>
    public static readonly DependencyProperty ActivateRowEditModeProperty =
      DependencyProperty.Register(
        "ActivateRowEditMode",
        typeof ( bool ),
        typeof ( SiCDataGrid ),
        new FrameworkPropertyMetadata(false, ActivateRowEditModePropertyChanged, ActivateRowEditModeCoerceValue));

    /// <summary>
    /// The is selection visible property
    /// </summary>
    public static readonly DependencyProperty IsSelectionVisibleProperty = DependencyProperty.Register(
      "IsSelectionVisible", typeof ( bool ), typeof ( SiCDataGrid ), new FrameworkPropertyMetadata(true));

    /// <summary>
    ///   The active saving grids
    /// </summary>
    [NonSerialized]
    private static HashSet<string> _activeSavingGrids = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    ///   The column headers presenter
    /// </summary>
    [NonSerialized]
    private SiCDataGridColumnHeadersPresenter _columnHeadersPresenter;

    /// <summary>
    /// Whether the column info is currently being updated from the columns
    /// </summary>
    private bool _updatingColumnInfo;

    /// <summary>
    ///   The is ColumnInfo initialized
    /// </summary>
    [NonSerialized]
    private bool _isColumnInfoInitialized;

    /// <summary>
    /// The _edit row
    /// </summary>
    private DataGridRow _editRow;
    #endregion

    #region Properties

    /// <summary>
    ///   Gets or sets the column headers presenter.
    /// </summary>
    /// <value>The column headers presenter.</value>
    internal SiCDataGridColumnHeadersPresenter ColumnHeadersPresenter
    {
      get
      {
        return _columnHeadersPresenter;
      }

      set
      {
        _columnHeadersPresenter = value;
      }
    }

    /// <summary>
    ///   Gets or sets a value indicating whether [is one click edit].
    /// </summary>
    /// <value><c>true</c> if [is one click edit]; otherwise, <c>false</c>.</value>
    [Description(
      "Gibt zurück oder setzt einen Wert, der festlegt, ob eine Zelle bei einem einzelnen Klick in den Editiermodus geht."
      )]
    [Category("Evvovik")]
    [Browsable(true)]
    public bool IsOneClickEdit
    {
      get
      {
        return (bool)GetValue(IsOneClickEditProperty);
      }

      set
      {
        SetValue(IsOneClickEditProperty, value);
      }
    }

    /// <summary>
    ///   Gets or sets the group style.
    /// </summary>
    /// <value>The group style.</value>
    [Description(
      "Diese Property dient als quasi Wrapper der eigentlichen GroupStyle-Property. Sobald Items in das DataGrid geladen wurden wird der hier als Wrapper definierte GroupStyle als richtiger GroupStyle gesetzt. "
      )]
    [Browsable(true)]
    [Category("Evvovik")]
    public ObservableCollection<GroupStyle> GroupStyleWrapper
    {
      get
      {
        return (ObservableCollection<GroupStyle>)GetValue(GroupStyleWrapperProperty);
      }

      set
      {
        SetValue(GroupStyleWrapperProperty, value);
      }
    }

    /// <summary>
    ///   Liefert den Wert für die angehängte Eigenschaft
    ///   <see
    ///     cref="PreventDoubleClickOnLastColumnProperty" />
    ///   zurück.
    /// </summary>
    /// <param name="obj">
    ///   The object to which the property value is read from.
    /// </param>
    /// <returns>
    ///   ein Wert, der festlegt, ob die letzte sichtbare Spalte des <see cref="SiCDataGrid" /> per Doppelklick
    ///   minimiert werden kann False oder nicht True.
    /// </returns>
    [Category("Evvovik")]
    [Description("Gibt einen Wert zurück, der festlegt, ob die letzte sichtbare Spalte des SiCDataGrids per Doppelklick minimiert werden kann False oder nicht True.")
    ]
    [AttachedPropertyBrowsableForType(typeof ( SiCDataGrid ))]
    [AttachedPropertyBrowsableForType(typeof ( SiCDataGridColumnHeader ))]
    public static bool GetPreventDoubleClickOnLastColumn(DependencyObject obj)
    {
      return (bool)obj.GetValue(PreventDoubleClickOnLastColumnProperty);
    }

    /// <summary>
    ///   Legt den angehängte Eigenschaft
    ///   <see
    ///     cref="PreventDoubleClickOnLastColumnProperty" />
    ///   fest.
    /// </summary>
    /// <param name="obj">
    ///   The object to which the property value is written to.
    /// </param>
    /// <param name="value">
    ///   The new value of the attached property.
    /// </param>
    public static void SetPreventDoubleClickOnLastColumn(DependencyObject obj, bool value)
    {
      obj.SetValue(PreventDoubleClickOnLastColumnProperty, value);
    }

    /// <summary>
    ///   Gibt den Wert für die angehängte Eigenschaft
    ///   <see
    ///     cref="ColumnNameProperty" />
    ///   zurück.
    /// </summary>
    /// <param name="obj">
    ///   DependencyObject
    /// </param>
    /// <returns>The column name.</returns>
    [AttachedPropertyBrowsableForChildren]
    public static string GetColumnName(DependencyObject obj)
    {
      return (string)obj.GetValue(ColumnNameProperty);
    }

    /// <summary>
    ///  Setzt den Wert für die angehängte Eigenschaft
    /// <see cref="ColumnNameProperty"/>.
    /// </summary>
    /// <param name="obj">
    /// The object.
    /// </param>
    /// <param name="value">
    /// The value.
    /// </param>
    public static void SetColumnName(DependencyObject obj, string value)
    {
      obj.SetValue(ColumnNameProperty, value);
    }

    /// <summary>
    ///   Gets or sets a value indicating whether [save grid settings].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [save grid settings]; otherwise, <c>false</c>.
    /// </value>
    [Browsable(true)]
    [Description("SaveGridSettings")]
    [Category("Evvovik")]
    public bool SaveGridSettings
    {
      get
      {
        return (bool)GetValue(SaveGridSettingsProperty);
      }

      set
      {
        SetValue(SaveGridSettingsProperty, value);
      }
    }

    /// <summary>
    ///   Gets or sets the column info.
    /// </summary>
    /// <value>The column info.</value>
    [Browsable(true)]
    [Category("Evvovik")]
    [Description("ColumnInfos zum Speichern der Spaltenpositionen")]
    public ObservableCollection<ColumnInfo> ColumnInfo
    {
      get
      {
        return (ObservableCollection<ColumnInfo>)GetValue(ColumnInfoProperty);
      }

      set
      {
        SetValue(ColumnInfoProperty, value);
      }
    }

    /// <summary>
    /// Called when the column info property changed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
    private static void ColumnInfoChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      var dataGrid = (SiCDataGrid)sender;
      if (!dataGrid._updatingColumnInfo)
      {
        dataGrid.ColumnInfoChanged();
      }
    }

    /// <summary>
    ///   Gets or sets the configuration helper.
    /// </summary>
    /// <value>The configuration helper.</value>
    [Category("Evvovik")]
    [Description("ConfigHelper um Configuration Settings speichern zu koennen.")]
    [Browsable(true)]
    public SiIConfigurationHelper ConfigHelper
    {
      get
      {
        return (SiIConfigurationHelper)GetValue(ConfigHelperProperty);
      }

      set
      {
        SetValue(ConfigHelperProperty, value);
      }
    }

    /// <summary>
    ///   Property für committen
    /// </summary>
    [Description("legt fest ob das DataGrid Committen kann")]
    [Browsable(true)]
    [Category("Evvovik")]
    public bool CanCommitEdit
    {
      get
      {
        return (bool)GetValue(CanCommitEditProperty);
      }

      set
      {
        SetValue(CanCommitEditProperty, value);
      }
    }

    /// <summary>
    ///   Activates the row edit mode.
    /// </summary>
    [Browsable(true)]
    [Description("soll selektierte Zeile komplett in Editmode?")]
    [Category("Evvovik")]
    public bool ActivateRowEditMode
    {
      get
      {
        return (bool)GetValue(ActivateRowEditModeProperty);
      }

      set
      {
        SetValue(ActivateRowEditModeProperty, value);
      }
    }

    /// <summary>
    /// Puts the cells of the selected row into or out of edit mode.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
    private static void ActivateRowEditModePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      var dataGrid = sender as SiCDataGrid;
      if (dataGrid == null || args.NewValue == null)
      {
        return;
      }

      IList<DataGridCellInfo> selectedCells = dataGrid.SelectedCells;
      bool isEditing = (bool)args.NewValue;
      if (isEditing)
      {
        dataGrid._editRow = dataGrid.GetSelectedRow(dataGrid);
        if (dataGrid._editRow == null)
        {
          dataGrid._editRow = dataGrid.GetRow(dataGrid, 0);
        }
      }

      if (selectedCells != null && dataGrid._editRow != null)
      {
        for (int index = 0; index < selectedCells.Count; index++)
        {
          DataGridCell cell = dataGrid.GetCell(dataGrid, dataGrid._editRow, index);
          if (cell != null)
          {
            cell.IsEditing = isEditing;
          }
        }
      }
    }

    /// <summary>
    /// Coerces the activate row edit mode value.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="baseValue">The base value.</param>
    /// <returns>The unchanged base value.</returns>
    private static object ActivateRowEditModeCoerceValue(DependencyObject sender, object baseValue)
    {
      return baseValue;
    }

    /// <summary>
    /// Gets or sets a value indicating whether [is selection visible].
    /// </summary>
    /// <value><c>true</c> if [is selection visible]; otherwise, <c>false</c>.</value>
    [Browsable(true)]
    [Category("Evvovik")]
    [Description("Gibt zurück oder setzt einen Wert, der festlegt ob die Selektion der Elemente sichtbar ist. Der Default ist true.")]
    public bool IsSelectionVisible
    {
      get
      {
        return (bool) GetValue(IsSelectionVisibleProperty);
      }

      set
      {
        SetValue(IsSelectionVisibleProperty, value);
      }
    }

    #endregion Properties

    #region Constructors and Destructors

    /// <summary>
    /// Initializes a new instance of the <see cref="SiCDataGrid"/> class.
    /// </summary>
    public SiCDataGrid()
    {
      SetCurrentValue(GroupStyleWrapperProperty, new ObservableCollection<GroupStyle>());
      Loaded += SiCDataGrid_Loaded;
      Unloaded += SiCDataGrid_Unloaded;
    }

    /// <summary>
    /// Initializes static members of the <see cref="SiCDataGrid"/> class.
    /// </summary>
    static SiCDataGrid()
    {
      AutoGenerateColumnsProperty.OverrideMetadata(
        typeof ( SiCDataGrid ),
        new FrameworkPropertyMetadata(
          false));

      DefaultStyleKeyProperty.OverrideMetadata(
        typeof ( SiCDataGrid ),
        new FrameworkPropertyMetadata(typeof ( SiCDataGrid )));
    }

    #endregion

    #region Methods

    /// <summary>
    ///   Sortiert nach der übergebenen Spalte
    /// </summary>
    /// <param name="column"> Die zu sortierende Spalte. </param>
    /// <param name="columnComparer">The column comparer.</param>
    /// <param name="switchDirection">if set to <c>true</c> [switch direction].</param>
    /// <returns>boolean, wenn etwas sortiert wurde. </returns>
    private bool SortColumn(DataGridColumn column, SiIColumnComparer columnComparer, bool switchDirection = true)
    {
      bool sorted = false;
      if (column.SortDirection != null || switchDirection)
      {
        if (column.SortDirection != null || switchDirection)
        {
          var sortDirection = column.SortDirection ?? ListSortDirection.Ascending;

          if (switchDirection)
          {
            sortDirection = column.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
          }

          ListCollectionView listCollectionView = (ListCollectionView)CollectionViewSource.GetDefaultView(ItemsSource);
          if (listCollectionView != null)
          {
            string propertyName = columnComparer.ComparePropertyName;
            if (string.IsNullOrWhiteSpace(propertyName))
            {
              propertyName = SiCDataGridHelper.ExtractPropertyNameFromBinding(columnComparer.CompareBindingBase);
            }

            if (!string.IsNullOrWhiteSpace(propertyName))
            {
              var comparer = columnComparer.CurrentColumnComparer as SiCComparatorBase;
              if (comparer != null)
              {
                comparer.PropertyName = propertyName;
                comparer.SortDirection = sortDirection;
              }

              sorted = true;
              column.SortDirection = sortDirection;

              listCollectionView.CustomSort = columnComparer.CurrentColumnComparer;
            }
          }
        }
      }

      return sorted;
    }

    /// <summary>
    /// Invalidates data grid action columns based on the last action column
    /// </summary>
    private void InvalidateDataGridActionColumns()
    {
      // check all columns
      foreach (DataGridColumn column in Columns)
      {
        // get the SiCDataGridActionColumn
        var actionColumn = column as SiCDataGridActionColumn;
        if (actionColumn != null)
        {
          int index = actionColumn.DisplayIndex + 1;

          // index within range
          if (index < Columns.Count)
          {
            // search for action column
            var lastColumn = ColumnFromDisplayIndex(index) as SiCDataGridActionColumn;

            if (lastColumn != null)
            {
              actionColumn.HasAdditionalActionOnTheRight = true;
            }
            else
            {
              actionColumn.HasAdditionalActionOnTheRight = false;
            }
          }
          else
          {
            actionColumn.HasAdditionalActionOnTheRight = false;
          }
        }
      }
    }

    /// <summary>
    /// ColumnInfos changes
    /// </summary>
    private void ColumnInfoChanged()
    {
      foreach (ColumnInfo column in ColumnInfo)
      {
        DataGridColumn dataGridColumn = Columns.Where(x => column.Name.Equals(x.GetValue(ColumnNameProperty))).FirstOrDefault();
        if (dataGridColumn != null)
        {
          column.Apply(dataGridColumn, Columns.Count);
        }
      }
    }

    /// <summary>
    /// Aktualisiert die Column based on Current Informations
    /// </summary>
    private void UpdateColumnInfo()
    {
      _updatingColumnInfo = true;
      this.SetCurrentValue(ColumnInfoProperty, new ObservableCollection<ColumnInfo>(Columns.Select(x => new ColumnInfo(x)).Where(x => !string.IsNullOrEmpty(x.Name))));
      _updatingColumnInfo = false;
    }

    /// <summary>
    /// Serializiert ein Item to XML
    /// </summary>
    /// <typeparam name="T">Object</typeparam>
    /// <param name="item">Es zu serializierende Object.</param>
    /// <returns>Serialisiertes Object</returns>
    private string SerializeObjectToXML<T>(T item)
    {
      var xmlSerializer = new XmlSerializer(typeof(T));
      using (var stringWriter = new StringWriter())
      {
        // Serialize to Xml
        xmlSerializer.Serialize(stringWriter, item);

        // Store Xml to string variable
        return stringWriter.ToString();
      }
    }

    /// <summary>
    /// Deserializiert zurück von XML
    /// </summary>
    /// <typeparam name="T">Type des zu deserializierenden Objects</typeparam>
    /// <param name="xml">Xml was deserialisiert wird.</param>
    /// <returns>Deserialisiertes Object.</returns>
    private T DeserializeFromXml<T>(string xml)
    {
      var xmlSerializer = new XmlSerializer(typeof(T));
      T deserializedEntries;
      using (TextReader textReader = new StringReader(xml))
      {
        deserializedEntries = (T)xmlSerializer.Deserialize(textReader);
      }

      return deserializedEntries;
    }

    /// <summary>
    /// Holt die Column informations und schreibt sie in einen XML String
    /// </summary>
    /// <returns>
    /// The GetColumnInformation.
    /// </returns>
    private string GetColumnInformation()
    {
      UpdateColumnInfo();
      return SerializeObjectToXML(ColumnInfo);
    }

    /// <summary>
    /// Setzt die ColumnInfo aus übergegebenen XML String
    /// </summary>
    /// <param name="xmlOfColumnInformation">
    /// Der Xml.
    /// </param>
    /// <returns>
    /// The SetColumnInformation.
    /// </returns>
    private bool SetColumnInformation(string xmlOfColumnInformation)
    {
      try
      {
        SetCurrentValue(ColumnInfoProperty, DeserializeFromXml<ObservableCollection<ColumnInfo>>(xmlOfColumnInformation));
      }
      catch (Exception)
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Holt die selektierte Zeile from grid.
    /// </summary>
    /// <param name="grid">DataGrid from Kontext</param>
    /// <returns>selectierte Zeile</returns>
    private DataGridRow GetSelectedRow(DataGrid grid)
    {
      return (DataGridRow)grid.ItemContainerGenerator.ContainerFromItem(grid.SelectedItem);
    }

    /// <summary>
    /// Holt die Row from grid.
    /// </summary>
    /// <param name="grid">DataGrid</param>
    /// <param name="index">Index</param>
    /// <returns>DataGridRow</returns>
    private DataGridRow GetRow(DataGrid grid, int index)
    {
      var row = (DataGridRow)(grid.ItemContainerGenerator.ContainerFromIndex(index));
      if (row == null)
      {
        grid.UpdateLayout();
        grid.ScrollIntoView(grid.Items[index]);
        row = (DataGridRow)grid.ItemContainerGenerator.ContainerFromIndex(index);
      }

      return row;
    }

    /// <summary>
    /// Holt die Cell from grid.
    /// </summary>
    /// <param name="grid"> DataGrid </param>
    /// <param name="row"> DataGridRow </param>
    /// <param name="column"> DataGridColumn </param>
    /// <returns>Cell</returns>
    private DataGridCell GetCell(DataGrid grid, DataGridRow row, int column)
    {
      if (row != null)
      {
        DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(row);

        if (presenter == null)
        {
          grid.ScrollIntoView(row.Item, grid.Columns[column]);
          presenter = GetVisualChild<DataGridCellsPresenter>(row);
        }

        // try to get the cell but it may possibly be virtualized
        DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);

        return cell;
      }

      return null;
    }

    /// <summary>
    /// Holt die Visual child.
    /// </summary>
    /// <typeparam name="T"> Visual </typeparam>
    /// <param name="parent"> Visual </param>
    /// <returns>Visual Child from Parent</returns>
    private T GetVisualChild<T>(Visual parent) where T : Visual
    {
      T child = default(T);

      int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
      for (int i = 0; i < numVisuals; i++)
      {
        Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
        child = v as T;
        if (child == null)
        {
          child = GetVisualChild<T>(v);
        }

        if (child != null)
        {
          break;
        }
      }

      return child;
    }

    /// <summary>Raises the <see cref="E:System.Windows.UIElement.PreviewKeyDown" /> event.</summary>
    /// <param name="e">The <see cref="T:System.Windows.Input.KeyEventArgs" /> that contains the event data.</param>
    protected override void OnPreviewKeyDown(KeyEventArgs e)
    {
      if (e.Key.Equals(Key.Return) && !(e.OriginalSource is ComboBoxItem))
      {
        e.Handled = true;
        Focus();
        return;
      }

      base.OnPreviewKeyDown(e);
    }

    /// <summary>
    ///   Raised when a sort of the items in the control is started.
    /// </summary>
    /// <param name="eventArgs"> Provides data about the event. </param>
    protected override void OnSorting(DataGridSortingEventArgs eventArgs)
    {
      var columnComparer = eventArgs.Column as SiIColumnComparer;
      var column = eventArgs.Column;
      bool isSortedByViewModel = (bool)column.GetValue(SiCDataGridColumnService.IsSortedByViewModelProperty);
      if (columnComparer != null && columnComparer.CurrentColumnComparer != null && column != null && !isSortedByViewModel)
      {
        // perform sort
        bool sorted = this.SortColumn(column, columnComparer);
        if (sorted)
        {
          eventArgs.Handled = true;
        }
        else
        {
          base.OnSorting(eventArgs);
        }
      }
      else
      {
        if (!isSortedByViewModel)
        {
          base.OnSorting(eventArgs);
        }
        else
        {
          if (isSortedByViewModel)
          {
            var parameter = eventArgs.Column as SiISortedCommandParameter;
            var command = column.GetValue(SiCDataGridColumnService.SortCommandProperty) as ICommand;
            if (parameter != null && command != null && command.CanExecute(parameter))
            {
              command.Execute(parameter);
            }
          }
        }
      }
    }

    /// <summary>Called when a property on an object has a new value.</summary>
    /// <param name="e">The event data that describes the property that changed, as well as old and new values.</param>
    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
      base.OnPropertyChanged(e);

      // is property has item
      if (e.Property == HasItemsProperty && GroupStyle != null && GroupStyleWrapper != null)
      {
        // has items but group style not set
        if (HasItems && GroupStyle.Count == 0)
        {
          // set GroupStyle
          foreach (GroupStyle style in GroupStyleWrapper)
          {
            GroupStyle.Add(style);
          }
        }
        else
        {
          if (!HasItems)
          {
            // nothing to group
            GroupStyle.Clear();
          }
        }
      }
      else if (e.Property == StyleProperty && GroupStyle != null && GroupStyleWrapper != null)
      {
        if (!HasItems)
        {
          // nothing to group
          GroupStyle.Clear();
        }

        if (GroupStyle.Count == 0 && HasItems)
        {
          // set GroupStyle
          foreach (GroupStyle style in GroupStyleWrapper)
          {
            GroupStyle.Add(style);
          }
        }
      }
    }

    /// <summary>Determines if the specified item is (or is eligible to be) its own container.</summary>
    /// <param name="item">The item to check.</param>
    /// <returns>true if the item is (or is eligible to be) its own container; otherwise, false.</returns>
    protected override bool IsItemItsOwnContainerOverride(object item)
    {
      return item is SiCDataGridRow;
    }

    /// <summary>
    ///   When implemented in a derived class, returns class-specific abstraction
    ///   implementations for a call to System.Windows.Controls.ItemContainerGenerator.Item(System.Windows.DependencyObject)
    ///   and its associated methods and properties.
    /// </summary>
    /// <returns> The base implementation returns a new <see cref="SiCDataGridRow" />. </returns>
    protected override DependencyObject GetContainerForItemOverride()
    {
      return new SiCDataGridRow();
    }

    /// <summary>
    ///   Called when no item in the System.Windows.Controls.ItemContainerGenerator
    ///   is the container for the specified item.
    /// </summary>
    /// <param name="element"> The container element used to display the specified item. </param>
    /// <param name="item"> The specified item to display. </param>
    protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
    {
      base.PrepareContainerForItemOverride(element, item);
      var row = element as SiCDataGridRow;
      if (row != null)
      {
        row.SetValue(SiCFrameworkElementService.PreventVisualEnabledStackingProperty, true);
      }
    }

    /// <summary>
    /// Called when the <see cref="E:System.Windows.Controls.DataGrid.ColumnDisplayIndexChanged" /> event occurs.
    /// </summary>
    /// <param name="e">The event data.</param>
    protected override void OnColumnDisplayIndexChanged(DataGridColumnEventArgs e)
    {
      base.OnColumnDisplayIndexChanged(e);
      InvalidateDataGridActionColumns();

      ColumnHeadersPresenter?.InvalidateLastItem();
    }

    /// <summary>Called when a column is auto-generated from a binding source.</summary>
    /// <param name="e">Event data for the event.</param>
    protected override void OnAutoGeneratingColumn(DataGridAutoGeneratingColumnEventArgs e)
    {
      base.OnAutoGeneratingColumn(e);

      DataGridColumn column = null;
      SiCDataGridComboBoxColumn comboBoxColumn = null;
      SiCDataGridActionColumn actionColumn = null;

      if (e.PropertyType.IsEnum)
      {
        comboBoxColumn = new SiCDataGridComboBoxColumn();
        comboBoxColumn.ItemsSource = Enum.GetValues(e.PropertyType);
        column = comboBoxColumn;
      }
      else if (typeof ( ICollectionView ).IsAssignableFrom(e.PropertyType))
      {
        comboBoxColumn = new SiCDataGridComboBoxColumn();
        column = comboBoxColumn;
      }
      else if (typeof ( string ).IsAssignableFrom(e.PropertyType))
      {
        column = new SiCDataGridTextColumn();
      }
      else if (typeof ( bool ).IsAssignableFrom(e.PropertyType))
      {
        column = new SiCDataGridCheckBoxColumn();
      }
      else if (typeof ( SiIDataGridActionToggleButton ).IsAssignableFrom(e.PropertyType))
      {
        actionColumn = new SiCDataGridToggleButtonColumn();
        column = actionColumn;
      }
      else if (typeof ( SiIDataGridActionButton ).IsAssignableFrom(e.PropertyType))
      {
        actionColumn = new SiCDataGridButtonColumn();
        column = actionColumn;
      }
      else
      {
        column = new SiCDataGridTextColumn();
      }

      if (column != null)
      {
        if (!typeof ( IComparable ).IsAssignableFrom(e.PropertyType))
        {
          column.CanUserSort = false;
        }

        if (!typeof ( SiIDataGridAction ).IsAssignableFrom(e.PropertyType))
        {
          column.Header = e.PropertyName;
        }

        SiIColumnComparer columnComparer = column as SiIColumnComparer;

        if (columnComparer != null)
        {
          (column as SiIColumnComparer).ComparePropertyName = e.PropertyName;
        }

        DataGridBoundColumn boundColumn = column as DataGridBoundColumn;
        if (boundColumn != null || comboBoxColumn != null || actionColumn != null)
        {
          Binding binding = new Binding(e.PropertyName);

          if (comboBoxColumn != null)
          {
            if (typeof ( ICollectionView ).IsAssignableFrom(e.PropertyType))
            {
              comboBoxColumn.ItemsSourceBinding = binding;
            }
            else
            {
              comboBoxColumn.SelectedItemBinding = binding;
            }
          }
          else
          {
            if (actionColumn != null)
            {
              Binding visibilityBinding = new Binding(e.PropertyName + ".IsVisible");
              visibilityBinding.Mode = BindingMode.OneWay;
              visibilityBinding.Converter = new SiCUniversalVisibilityConverterExtension(VisibilityConverterMode.BoolToVisibility);
              visibilityBinding.ConverterParameter = Visibility.Hidden;
              actionColumn.IsVisibleBinding = visibilityBinding;

              Binding commandBinding = new Binding(e.PropertyName + ".Command");
              commandBinding.Mode = BindingMode.OneWay;
              actionColumn.CommandBinding = commandBinding;

              Binding descriptionBinding = new Binding(e.PropertyName + ".Description");
              descriptionBinding.Mode = BindingMode.OneWay;
              actionColumn.DescriptionBinding = descriptionBinding;

              Binding geometryBinding = new Binding(e.PropertyName + ".ContentGeometry");
              geometryBinding.Mode = BindingMode.OneWay;
              actionColumn.ContentGeometryBinding = geometryBinding;

              MultiBinding hasAddActionOnRightBinding = new MultiBinding();
              hasAddActionOnRightBinding.Converter = new SiCUniversalVisibilityMultiConverterExtension(VisibilityMultiConverterMode.BoolToVisibilityNOR);
              hasAddActionOnRightBinding.ConverterParameter = Visibility.Collapsed;

              Binding valueChangedBinding = new Binding(e.PropertyName + ".HasAdditionalActionOnTheRight");
              valueChangedBinding.Mode = BindingMode.OneWay;
              hasAddActionOnRightBinding.Bindings.Add(valueChangedBinding);

              Binding columnEventChangedBinding = new Binding(SiCDataGridActionColumn.HasAdditionalActionOnTheRightProperty.Name);
              columnEventChangedBinding.Mode = BindingMode.OneWay;
              columnEventChangedBinding.Source = actionColumn;
              hasAddActionOnRightBinding.Bindings.Add(columnEventChangedBinding);
              actionColumn.HasAdditionalActionOnTheRightBinding = hasAddActionOnRightBinding;

              SiCDataGridToggleButtonColumn toggleButtonColumn = column as SiCDataGridToggleButtonColumn;
              if (toggleButtonColumn != null)
              {
                Binding checkedGeometryBinding = new Binding(e.PropertyName + ".CheckedContentGeometry");
                checkedGeometryBinding.Mode = BindingMode.OneWay;
                toggleButtonColumn.CheckedContentGeometryBinding = checkedGeometryBinding;

                Binding isCheckedBinding = new Binding(e.PropertyName + ".IsChecked");
                isCheckedBinding.Mode = BindingMode.TwoWay;
                isCheckedBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                toggleButtonColumn.IsCheckedBinding = isCheckedBinding;
              }
            }
            else
            {
              boundColumn.Binding = binding;
            }
          }

          PropertyDescriptor propertyDescriptor = e.PropertyDescriptor as PropertyDescriptor;
          if (propertyDescriptor != null)
          {
            if (propertyDescriptor.IsReadOnly)
            {
              binding.Mode = BindingMode.OneWay;
              column.IsReadOnly = true;
            }
          }
          else
          {
            PropertyInfo propertyInfo = e.PropertyDescriptor as PropertyInfo;

            if (propertyInfo != null)
            {
              if (!propertyInfo.CanWrite)
              {
                binding.Mode = BindingMode.OneWay;
                column.IsReadOnly = true;
              }
            }
          }
        }

        e.Column = column;
      }
    }

    /// <summary>
    /// Called when the <see cref="P:System.Windows.Controls.DataGrid.SelectedCells" /> property value changes.
    /// </summary>
    /// <param name="e">Provides data for the event.</param>
    protected override void OnSelectedCellsChanged(SelectedCellsChangedEventArgs e)
    {
      base.OnSelectedCellsChanged(e);
      if (IsOneClickEdit)
      {
        this.BeginEdit(new RoutedEventArgs());
      }
    }

    /// <summary>
    /// Called when the user moves a column.
    /// </summary>
    /// <param name="e">The event data.</param>
    protected override void OnColumnReordered(DataGridColumnEventArgs e)
    {
      this.UpdateColumnInfo();

      base.OnColumnReordered(e);
    }

    /// <summary>
    /// Notifies <see cref="T:System.Windows.FrameworkElement" /> implementations that the commit command can execute.
    /// </summary>
    /// <param name="e">The event data.</param>
    protected override void OnCanExecuteCommitEdit(CanExecuteRoutedEventArgs e)
    {
      if (!CanCommitEdit)
      {
        e.CanExecute = false;
        e.ContinueRouting = false;
        e.Handled = true;
        Focus();
        return;
      }

      base.OnCanExecuteCommitEdit(e);
    }

    /// <summary>
    /// Handles the Loaded event of the SiCDataGrid control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
    private void SiCDataGrid_Loaded(object sender, RoutedEventArgs e)
    {
      if (Columns.Count > 0)
      {
        var columnComparer = Columns[0] as SiIColumnComparer;
        var column = Columns[0];
        if (columnComparer != null && columnComparer.CurrentColumnComparer != null && column != null)
        {
          // perform sort w/o switch direction
          this.SortColumn(column, columnComparer, false);
        }
      }

      if (SaveGridSettings && !_isColumnInfoInitialized)
      {
        if (this.Name.Equals(string.Empty) || _activeSavingGrids.Contains(this.Name))
        {
          this.SetCurrentValue(SaveGridSettingsProperty, false);
        }
        else
        {
          _activeSavingGrids.Add(this.Name);
        }
      }

      // get all infos from configuration
      if (SaveGridSettings && ConfigHelper != null && !_isColumnInfoInitialized)
      {
        string columnInformation = ConfigHelper.GetConfigString(SiEConfigScope.User, SiEConfigSection.GridSettings, this.Name, string.Empty, true);
        if (columnInformation != string.Empty)
        {
          this.SetColumnInformation(columnInformation);
        }

        _isColumnInfoInitialized = true;
      }

      InvalidateDataGridActionColumns();
    }

    /// <summary>
    /// Handles the Unloaded event of the SiCDataGrid control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
    private void SiCDataGrid_Unloaded(object sender, RoutedEventArgs e)
    {
      if (SaveGridSettings)
      {
        _activeSavingGrids.Remove(this.Name);

        if (ConfigHelper != null)
        {
          ConfigHelper.SetConfigString(SiEConfigScope.User, SiEConfigSection.GridSettings, Name, GetColumnInformation());
        }
      }
    }
    #endregion
  }
}
