/*
 * A keyboard shortcut of a command: the key and the modifiers that execute it.
 */
using System.Windows.Input;

namespace SiCommonGUI.Managers
{
    public class SiCShortcut
    {
        public SiCShortcut(ICommand command, Key key, ModifierKeys modifiers)
        {
            Command = command;
            Key = key;
            Modifiers = modifiers;
        }

        public ICommand Command { get; private set; }

        public Key Key { get; private set; }

        public ModifierKeys Modifiers { get; private set; }
    }
}
