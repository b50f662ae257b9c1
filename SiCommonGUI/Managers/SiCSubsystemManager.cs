/*
 * Knows which tab (subsystem) of the main window is active: the tab command last executed through the main
 * window's tab handler. Until one is executed, no tab is active.
 */
using System.Windows.Input;

namespace SiCommonGUI.Managers
{
    public class SiCSubsystemManager
    {
        private static readonly SiCSubsystemManager _instance = new SiCSubsystemManager();

        private ICommand _activeTabCommand;

        private SiCSubsystemManager()
        {
        }

        public static SiCSubsystemManager Instance
        {
            get
            {
                return _instance;
            }
        }

        public ICommand GetActiveTabCommand()
        {
            return _activeTabCommand;
        }

        internal void SetActiveTabCommand(ICommand command)
        {
            _activeTabCommand = command;
        }
    }
}
