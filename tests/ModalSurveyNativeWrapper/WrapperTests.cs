/*
 * Tests the survey wrapper's upload. A case file must end up in the survey's server folder with
 * the same file name and contents, and a file that does not exist must give false.
 */
using System;
using System.IO;
using Evvovik.Survey;
using ModalSurveyNativeWrapper;
using Xunit;

namespace Tests.ModalSurveyNativeWrapper
{
    // Only the upload runs without WPF; the survey window does not run under Mono.
    public class WrapperTests
    {
        [Fact]
        public void UploadTrierCaseStoresTheFileOnTheServer()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".zip");
            File.WriteAllText(file, "case");
            var stored = Path.Combine(EvvovikSurvey.ServerFolder, Path.GetFileName(file));
            try
            {
                var wrapper = new Wrapper();

                Assert.True(wrapper.UploadTrierCase(file, "key"));
                Assert.Equal("case", File.ReadAllText(stored));
                Assert.False(wrapper.UploadTrierCase(file + ".missing", "key"));
            }
            finally
            {
                File.Delete(file);
                // File.Delete does not throw when the file is missing, so this cleanup also works
                // when the upload failed.
                File.Delete(stored);
            }
        }
    }
}
