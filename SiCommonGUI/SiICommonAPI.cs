/*
 * The calls of an application core that SiCCommonAPI<T> forwards to T: its handler, the application
 * requirements and their detail code, the startup conditions, and starting and stopping the GUI.
 */
namespace SiCommonGUI
{
    public interface SiICommonAPI
    {
        SiICommonAPIHandler GetHandler();

        int GetAppRequirementsDetailCode();

        bool IsAppRequirements();

        bool IsGUIStarted();

        bool StartGUI();

        bool CheckStartupConditions();

        bool StopGUI();
    }
}
