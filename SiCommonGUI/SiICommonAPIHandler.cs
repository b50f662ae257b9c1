/*
 * The handler that an application core hands to the GUI (SiCCommonAPI<T>.GetHandler), and that the main window
 * exposes as ApiHandler. The program uses it only as a reference to the core's handler, so it declares no member.
 */
namespace SiCommonGUI
{
    public interface SiICommonAPIHandler
    {
    }
}
