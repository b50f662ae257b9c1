/*
 * Turns protection error codes and their parameter dictionaries into localized message boxes and
 * maps the user's choice to a DialogResult. ShowMessage first registers each request with the
 * static MessageManagement, so threads reporting the same problem at the same time share one lock
 * object and one stored result. It then calls ShowSiCMainMessageBox, which picks the caption, text
 * and icon by code. Warning codes are not shown at once but are queued in WarningList until
 * StartupMessage replays them. The remaining members look up texts in code tables or an ini file,
 * build category and license strings, and write a log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Windows;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using VelleVan.Consts;
using SiCResourceManager = TorsaZo.LanreLixResourceManager;



namespace TorsaZo
{
    public class UserMessage
    {
        /// <summary>
        /// Firm code whose license entry decides the text for error code 0; testFirmCode is
        /// accepted as well only when SiCGlobals.isAllFirmCodes is set.
        /// </summary>
        private const int evvovikFirmCode = 101512;
        private const int testFirmCode = 10;

        /// <summary>
        /// A warning held back by ShowSiCMainMessageBox and shown later by StartupMessage with the
        /// same caption, text and type.
        /// </summary>
        private struct WarningMessage
        {
            public string msgCaption;
            public string msgText;
            public EMessageBoxType msgType;
        }

        /// <summary>
        /// Created on the first queued warning; null means nothing has been queued yet.
        /// </summary>
        private List<WarningMessage> WarningList;

        /// <summary>
        /// Caption that GetTexts falls back to when a table entry has no Caption pair.
        /// </summary>
        private const string WindowTitle = "WIBU-SYSTEMS protected application";

        /// <summary>
        /// Each entry pairs an error code with key/text pairs such as Caption, Headline and
        /// MainText; GetErrorText searches these tables by code.
        /// </summary>
        private List<Pair<int, List<Pair<string, string>>>> CodeMeterErrorMessages;
        private List<Pair<int, List<Pair<string, string>>>> WibuKeyErrorMessages;

        private bool Gui;
        private bool Logging;
        private string LogPath;
        private int RetryTimeout;
        private int NumberOfRetries;
        private bool AppendPidToLog;
        private string BuyUrl;
        private string Logo;
        private string BuyText;
        private string OkButton;
        private string CancelButton;
        private string RetryButton;
        private string IgnoreButton;
        private string AbortButton;
        private string BuyNowButton;
        private bool BuyHint;
        private string UnitCounterWarningLabelText;
        private string ExpirationTimeWarningLabelText;

        /// <summary>
        /// Selects the window used for boxes: Bright picks the fluent window and any other value
        /// the LanreLix window. The constructor switches it to Bright.
        /// </summary>
        private EColorSchemes useColorScheme = EColorSchemes.Default;

        private StreamWriter LoggingStreamWriter;

        private IniFile iniFile;
        private int Retries;
        private DateTime LastRetry;

        /// <summary>
        /// Static, so each new UserMessage replaces the dictionary for all instances.
        /// </summary>
        public static ResourceDictionary UserMessageResourceDictionary;



        // -------------------------------------------------------------------------
        //  Constructor
        // -------------------------------------------------------------------------
        public UserMessage()
        {
            useColorScheme = EColorSchemes.Bright;
            try
            {
                // Loads the shared XAML resources of this assembly by pack URI. If loading throws,
                // control jumps to the catch, so none of the defaults below are set.
                UserMessageResourceDictionary = new ResourceDictionary();
                Uri uri = new Uri("/TorsaZo;component/SiCommonResources.xaml", UriKind.Relative);
                UserMessageResourceDictionary = System.Windows.Application.LoadComponent(uri) as ResourceDictionary;



                CodeMeterErrorMessages = new List<Pair<int, List<Pair<string, string>>>>();
                WibuKeyErrorMessages = new List<Pair<int, List<Pair<string, string>>>>();
                LastRetry = DateTime.UtcNow;

                Gui = true;  // default: Use GUI (not console)
                Logging = false;  // default: No logging
                LogPath = "";  // default: Empty
                RetryTimeout = 5; // default: 5 seconds
                NumberOfRetries = 3;  // default: 3 retries
                AppendPidToLog = false;  // default: No adding of PID to log file name
                BuyUrl = "";  // default: Empty url
                Logo = "";  // default: Empty logo
                BuyText = "";  // default: Empty text

                OkButton = "&OK";  // default: OK
                CancelButton = "&Cancel";  // default: Cancel
                RetryButton = "&Retry";  // default: Retry
                IgnoreButton = "&Ignore";  // default: Ignore
                AbortButton = "&Abort";  // default: Abort
                BuyNowButton = "&Buy Now";  // default: Buy Now

                ExpirationTimeWarningLabelText = "Days:";
                UnitCounterWarningLabelText = "Units:";

                BuyHint = false;  // default: No BuyHint

                LoggingStreamWriter = null;
            }

            // Exceptions
            catch (Exception exception)
            {
                // A failure during setup is shown in a plain Windows Forms box instead of being
                // rethrown, so the object is still created.
                System.Windows.Forms.MessageBox.Show(exception.Message.ToString());
            }
        }

        /// <summary>
        /// Static, so requests from all UserMessage instances share one de-duplication list.
        /// </summary>
        private static MessageManagement mm = new MessageManagement();

        /// <summary>
        /// Tracks in-flight messages so that concurrent ShowMessage calls for the same problem
        /// share one lock object and one result. Enter and Leave must be called in pairs: each
        /// Enter raises the entry's counter, and each Leave lowers it and removes the entry when it
        /// reaches zero.
        /// </summary>
        private class MessageManagement
        {
            /// <summary>
            /// One lock guards all list operations, because Enter and Leave run on whichever
            /// threads report errors.
            /// </summary>
            private static object Sync = new object();

            /// <summary>
            /// First counts the callers sharing the entry. Second holds the result recorded by
            /// Leave, and is None until then. Third is the request dictionary whose "Sync" object
            /// is shared.
            /// </summary>
            private List<Triple<int, System.Windows.Forms.DialogResult, Dictionary<string, object>>> _Results;

            public MessageManagement()
            {
                _Results = new List<Triple<int, System.Windows.Forms.DialogResult, Dictionary<string, object>>>();
            }

            /// <summary>
            /// If a matching entry exists, GetFromList copies its Sync object into Result and
            /// raises its count. Otherwise Result gets a fresh Sync object and becomes a new entry
            /// with count 1.
            /// </summary>
            public void Enter(Dictionary<string, object> Result)
            {
                lock (Sync)
                {
                    // On a match the method returns early: Result already holds the shared Sync
                    // and the count was raised, so no second entry is added.
                    if (GetFromList(Result)) { return; }
                    // insert to List and return new object
                    Result.Add("Sync", new object());
                    _Results.Add(new Triple<int, System.Windows.Forms.DialogResult, Dictionary<string, object>>(1, System.Windows.Forms.DialogResult.None, Result));
                    return;
                }
            }

            /// <summary>
            /// Runs under the same lock as Enter, so the counter and the stored result change
            /// together.
            /// </summary>
            public void Leave(Dictionary<string, object> Result, ref System.Windows.Forms.DialogResult res)
            {
                lock (Sync)
                {
                    RemoveFromList(Result, ref res);
                    return;
                }
            }

            /// <summary>
            /// Matching rules by AxProtectorErrorCode: 100001, 100002, 100006, 100007 and 100008
            /// match on the code alone. 100004 needs an equal inner ErrorCode and, unless that code
            /// is 100000 or 100010, an equal CopyProtectionSystem and License too. 100009 needs
            /// CopyProtectionSystem and License, and 100011 adds ErrorCode. Any other code compares
            /// the Licenses lists. RemoveFromList applies the same rules; both must stay identical,
            /// or a Leave would not find the entry that Enter counted.
            /// </summary>
            private bool GetFromList(Dictionary<string, object> Result)
            {
                foreach (var Triple in _Results)
                {
                    Dictionary<string, object> d1 = Triple.Third;
                    if ((int)d1["AxProtectorErrorCode"] == (int)Result["AxProtectorErrorCode"])
                    {
                        switch ((int)d1["AxProtectorErrorCode"])
                        {
                            case 100001: SetSync(Result, d1); Triple.First++;
                                return true;
                            case 100002: SetSync(Result, d1); Triple.First++;
                                return true;
                            case 100004:
                                if (CompareParameter(d1, Result, "ErrorCode"))
                                {
                                    switch ((int)((Dictionary<string, object>)Result["Parameters"])["ErrorCode"])
                                    {
                                        case 100000: SetSync(Result, d1); Triple.First++;
                                            return true;
                                        case 100010: SetSync(Result, d1); Triple.First++;
                                            return true;
                                    }
                                    if (CompareParameter(d1, Result, "CopyProtectionSystem") && CompareParameter(d1, Result, "License") && CompareParameter(d1, Result, "ErrorCode")) { SetSync(Result, d1); Triple.First++; return true; }
                                }
                                break;
                            case 100006: SetSync(Result, d1); Triple.First++;
                                return true;
                            case 100007: SetSync(Result, d1); Triple.First++;
                                return true;
                            case 100008: SetSync(Result, d1); Triple.First++;
                                return true;
                            case 100009:
                                if (CompareParameter(d1, Result, "CopyProtectionSystem") && CompareParameter(d1, Result, "License")) { SetSync(Result, d1); Triple.First++; return true; }
                                break;
                            case 100011:
                                if (CompareParameter(d1, Result, "CopyProtectionSystem") && CompareParameter(d1, Result, "License") && CompareParameter(d1, Result, "ErrorCode")) { SetSync(Result, d1); Triple.First++; return true; }
                                break;
                            default:
                                if (CompareParameter(d1, Result, "Licenses")) { SetSync(Result, d1); Triple.First++; return true; }
                                break;
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// Compares one named parameter of two requests. A dictionary holding "Parameters" is
            /// compared through that nested dictionary, and d2 must then carry one too, since it is
            /// cast without a check. Value types and strings compare with Equals. A name missing on
            /// either side, lists of different lengths or any other object type give false; for
            /// example, Licenses lists of 2 and 3 entries never match.
            /// </summary>
            private bool CompareParameter(Dictionary<string, object> d1, Dictionary<string, object> d2, string Name)
            {
                if (d1.ContainsKey("Parameters"))
                {
                    return CompareParameter((Dictionary<string, object>)d1["Parameters"], (Dictionary<string, object>)d2["Parameters"], Name);
                }
                else if ((d1.ContainsKey(Name) && d2.ContainsKey(Name)))
                {
                    if ((d1[Name].GetType().IsValueType) || (d1[Name] is string))
                    {
                        return d1[Name].Equals(d2[Name]);
                    }
                    else if (d1[Name] is Dictionary<string, object>)
                    {
                        // An empty nested dictionary yields true, because retVal starts true and
                        // nothing clears it.
                        bool retVal = true;
                        foreach (string name in ((Dictionary<string, object>)d1[Name]).Keys)
                        {
                            if (d2.ContainsKey(name))
                                retVal &= CompareParameter((Dictionary<string, object>)d1[Name], (Dictionary<string, object>)d2[Name], name);
                        }
                        return retVal;
                    }
                    else if (d1[Name] is List<Dictionary<string, object>> && ((List<Dictionary<string, object>>)d1[Name]).Count == ((List<Dictionary<string, object>>)d2[Name]).Count)
                    {
                        bool retVal = true;
                        for (int i = 0; i < ((List<Dictionary<string, object>>)d1[Name]).Count; i++)
                        {
                            foreach (string name in ((List<Dictionary<string, object>>)d1[Name])[i].Keys)
                            {
                                if (((List<Dictionary<string, object>>)d2[Name])[i].ContainsKey(name))
                                    retVal &= CompareParameter(((List<Dictionary<string, object>>)d1[Name])[i], ((List<Dictionary<string, object>>)d2[Name])[i], name);
                            }
                        }
                        return retVal;
                    }
                }
                return false;
            }

            /// <summary>
            /// Add throws if Target already has a Sync key, so each request dictionary may pass
            /// through Enter only once.
            /// </summary>
            private void SetSync(Dictionary<string, object> Target, Dictionary<string, object> Source)
            {
                Target.Add("Sync", Source["Sync"]);
            }

            private void RemoveFromList(Dictionary<string, object> Result, ref System.Windows.Forms.DialogResult res)
            {
                // Walks by index so that DecreaseCounter can remove the matched entry; the method
                // returns right after that, so the shifted indices are never used.
                for (var i = 0; i < _Results.Count; i++)
                {
                    Dictionary<string, object> d1 = _Results[i].Third;
                    if ((int)d1["AxProtectorErrorCode"] == (int)Result["AxProtectorErrorCode"])
                    {
                        switch ((int)d1["AxProtectorErrorCode"])
                        {
                            case 100001: GetOrSetResult(i, ref res); return;
                            case 100002: GetOrSetResult(i, ref res); return;
                            case 100004:
                                if (CompareParameter(d1, Result, "ErrorCode"))
                                {
                                    switch ((int)((Dictionary<string, object>)Result["Parameters"])["ErrorCode"])
                                    {
                                        case 100000: GetOrSetResult(i, ref res); return;
                                        case 100010: GetOrSetResult(i, ref res); return;
                                    }
                                    if (CompareParameter(d1, Result, "CopyProtectionSystem") && CompareParameter(d1, Result, "License") && CompareParameter(d1, Result, "ErrorCode")) { GetOrSetResult(i, ref res); return; }
                                }
                                break;
                            case 100006: GetOrSetResult(i, ref res); return;
                            case 100007: GetOrSetResult(i, ref res); return;
                            case 100008: GetOrSetResult(i, ref res); return;
                            case 100009:
                                if (CompareParameter(d1, Result, "CopyProtectionSystem") && CompareParameter(d1, Result, "License")) { GetOrSetResult(i, ref res); return; }
                                break;
                            case 100011:
                                if (CompareParameter(d1, Result, "CopyProtectionSystem") && CompareParameter(d1, Result, "License") && CompareParameter(d1, Result, "ErrorCode")) { GetOrSetResult(i, ref res); return; }
                                break;
                            default:
                                if (CompareParameter(d1, Result, "Licenses")) { GetOrSetResult(i, ref res); return; }
                                break;
                        }
                    }
                }
            }

            /// <summary>
            /// The first caller to leave writes its result into the entry, and later callers
            /// sharing the entry get the stored value back through res. Because a stored None is
            /// treated as unset, a None written first is overwritten by the next caller that leaves
            /// with another value.
            /// </summary>
            private void GetOrSetResult(int i, ref System.Windows.Forms.DialogResult res)
            {
                if (_Results[i].Second == System.Windows.Forms.DialogResult.None)
                {
                    _Results[i].Second = res;
                }
                else
                {
                    res = _Results[i].Second;
                }
                DecreaseCounter(i);
            }

            /// <summary>
            /// Removing the entry at zero lets a later identical error start a fresh entry with its
            /// own Sync object and result.
            /// </summary>
            private void DecreaseCounter(int i)
            {
                _Results[i].First--;
                if (_Results[i].First == 0) { _Results.RemoveAt(i); }
            }

        }

        /// <summary>
        /// Returns the user's choice for one error report. Example: threads A and B report 100001
        /// together, and both Enter calls share one Sync with count 2. A wins TryEnter, leaves
        /// (recording None), releases the lock and shows its box. B blocks in lock until A
        /// releases, then leaves, reads the stored None and returns DialogResult.None without a
        /// box. A caller whose TryEnter succeeds, even after another caller released, shows its own
        /// box.
        /// </summary>
        public System.Windows.Forms.DialogResult ShowMessage(int AxProtectorErrorCode, Dictionary<string, object> Parameters)
        {
            // Loads the culture from configuration before any resource string is fetched, so all
            // texts below use it.
            SiCResourceManager.InitCulturInfoFromConfig();

            Dictionary<string, object> Result = new Dictionary<string, object>();
            Result.Add("AxProtectorErrorCode", AxProtectorErrorCode);
            Result.Add("Parameters", Parameters);
            // After Enter, Result["Sync"] holds either a fresh object or the one shared with an
            // identical request in flight.
            mm.Enter(Result);

            System.Windows.Forms.DialogResult res = System.Windows.Forms.DialogResult.None;
            if (!Monitor.TryEnter(Result["Sync"]))  // if another thread is in process lock and read shared result
            {
                lock (Result["Sync"]) { mm.Leave(Result, ref res); return res; }
            }
            else  // if there is no other thread in process
            {
                // Leave and Exit happen before the box is shown, so the lock covers only the
                // bookkeeping and not the time the user spends reading.
                mm.Leave(Result, ref res); Monitor.Exit(Result["Sync"]); // leave to ensure other threads  unlock sync value
                res = ShowSiCMainMessageBox(AxProtectorErrorCode, Parameters);
                return res;
            }
        }

        /// <summary>
        /// Returns the named parameter or, when it is absent, a default by type: 0 for int, an
        /// empty string for string, DateTime.Now for DateTime and null otherwise. A present value
        /// is returned as stored, so the caller's cast still fails if its type differs.
        /// </summary>
        private object GetParameter(Dictionary<string, object> Parameters, string parameterName, Type returnType)
        {
            if (Parameters.ContainsKey(parameterName))
                return Parameters[parameterName];
            else
            {
                if (returnType == typeof(int))
                    return 0;
                else if (returnType == typeof(string))
                    return string.Empty;
                else if (returnType == typeof(DateTime))
                    return DateTime.Now;
                else return null;
            }
        }


        /// <summary>
        /// Shows a caption, text and icon type in the window chosen by useColorScheme;
        /// StartupMessage uses it to replay queued warnings.
        /// </summary>
        private void ShowSiCMessageBox(string msgCaption, string msgText, EMessageBoxType msgType)
        {
            SiSMessageBoxData SiCmsgBoxPara = new SiSMessageBoxData();

            SiCmsgBoxPara.useColorScheme = useColorScheme;
            SiCmsgBoxPara.sCaption = msgCaption;
            SiCmsgBoxPara.sText = msgText;
            SiCmsgBoxPara.eType = msgType;

            if (SiCmsgBoxPara.useColorScheme == EColorSchemes.Bright)
            {
                SiCMessageBoxFluentWindow.Show(null, SiCmsgBoxPara, IntPtr.Zero);
            }
            else
            {
                LanreLixMessageBoxWindow.Show(null, SiCmsgBoxPara, IntPtr.Zero);
            }
        }


        /// <summary>
        /// Builds the box data for one code, then shows or queues it, and maps the outcome to a
        /// DialogResult. Cases 100001, 100002, 100007 and 100008 queue a warning and return OK at
        /// once. Every other case shows a box, whose Retry choice returns Retry and whose stop icon
        /// returns Cancel.
        /// </summary>
        public System.Windows.Forms.DialogResult ShowSiCMainMessageBox(int AxProtectorErrorCode, Dictionary<string, object> Parameters)
        {
            SiSMessageBoxData SiCmsgBoxPara = new SiSMessageBoxData();
            // The stop icon is the default, and only the queued cases change it, so every box
            // actually shown carries it.
            SiCmsgBoxPara.eType = EMessageBoxType.eMBT_IconStop;
            SiCmsgBoxPara.useColorScheme = useColorScheme; 

            bool showMessageBox = true;

            // Set only for license error 224 under code 0; after the stop box it makes the method
            // open the firmware update PDF.
            bool needDisableFeatureActivationGui = false;

            try
            {
                SiCmsgBoxPara.sCaption = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Main_Caption);
                switch (AxProtectorErrorCode)
                {
                    case 0:
                        // FirmCode must be boxed as uint and ErrorCode as int. Any other boxed
                        // type throws InvalidCastException, which the outer catch turns into the
                        // unknown-error text.
                        List<Dictionary<string, object>> licences = (List<Dictionary<string, object>>)Parameters["Licenses"];
                        bool cmFoundCheck = false;
                        foreach (Dictionary<string, object> license in licences)
                        {
                            // Only the first license with an accepted firm code decides the text,
                            // because the break leaves the loop. License error 200 selects
                            // Error_NoDongleFound, 224 selects Error_WrongDongleFirmware, and any
                            // other code selects Error_NoDongle.
                            if (!SiCGlobals.isAllFirmCodes)
                            {
                                if ((uint)license["FirmCode"] == evvovikFirmCode)
                                {
                                    switch ((int)license["ErrorCode"])
                                    {
                                        case 200: SiCmsgBoxPara.sText = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Error_NoDongleFound); break;
                                        case 224:
                                            SiCmsgBoxPara.sText = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Error_WrongDongleFirmware);
                                            needDisableFeatureActivationGui = true;
                                            break;
                                        default: SiCmsgBoxPara.sText = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Error_NoDongle); break;
                                    }
                                    cmFoundCheck = true;
                                    break;
                                }
                            }
                            else
                            {
                                if ((uint)license["FirmCode"] == testFirmCode || (uint)license["FirmCode"] == evvovikFirmCode)
                                {
                                    switch ((int)license["ErrorCode"])
                                    {
                                        case 200: SiCmsgBoxPara.sText = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Error_NoDongleFound); break;
                                        case 224:
                                            SiCmsgBoxPara.sText = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Error_WrongDongleFirmware);
                                            needDisableFeatureActivationGui = true;
                                            break;
                                        default: SiCmsgBoxPara.sText = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Error_NoDongle); break;
                                    }
                                    cmFoundCheck = true;
                                    break;
                                }
                            }
                        }
                        // An empty list, or one without an accepted firm code, falls back to
                        // Error_NoDongle.
                        if (!cmFoundCheck)
                        {
                            SiCmsgBoxPara.sText = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Error_NoDongle);
                        }
                        break;
                    case 1: SiCmsgBoxPara.sText = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Error_NoLicense); break;
                    case 100000:
                        SiCmsgBoxPara.sCaption = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Caption_VersionTooOld);
                        // The version parameters are cast directly, so a missing key throws and
                        // the catch below shows the unknown-error text instead.
                        SiCmsgBoxPara.sText = String.Format(SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Error_VersionTooOld), (Version)Parameters["RequiredVersion"], (Version)Parameters["InstalledVersion"]); break;
                    case 100001:
                        showMessageBox = false;
                        SiCmsgBoxPara.sCaption = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Caption_ExpirationTime);

                        // A missing ExpirationTime falls back to DateTime.Now. This differs from
                        // UtcNow only by the local offset, which is less than a day, so
                        // daysRemaining becomes 0 and the expired text is used.
                        DateTime expirationTime = (DateTime)GetParameter(Parameters, "ExpirationTime", typeof(DateTime));
                        int daysRemaining = 0;

                        // TotalDays is truncated toward zero. With 2.7 days left the result is 2
                        // and the warning is used; 0.5 gives 0 and -1.5 gives -1, and both take
                        // the expired text.
                        daysRemaining = (int)expirationTime.Subtract(DateTime.UtcNow).TotalDays;
                        if (daysRemaining <= 0)
                        {
                            SiCmsgBoxPara.sText = String.Format(SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Error_ExpirationTime), daysRemaining);
                        }
                        else
                        {
                            SiCmsgBoxPara.sText = String.Format(SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Warning_ExpirationTime), daysRemaining);
                        }

                        SiCmsgBoxPara.eType = EMessageBoxType.eMBT_IconExclamation;
                        break;
                    case 100002:
                        showMessageBox = false;
                        SiCmsgBoxPara.sCaption = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Caption_UnitCounter);
                        // A missing UnitCounter is formatted as 0.
                        int unitCounter = (int)(GetParameter(Parameters, "UnitCounter", typeof(int)));
                        SiCmsgBoxPara.sText = (String.Format(SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Warning_UnitCounter), unitCounter));
                        // The type is stored with the queued warning; StartupMessage passes it to
                        // the window when replaying.
                        SiCmsgBoxPara.eType = EMessageBoxType.eMBT_DefaultButton1;
                        break;
                    case 100004:
                        // ErrorCode is cast directly, so a missing key or a value that is not an
                        // int ends in the catch. Inner 100000 reuses the version texts of
                        // top-level code 100000, and 100010 names the assembly given as
                        // requiredassembly.
                        switch ((int)Parameters["ErrorCode"])
                        {
                            case 100000:
                                SiCmsgBoxPara.sCaption = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Caption_VersionTooOld);
                                SiCmsgBoxPara.sText = String.Format(SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Error_VersionTooOld), (Version)Parameters["RequiredVersion"], (Version)Parameters["InstalledVersion"]); break;
                            case 100010:
                                SiCmsgBoxPara.sCaption = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Caption_Assembly);
                                String requiredassembly = (string)GetParameter(Parameters, "requiredassembly", typeof(string));
                                SiCmsgBoxPara.sText = String.Format(SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Error_AssemblyNotFound), requiredassembly); break;
                            default: SiCmsgBoxPara.sText = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Error_Unknown); break;
                        }
                        break;
                    case 100006:
                        SiCmsgBoxPara.sCaption = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Caption_CertifiedTimeElapsed);
                        SiCmsgBoxPara.sText = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Error_CertifiedTimeElapsed);
                        SiCmsgBoxPara.eType = EMessageBoxType.eMBT_IconStop;
                        break;
                    case 100007:
                        showMessageBox = false;
                        SiCmsgBoxPara.sCaption = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Caption_CertifiedTimeWarning);
                        SiCmsgBoxPara.sText = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Warning_CertifiedTime);
                        SiCmsgBoxPara.eType = EMessageBoxType.eMBT_IconExclamation;
                        break;
                    case 100008:
                        showMessageBox = false;
                        SiCmsgBoxPara.sCaption = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Caption_UsagePeriod);
                        // A missing hours value is formatted as 0.
                        int hourstonextmessage = (int)(GetParameter(Parameters, "hours", typeof(int)));
                        SiCmsgBoxPara.sText = (String.Format(SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Warning_UsagePeriod), hourstonextmessage));
                        SiCmsgBoxPara.eType = EMessageBoxType.eMBT_IconExclamation;
                        break;
                    case 100009:
                        SiCmsgBoxPara.sCaption = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Caption_SystemTimeDifference);
                        SiCmsgBoxPara.sText = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Error_SystemTimeDifference); break;
                    case 100010:
                        SiCmsgBoxPara.sCaption = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Caption_WrongVersion);
                        SiCmsgBoxPara.sText = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Error_WrongVersion); break;
                    case 100011:
                        SiCmsgBoxPara.sCaption = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Caption_RuntimeCheck);
                        // A missing FirmProductCode is formatted as an empty string through
                        // GetParameter's default.
                        String FirmProductCode = (string)GetParameter(Parameters, "FirmProductCode", typeof(string));
                        SiCmsgBoxPara.sText = String.Format(SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Error_RuntimeCheck), FirmProductCode); break;
                    case 100012:
                        SiCmsgBoxPara.sCaption = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Caption_AssemblyMissing);
                        SiCmsgBoxPara.sText = String.Format(SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Error_AssemblyMissing)); break;

                    case 100013:
                        SiCmsgBoxPara.sCaption = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Caption_CanceledPeriod);
                        SiCmsgBoxPara.sText = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Error_CanceledPeriod);
                        break;

                    default: SiCmsgBoxPara.sText = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Error_Unknown);
                        break;
                }
            }
            catch
            {
                // Any exception while building the text, such as a missing key or a bad cast,
                // keeps the caption and icon set so far and replaces only the text.
                SiCmsgBoxPara.sText = SiCResourceManager.GetResourceString(SiCResourceManager.SiEStringResource.Error_Unknown);
            }

            if (showMessageBox)
            {
                try
                {
                    if (SiCmsgBoxPara.useColorScheme == EColorSchemes.Bright)
                    {
                        SiCMessageBoxFluentWindow.Show(null, SiCmsgBoxPara, IntPtr.Zero);
                    }
                    else
                    {
                        LanreLixMessageBoxWindow.Show(null, SiCmsgBoxPara, IntPtr.Zero);
                    }

                    // The user's choice is read back from SiCmsgBoxPara after the window returns.
                    if (SiCmsgBoxPara.eResult == EMessageBoxResult.eMBR_Retry)
                    {
                        return System.Windows.Forms.DialogResult.Retry;
                    }
                    else if (SiCmsgBoxPara.eType == EMessageBoxType.eMBT_IconStop || SiCmsgBoxPara.eType == EMessageBoxType.eMBT_IconStop)
                    {
                        // Because every shown box keeps the stop icon, any choice other than Retry
                        // ends in this branch with Cancel.
                        if (needDisableFeatureActivationGui == true)
                        {
                            try
                            {
                                // Looks for the PDF in a culture folder beside the entry
                                // executable. With currentCulture "de-DE" and a base of "de", it
                                // tries dir/de-DE, then dir/de, and otherwise uses dir/en-US
                                // without checking that this file exists. An empty culture string
                                // skips its step.
                                FileInfo exeFileInfo = new FileInfo(System.Reflection.Assembly.GetEntryAssembly().Location);
                                string pdfPath;
                                if (!String.IsNullOrEmpty(SiCGlobals.currentCulture) && File.Exists(Path.Combine(exeFileInfo.DirectoryName, SiCGlobals.currentCulture, SiCGlobals.infoPdfFilename)))
                                {
                                    pdfPath = Path.Combine(exeFileInfo.DirectoryName, SiCGlobals.currentCulture, SiCGlobals.infoPdfFilename);
                                }
                                else if (!String.IsNullOrEmpty(SiCGlobals.currentBaseCulture) && File.Exists(Path.Combine(exeFileInfo.DirectoryName, SiCGlobals.currentBaseCulture, SiCGlobals.infoPdfFilename)))
                                {
                                    pdfPath = Path.Combine(exeFileInfo.DirectoryName, SiCGlobals.currentBaseCulture, SiCGlobals.infoPdfFilename);
                                }
                                else
                                {
                                    pdfPath = Path.Combine(exeFileInfo.DirectoryName, SiCGlobals.defaultCulture, SiCGlobals.infoPdfFilename);
                                }

                                // Starts the PDF by file name; any failure here is swallowed, so
                                // the Cancel result is still returned.
                                Process p = new Process();
                                p.StartInfo.FileName = pdfPath;
                                p.Start();
                            }
                            catch
                            {
                                // ignored
                            }
                        }
                        return System.Windows.Forms.DialogResult.Cancel;
                    }
                    else
                    {
                        return System.Windows.Forms.DialogResult.OK;
                    }
                }
                catch
                {
                    // If the custom window throws, the same text is shown in a standard Windows
                    // Forms box. RetryCancel buttons are used only when eResult already reads
                    // Retry, and that box's result is returned as it is.
                    System.Windows.Forms.DialogResult res2;
                    if (SiCmsgBoxPara.eResult == EMessageBoxResult.eMBR_Retry)
                    {
                        res2 = System.Windows.Forms.MessageBox.Show(SiCmsgBoxPara.sText, SiCmsgBoxPara.sCaption, MessageBoxButtons.RetryCancel);
                    }
                    else
                    {
                        res2 = System.Windows.Forms.MessageBox.Show(SiCmsgBoxPara.sText, SiCmsgBoxPara.sCaption, MessageBoxButtons.OK);
                    }
                    return res2;
                }
            }
            else
            {
                // Queued warnings are collected instead of shown, and the caller gets OK straight
                // away.
                if (WarningList == null)
                {
                    WarningList = new List<WarningMessage>();
                }
                WarningList.Add(new WarningMessage() { msgCaption = SiCmsgBoxPara.sCaption, msgText = SiCmsgBoxPara.sText, msgType = SiCmsgBoxPara.eType });
                return System.Windows.Forms.DialogResult.OK;
            }
        }

        // -------------------------------------------------------------------------
        //  SortErrorCodes
        // -------------------------------------------------------------------------
        private int SortErrorCodes(Pair<int, List<Pair<string, string>>> error1, Pair<int, List<Pair<string, string>>> error2)
        {
            try
            {
                // Orders by error code ascending: 100004 against 100001 gives 3, so 100001 sorts
                // first; equal codes give 0.
                return error1.First - error2.First;
            }

            // Exceptions
            catch (Exception exception)
            {
                System.Windows.Forms.MessageBox.Show(exception.Message.ToString());
                return 0;
            }
        }

        // -------------------------------------------------------------------------
        //  Log
        // -------------------------------------------------------------------------
        private void Log(string Text)
        {
            try
            {
                // Writes only while Logging is set, and the constructor leaves it off.
                if (Logging)
                {
                    // The timestamp is prefixed with no separator. Each line is flushed at once,
                    // so the file stays current if the process ends.
                    Text = DateTime.Now.ToString() + Text;
                    LoggingStreamWriter.WriteLine(Text);
                    LoggingStreamWriter.Flush();
                }
            }

            // Exceptions
            catch (Exception exception)
            {
                System.Windows.Forms.MessageBox.Show(exception.Message.ToString());
            }
        }


        // -------------------------------------------------------------------------
        //  GetErrorText
        // -------------------------------------------------------------------------
        private bool GetErrorText(string CopyProtectionSystem, int ErrorCode, out string Caption, out string Header, out string Text)
        {
            // The out values start empty, so a false return still leaves non-null strings.
            Caption = "";
            Header = "";
            Text = "";

            try
            {
                // List.Find takes a one-argument predicate, so the code to look for goes through
                // the field that FindErrorMessage reads. ThreadStatic keeps lookups on other
                // threads from overwriting it.
                ErrorCodeToBeFound = ErrorCode;
                switch (CopyProtectionSystem)
                {
                    // CodeMeter and CodeMeterAct share one table; any other system name returns
                    // false.
                    case "CodeMeter":
                    case "CodeMeterAct":
                        Pair<int, List<Pair<string, string>>> Element = CodeMeterErrorMessages.Find(FindErrorMessage);
                        if (Element != null)
                        {
                            GetTexts(Element.Second, out Caption, out Header, out Text);
                            return true;
                        }
                        break;
                    case "WibuKey":
                        Element = WibuKeyErrorMessages.Find(FindErrorMessage);
                        if (Element != null)
                        {
                            GetTexts(Element.Second, out Caption, out Header, out Text);
                            return true;
                        }
                        break;
                }
                return false;
            }

            // Exceptions
            catch (Exception exception)
            {
                System.Windows.Forms.MessageBox.Show(exception.Message.ToString());
                return false;
            }
        }

        // -------------------------------------------------------------------------
        //  ErrorCodeToBeFound
        // -------------------------------------------------------------------------
        [ThreadStatic] private static int ErrorCodeToBeFound;

        // -------------------------------------------------------------------------
        //  FindErrorMessage
        // -------------------------------------------------------------------------
        private static bool FindErrorMessage(Pair<int, List<Pair<string, string>>> element)
        {
            try
            {
                // Matches on the code only, so Find returns the first table entry with that code.
                if (element.First == ErrorCodeToBeFound)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            // Exceptions
            catch (Exception exception)
            {
                System.Windows.Forms.MessageBox.Show(exception.Message.ToString());
                return false;
            }
        }

        // -------------------------------------------------------------------------
        //  GetTexts
        // -------------------------------------------------------------------------
        private void GetTexts(List<Pair<string, string>> elements, out string Caption, out string Header, out string Text)
        {
            // Caption falls back to WindowTitle when no Caption pair exists. A repeated key keeps
            // its last value, and unknown keys are ignored.
            Caption = WindowTitle;
            Header = "";
            Text = "";

            try
            {
                foreach (Pair<string, string> pair in elements)
                {
                    switch (pair.First)
                    {
                        case "Caption":
                            Caption = pair.Second;
                            break;
                        case "Headline":
                            Header = pair.Second;
                            break;
                        case "MainText":
                            Text = pair.Second;
                            break;
                    }
                }
            }

            // Exceptions
            catch (Exception exception)
            {
                System.Windows.Forms.MessageBox.Show(exception.Message.ToString());
            }
        }


        /// <summary>
        /// Turns the literal two-character sequences backslash-n and backslash-t in text and header
        /// into real line breaks and tabs, so "A\nB" read from a file becomes two lines. It then
        /// logs the text and returns OK whether or not Gui is set.
        /// </summary>
        private System.Windows.Forms.DialogResult ShowDialog(string Caption, string Header, string Text, MessageBoxButtons Buttons, string ProgressBarLabel, int ProgressBarMax, int ProgressBarValue)
        {
            System.Windows.Forms.MessageBox.Show("!!");
            Text = Text.Replace("\\n", "\n").Replace("\\t", "\t");
            Header = Header.Replace("\\n", "\n").Replace("\\t", "\t");

            Log(Text);

            if (Gui)
            {
                return System.Windows.Forms.DialogResult.OK;
            }
            else
                return System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Replays each queued warning in order. If the custom window throws for one warning, that
        /// warning is shown in a plain Windows Forms box and the loop goes on.
        /// </summary>
        public void StartupMessage(string CopyProtectionSystem)
        {
            if (WarningList != null)
            {
                foreach (WarningMessage wM in WarningList)
                {
                    try
                    {
                        ShowSiCMessageBox(wM.msgCaption, wM.msgText, wM.msgType);
                    }
                    catch
                    {
                        System.Windows.Forms.MessageBox.Show(wM.msgText, wM.msgCaption);
                    }
                }
            }
        }


        // -------------------------------------------------------------------------
        //  SystemTimeDifferenceError
        // -------------------------------------------------------------------------
        private System.Windows.Forms.DialogResult SystemTimeDifferenceError(object Owner, string CopyProtectionSystem, MessageBoxButtons Buttons, MessageBoxIcon Icon, Dictionary<string, object> License)
        {
            // Builds the ini section from the system prefix, for example "CM_SystemTimeDifference"
            // for CodeMeter, and reads its caption, headline and main text from it.
            string Category = GetCpsCategory(CopyProtectionSystem, "SystemTimeDifference");

            string Caption = iniFile.Find(Category, "Caption");
            string Header = iniFile.Find(Category, "Headline");
            string Text = iniFile.Find(Category, "MainText");

            return ShowDialog(Caption, Header, Text, Buttons, null, 0, 0);
        }

        // -------------------------------------------------------------------------
        //  GetCpsCategory
        // -------------------------------------------------------------------------
        private string GetCpsCategory(string CopyProtectionSystem, string Category)
        {
            // CodeMeter and CodeMeterAct get the prefix CM_ and WibuKey gets WK_. Any other name,
            // including null, returns the category unchanged.
            switch (CopyProtectionSystem)
            {
                case "CodeMeter":
                case "CodeMeterAct":
                    return "CM_" + Category;
                case "WibuKey":
                    return "WK_" + Category;
                default:
                    return Category;
            }
        }

        // -------------------------------------------------------------------------
        //  GetLicenseString
        // -------------------------------------------------------------------------
        private string GetLicenseString(Dictionary<string, object> License)
        {
            // FirmCode, ProductCode and FeatureCode must be boxed as uint. Example: CodeMeter with
            // 10 and 3 gives a newline followed by "CodeMeter 10:3". A FeatureCode of 255 appends
            // " FeatureCode 255 (0xff)", while 0 appends nothing.
            string Text = string.Format("\n{0} {1}:{2}", (string)License["CopyProtectionSystem"], (uint)License["FirmCode"], (uint)License["ProductCode"]);

            if ((uint)License["FeatureCode"] != 0)
            {
                Text += string.Format(" FeatureCode {0} (0x{0:x})", (uint)License["FeatureCode"]);
            }

            return Text;
        }

        // -------------------------------------------------------------------------

    }
}
