/*
 * The shortcuts of the level-1 tab commands, in the order of the workflow: Ctrl+1 administration, Ctrl+2
 * acquisition, Ctrl+3 margin.
 */
using System.Windows.Input;
using SiCommonGUI.Managers;

namespace SiCommonGUI.Commands.WorkflowMessage.Level1
{
    public static class SiCWFM1Tabs
    {
        public static readonly SiCShortcut AdministrationActivate = new SiCShortcut(SiCWFM1.TabAdministrationActivate, Key.D1, ModifierKeys.Control);

        public static readonly SiCShortcut AcquisitionActivate = new SiCShortcut(SiCWFM1.TabAcquisitionActivate, Key.D2, ModifierKeys.Control);

        public static readonly SiCShortcut MarginActivate = new SiCShortcut(SiCWFM1.TabMarginActivate, Key.D3, ModifierKeys.Control);
    }
}
