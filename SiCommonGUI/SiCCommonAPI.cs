/*
 * One instance per application core type T: created on first use together with the core object it forwards
 * to, so that a product's main window reaches its core through SiCCommonAPI<TCore>.Instance. Every call goes
 * to the same T instance and returns its answer unchanged.
 */
namespace SiCommonGUI
{
    public class SiCCommonAPI<T> where T : SiICommonAPI, new()
    {
        private static readonly object _lock = new object();
        private static SiCCommonAPI<T> _instance;

        private readonly T _api = new T();

        private SiCCommonAPI()
        {
        }

        public static SiCCommonAPI<T> Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = new SiCCommonAPI<T>();
                    }
                    return _instance;
                }
            }
        }

        public SiICommonAPIHandler GetHandler()
        {
            return _api.GetHandler();
        }

        public int GetAppRequirementsDetailCode()
        {
            return _api.GetAppRequirementsDetailCode();
        }

        public bool IsAppRequirements()
        {
            return _api.IsAppRequirements();
        }

        public bool IsGUIStarted()
        {
            return _api.IsGUIStarted();
        }

        public bool StartGUI()
        {
            return _api.StartGUI();
        }

        public bool CheckStartupConditions()
        {
            return _api.CheckStartupConditions();
        }

        public bool StopGUI()
        {
            return _api.StopGUI();
        }
    }
}
