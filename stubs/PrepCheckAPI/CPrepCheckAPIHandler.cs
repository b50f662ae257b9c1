// Stand-in for the native application core's API handler, which CPrepCheckAPI.GetHandler hands to the GUI. The
// GUI uses it only as a reference, so it holds nothing.
using SiCommonGUI;

namespace PrepCheckAPI
{
    public class CPrepCheckAPIHandler : SiICommonAPIHandler
    {
    }
}
