// Stand-in for the native application core's facade PrepCheckAPI.CPrepCheckAPI, which the main window reaches
// through SiCCommonAPI<CPrepCheckAPI>. The real core checks the computer and the start of the program, and starts
// and stops its subsystems (administration, acquisition, margin) when the GUI starts and stops. This stand-in has
// no subsystems: the requirements and startup conditions are met (detail code 0), and starting and stopping the
// GUI only changes whether it counts as started.
using SiCommonGUI;

namespace PrepCheckAPI
{
    public class CPrepCheckAPI : SiICommonAPI
    {
        private readonly CPrepCheckAPIHandler _handler = new CPrepCheckAPIHandler();
        private bool _guiStarted;

        public SiICommonAPIHandler GetHandler()
        {
            return _handler;
        }

        public int GetAppRequirementsDetailCode()
        {
            return 0;
        }

        public bool IsAppRequirements()
        {
            return true;
        }

        public bool IsGUIStarted()
        {
            return _guiStarted;
        }

        // Starting a GUI that is started already fails, as does stopping one that is not.
        public bool StartGUI()
        {
            if (_guiStarted)
            {
                return false;
            }

            _guiStarted = true;
            return true;
        }

        public bool CheckStartupConditions()
        {
            return true;
        }

        public bool StopGUI()
        {
            if (!_guiStarted)
            {
                return false;
            }

            _guiStarted = false;
            return true;
        }
    }
}
