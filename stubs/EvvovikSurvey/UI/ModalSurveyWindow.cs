// Stand-in for the outside survey component's window Evvovik.Survey.UI.ModalSurveyWindow: a plain WPF window
// showing the survey page in a WebBrowser.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Evvovik.Survey.UI
{
    public class ModalSurveyWindow : Window
    {
        private readonly WebBrowser browser = new WebBrowser();

        public ModalSurveyWindow(string surveyUrl)
        {
            Title = "Survey";
            LastUrl = surveyUrl;
            Content = browser;
            browser.Navigated += (sender, e) => LastUrl = e.Uri?.ToString();
            if (Uri.TryCreate(surveyUrl, UriKind.Absolute, out var uri))
            {
                browser.Navigate(uri);
            }
        }

        // The address the survey shows last.
        public string LastUrl { get; private set; }
    }
}
