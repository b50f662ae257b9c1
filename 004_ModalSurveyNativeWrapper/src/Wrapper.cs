/*
 * Turns the callback-based modal survey into a blocking call: OpenModalSurvey resets an event,
 * passes the library a result callback and a window-sizing callback, then waits until
 * ResultCallback stores the result and signals.
 */
using System;
using System.Threading;
using Evvovik.Survey;
using Evvovik.Survey.UI;
using Evvovik.Survey.Data;

namespace ModalSurveyNativeWrapper
{
    public class Wrapper
    {
        private ManualResetEvent m_event = null;

        public Wrapper()
        {
            m_event = new ManualResetEvent(false);
        }

        private String m_result = null;

        public String OpenModalSurvey(String surveyUrl, String fileToUpload)
        {
            Action<string> resultCallBackFunction = ResultCallback;
            Action<ModalSurveyWindow> configurationCallbackFunction = ConfigureCallbackFunction;
            // Clears a signal left by an earlier survey; otherwise WaitOne would return at once
            // with the old result.
            m_event.Reset();

            EvvovikSurvey.OpenModalSurvey(surveyUrl, resultCallBackFunction, configurationCallbackFunction, fileToUpload);

            // There is no timeout, so if the callback never fires, this call never returns.
            m_event.WaitOne();


            return m_result;
        }

        public bool UploadTrierCase(String fileToUpload, String apiKey)
        {
            return EvvovikSurvey.UploadTrierCase(fileToUpload, apiKey);
        }

        public void InitCEFForTest()
        {
            EvvovikSurvey.Initialize(typeof(SurveyData).Assembly);
        }

        private void ResultCallback(String result)
        {
            // Stored before Set so the woken thread reads this survey's result.
            m_result = result;
            m_event.Set();
        }

        private void ConfigureCallbackFunction(ModalSurveyWindow window)
        {
            window.Width = 1000;
            window.Height = 980;

            window.Topmost = true;
        }
    }
}
