/*
 * The fade-out storyboard of the splash screen. It is named FormFadeOut in the window's resources, and XAML makes
 * no field for a name inside a resource dictionary, so the code-behind reaches it through this member.
 */
using System.Windows.Media.Animation;

namespace PrepCheckGUI.Windows
{
    public partial class SiCSplashScreenWindow
    {
        private Storyboard FormFadeOut
        {
            get
            {
                return (Storyboard)Resources["FormFadeOut"];
            }
        }
    }
}
