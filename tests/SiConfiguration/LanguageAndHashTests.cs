/*
 * Tests the static language manager and the MD5 helper. The language test writes a German resource
 * dictionary into a culture folder beside the program, then checks translations, fallbacks and the
 * CultureChanged event as the culture switches. Because the manager and its event are static, the
 * handler is removed and the file deleted in a finally block even when an assertion fails. The MD5
 * test checks the hex format and case-insensitive verification.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using FenraNo.Manager;
using SiConfiguration;
using Xunit;

namespace Tests.SiConfiguration
{
    [Collection("SiConfiguration")]
    public class LanguageAndHashTests
    {
        [Fact]
        public void LanguageManagerTranslatesInTheCurrentCultureAndSwitches()
        {
            // A German text for one key, shipped the way a program ships a culture's texts: a loose dictionary in
            // the culture's folder beside the program.
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "de-DE");
            string file = Path.Combine(folder, "SiCommonCoreResources.xaml");
            // Recorded so that cleanup deletes the folder only when this test created it.
            bool folderExisted = Directory.Exists(folder);
            Directory.CreateDirectory(folder);
            File.WriteAllText(file,
                "<ResourceDictionary xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" " +
                "xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" xmlns:sys=\"clr-namespace:System;assembly=mscorlib\">" +
                "<sys:String x:Key=\"IDS_Dialog_eBT_Next\">Weiter</sys:String></ResourceDictionary>");
            var changes = new List<CultureInfo>();
            EventHandler<CultureChangeEventArgs> onChange = (s, e) => changes.Add(e.NewCultureInfo);
            try
            {
                // Init with the neutral culture comes first; the dictionaries are added after it
                // and the handler is attached last, so setup raises no recorded change.
                SiCLanguageManager.Init("en-US");
                SiCLanguageManager.AddResourceDictionary("SiCommonResources", "SiCommonResources");
                SiCLanguageManager.AddResourceDictionary("SiCommonResources", "SiCommonCoreResources");
                SiCLanguageManager.AddResourceDictionary("prepCheckResources", "prepCheckResources");
                SiCLanguageManager.CultureChanged += onChange;

                Assert.Equal("Next", SiCLanguageManager.TranslateString("IDS_Dialog_eBT_Next"));
                Assert.Equal("First start", SiCLanguageManager.TranslateString("IDS_Dialog_eDT_FirstStart"));
                Assert.Contains(SiCLanguageManager.AvailabileCultures, c => c.Name == "en-US");
                // The de-DE folder written above is what makes that culture available.
                Assert.Contains(SiCLanguageManager.AvailabileCultures, c => c.Name == "de-DE");

                SiCLanguageManager.CurrentCulture = new CultureInfo("de-DE");
                Assert.Equal("Weiter", SiCLanguageManager.TranslateString("IDS_Dialog_eBT_Next"));
                // A key the culture lacks keeps its neutral text; a key no dictionary holds comes back as it is.
                Assert.Equal("Back", SiCLanguageManager.TranslateString("IDS_Dialog_eBT_Previous"));
                Assert.Equal("IDS_Unknown", SiCLanguageManager.TranslateString("IDS_Unknown"));

                // Setting the same culture again raises nothing.
                SiCLanguageManager.CurrentCulture = new CultureInfo("de-DE");
                SiCLanguageManager.CurrentCulture = new CultureInfo("en-US");
                Assert.Equal("Next", SiCLanguageManager.TranslateString("IDS_Dialog_eBT_Next"));
                // Only two changes are recorded: de-DE from the first switch and en-US from the
                // last. Setting de-DE a second time while it was already current added nothing.
                Assert.Equal(new[] { "de-DE", "en-US" }, changes.Select(c => c.Name));
            }
            finally
            {
                SiCLanguageManager.CultureChanged -= onChange;
                File.Delete(file);
                // Leaves a folder that existed before the test in place.
                if (!folderExisted)
                {
                    Directory.Delete(folder);
                }
            }
        }

        [Fact]
        public void Md5HashIsLowerCaseHexAndVerifiedIgnoringCase()
        {
            // The hash is 32 lowercase hex characters.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", SiCMD5Helper.GetMd5Hash("abc"));
            // The expected value is given in capitals and still verifies, so the comparison
            // ignores case.
            Assert.True(SiCMD5Helper.VerifyMd5Hash("abc", "900150983CD24FB0D6963F7D28E17F72"));
            Assert.False(SiCMD5Helper.VerifyMd5Hash("abd", "900150983cd24fb0d6963f7d28e17f72"));
            // A null expected hash gives false instead of throwing.
            Assert.False(SiCMD5Helper.VerifyMd5Hash("abc", null));
        }
    }
}
