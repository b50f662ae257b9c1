// Stand-in for the outside survey component's entry class Evvovik.Survey.EvvovikSurvey: it shows the survey page
// in a modal window and uploads case files. A local folder stands in for the survey server.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Threading;
using Evvovik.Survey.UI;

namespace Evvovik.Survey
{
    public static class EvvovikSurvey
    {
        // The folder that stands in for the survey server's upload store.
        public static readonly string ServerFolder = Path.Combine(Path.GetTempPath(), "EvvovikSurveyServer");

        public static void Initialize(Assembly surveyDataAssembly)
        {
        }

        // Shows the survey on its own STA thread with its own Dispatcher, so a caller that blocks until the
        // result callback (also from the UI thread) does not stop the window. The result is the address the
        // survey ended on; the file, when given, is uploaded when the survey closes.
        public static void OpenModalSurvey(string surveyUrl, Action<string> resultCallback, Action<ModalSurveyWindow> configureCallback, string fileToUpload)
        {
            var thread = new Thread(() =>
            {
                string result = null;
                try
                {
                    var window = new ModalSurveyWindow(surveyUrl);
                    configureCallback?.Invoke(window);
                    window.ShowDialog();
                    result = window.LastUrl;
                    if (!string.IsNullOrEmpty(fileToUpload))
                    {
                        StoreFile(fileToUpload);
                    }
                }
                finally
                {
                    resultCallback?.Invoke(result);
                    Dispatcher.CurrentDispatcher.InvokeShutdown();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }

        public static bool UploadTrierCase(string fileToUpload, string apiKey)
        {
            if (string.IsNullOrEmpty(apiKey))
            {
                return false;
            }
            return StoreFile(fileToUpload);
        }

        private static bool StoreFile(string fileToUpload)
        {
            try
            {
                if (!File.Exists(fileToUpload))
                {
                    return false;
                }
                Directory.CreateDirectory(ServerFolder);
                File.Copy(fileToUpload, Path.Combine(ServerFolder, Path.GetFileName(fileToUpload)), true);
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                return false;
            }
        }
    }
}
