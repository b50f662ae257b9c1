// Stand-in for PresentationFramework's ResourceDictionary and MessageBox, for Mono test runs only: the portal
// interface (007) names ResourceDictionary in an event, and the portal controller's registry helper (003) calls
// MessageBox.Show in its catch blocks, so Mono rejects those types and methods unless the shapes resolve. Shapes only:
// nothing here holds resources or shows a box.
namespace System.Windows
{
    public class ResourceDictionary
    {
    }

    public sealed class MessageBox
    {
        private MessageBox()
        {
        }

        public static MessageBoxResult Show(string messageBoxText)
        {
            return MessageBoxResult.None;
        }
    }

    public enum MessageBoxResult
    {
        None = 0
    }
}
