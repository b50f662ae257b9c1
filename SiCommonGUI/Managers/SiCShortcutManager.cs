/*
 * Collects the shortcuts that a product registers while its main window sets up its input bindings; the main
 * window then binds each of them. A shortcut registered twice is kept once.
 */
using System.Collections.Generic;

namespace SiCommonGUI.Managers
{
    public class SiCShortcutManager
    {
        private static readonly SiCShortcutManager _instance = new SiCShortcutManager();

        private readonly List<SiCShortcut> _shortcuts = new List<SiCShortcut>();

        private SiCShortcutManager()
        {
        }

        public static SiCShortcutManager Instance
        {
            get
            {
                return _instance;
            }
        }

        public void RegisterShortcut(SiCShortcut shortcut)
        {
            if (shortcut != null && !_shortcuts.Contains(shortcut))
            {
                _shortcuts.Add(shortcut);
            }
        }

        internal IEnumerable<SiCShortcut> Shortcuts
        {
            get
            {
                return _shortcuts;
            }
        }
    }
}
