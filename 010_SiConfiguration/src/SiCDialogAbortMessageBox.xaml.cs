/*
 * Shows a modal yes/no confirmation and leaves the answer in Result for the caller to read after
 * ShowDialog returns. One routed command serves both buttons: it is bound on load and always
 * allowed, and the executed handler maps the source button's Name to Yes or No before closing.
 */
namespace SiConfiguration
{
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;
  using FenraNo.CustomControls;
  using FenraNo.Manager;

  /// <summary>
  /// Interaction logic for SiCDialogAbortMessageBox.xaml
  /// </summary>
  public partial class SiCDialogAbortMessageBox : SiCModalWindow
  {
    #region Private fields
    private readonly RoutedUICommand _buttonClickCommand = new RoutedUICommand("ButtonClickCommand", "ButtonClickCommand", typeof(SiCFirstStartDialogWindow));
    private CommandBinding _buttonClickBinding;
    #endregion

    #region Properties
    /// <summary>
    /// Stays MessageBoxResult.None until a button named YesButton or NoButton runs the command, and
    /// it can be set only inside this class.
    /// </summary>
    public MessageBoxResult Result { get; private set; }
    #endregion

    #region Constructor
    /// <summary>
    /// Konstruktor
    /// </summary>
    public SiCDialogAbortMessageBox()
    {
      InitializeComponent();
    }
    #endregion

    #region Event methods
    /// <summary>
    /// Wird aufgerufen, wenn der Dialog geöffnet wird.
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event-Argumente</param>
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
      this._buttonClickBinding = new CommandBinding(this.ButtonClickCommand, this.DoButtonClickCommand, this.CanDoButtonClickCommand);
      this.CommandBindings.Add(this._buttonClickBinding);
    }
  
    /// <summary>
    /// Wird aufgerufen, wenn der Dialog geschlossen wird.
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event-Argumente</param>
    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
      this.CommandBindings.Remove(this._buttonClickBinding);
    }

    /// <summary>
    /// Stößt den Befehlsaufruf an (OK)
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event-Argumente</param>
    private void DoButtonClickCommand(object sender, ExecutedRoutedEventArgs e)
    {
      SiCButton button = e.OriginalSource as SiCButton;

      // Buttons are told apart by their Name; a button with any other name leaves Result unchanged
      // but still closes the dialog.
      switch (button.Name)
      {
        case "YesButton":
          Result = MessageBoxResult.Yes;
          break;
        case "NoButton":
          Result = MessageBoxResult.No;
          break;
      }

      this.Close();
    }

    /// <summary>
    /// Prüft die Commands welche vom Dialog kommen (OK)
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event-Argumente</param>
    private void CanDoButtonClickCommand(object sender, CanExecuteRoutedEventArgs e)
    {
      // Both buttons are enabled at all times.
      e.CanExecute = true;
    }
    #endregion

    #region Public members
    #region Commands
    public RoutedUICommand ButtonClickCommand
    {
      get
      {
        return this._buttonClickCommand;
      }
    }
    #endregion
    #endregion
  }
}
