/*
 * Sends diagnostic messages from the level-named helpers through WriteLogMsg, which forwards them
 * to SiCLogger when development logging is on and the message passes a trace-level filter, and
 * which can also stop in the debugger at a configurable break level. The filter level is looked up
 * in three places in turn: a TraceLevel attached property on a DependencyObject source, then a
 * per-type list filled by SetTraceLevel with a Type, and finally the global TraceLevel. The same
 * static state detects whether the host process is a designer and can trace keyboard focus changes
 * through a class handler.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Effects;

namespace FenraNo.Diagnostics
{
#pragma warning disable 0169
    public static class SiCDebugHelper
    {
        /// <summary>
        /// A message whose reason is at or above this value triggers Debugger.Break, and None turns
        /// breaking off. This check does not depend on the logging switch or on any trace level.
        /// </summary>
        private static SiEDebugReason breakLevel = SiEDebugReason.None;

        /// <summary>
        /// This is the fallback filter for messages without a source or whose source has no level
        /// of its own. Its start value is read from the logger's global threshold during static
        /// initialization.
        /// </summary>
        private static SiEDebugReason traceLevel = SiCLogger.GetGlobalThresholdSiEDebugReason();

        /// <summary>
        /// The default, Ignore, means "not set on this element", so GetTraceLevel falls through to
        /// the type list and IsLogable falls back to the global level.
        /// </summary>
        public static readonly DependencyProperty TraceLevelProperty = DependencyProperty.RegisterAttached(
            "TraceLevel", typeof(SiEDebugReason), typeof(SiCDebugHelper),
            new FrameworkPropertyMetadata(SiEDebugReason.Ignore, TraceLevelPropertyChanged));

        /// <summary>
        /// NotTested is the first member, so the zero-initialized cache field starts there.
        /// IsInDesigner relies on Devenv and Blend being declared after Other.
        /// </summary>
        enum InProcess
        {
            NotTested,
            Other,
            Devenv,
            Blend
        }

        private static InProcess inProcess;

        private static SiCDebugHelper.InProcess GetProcess()
        {
            // The process name is read once and cached. Lower-casing lets "Blend" and "blend" both
            // map to Blend.
            if (inProcess == InProcess.NotTested)
            {
                switch (Process.GetCurrentProcess().ProcessName.ToLower())
                {
                    case "devenv":
                        inProcess = InProcess.Devenv;
                        break;
                    case "blend":
                        inProcess = InProcess.Blend;
                        break;
                    default:
                        inProcess = InProcess.Other;
                        break;
                }
            }
            return inProcess;
        }

        public static bool IsInDesigner
        {
            get { return GetProcess() >  InProcess.Other; }
        }

        public static bool IsInBlend
        {
            get { return GetProcess() == InProcess.Blend; }
        }

        public static SiEDebugReason BreakLevel
        {
            get { return breakLevel; }
            set { breakLevel = value; }
        }

        public static SiEDebugReason TraceLevel
        {
            get { return traceLevel; }
            set { traceLevel = value; }
        }

        public static void Information(SiCCallSiteInfo callSite, string format, params object[] args)
        {
            // Overloads without a source pass "-" as the source. A string has no attached
            // property, so only a type entry that matches string (such as a non-exclusive entry
            // for object) or else the global level decides the filter.
            WriteLogMsg(callSite, SiEDebugReason.Info, "-", format, args);
        }

        public static void Information(SiCCallSiteInfo callSite, object source, string format, params object[] args)
        {
            WriteLogMsg(callSite, SiEDebugReason.Info, source, format, args);
        }

        public static void Debug(SiCCallSiteInfo callSite, string format, params object[] args)
        {
            WriteLogMsg(callSite, SiEDebugReason.Debug, "-", format, args);
        }

        public static void DebugWithSource(SiCCallSiteInfo callSite, object source, string format, params object[] args)
        {
            WriteLogMsg(callSite, SiEDebugReason.Debug, source, format, args);
        }

        public static void Trace(SiCCallSiteInfo callSite, string format, params object[] args)
        {
            WriteLogMsg(callSite, SiEDebugReason.Trace, "-", format, args);
        }

        public static void TraceWithSource(SiCCallSiteInfo callSite, object source, string format, params object[] args)
        {
            WriteLogMsg(callSite, SiEDebugReason.Trace, source, format, args);
        }

        public static void Warning(SiCCallSiteInfo callSite, string format, params object[] args)
        {
            WriteLogMsg(callSite, SiEDebugReason.Warning, "-", format, args);
        }

        public static void WarningWithSource(SiCCallSiteInfo callSite, object source, string format, params object[] args)
        {
            WriteLogMsg(callSite, SiEDebugReason.Warning, source, format, args);
        }

        public static void Error(SiCCallSiteInfo callSite, string format, params object[] args)
        {
            WriteLogMsg(callSite, SiEDebugReason.Error, "-", format, args);
        }

        public static void ErrorWithSource(SiCCallSiteInfo callSite, object source, string format, params object[] args)
        {
            WriteLogMsg(callSite, SiEDebugReason.Error, source, format, args);
        }

        /// <summary>
        /// <see cref="ErrorWithSource(SiCCallSiteInfo, object, string, object[])"/> for a plain message; the call
        /// site is that of the caller.
        /// </summary>
        public static void ErrorWithSource(object source, string message, [CallerMemberName] string callerMember = null, [CallerFilePath] string callerFile = null, [CallerLineNumber] int callerLine = 0)
        {
            // The message is the single argument to "{0}", so braces inside it print literally
            // instead of being read as format items.
            WriteLogMsg(new SiCCallSiteInfo(callerMember, callerFile, callerLine), SiEDebugReason.Error, source, "{0}", message);
        }

        /// <summary>
        /// <see cref="TraceWithSource"/> with the object itself as source; the call site is that of the caller.
        /// </summary>
        public static void Trace(this object source, string format, object arg0, [CallerMemberName] string callerMember = null, [CallerFilePath] string callerFile = null, [CallerLineNumber] int callerLine = 0)
        {
            // As an extension method this can be called as someObject.Trace(...). The caller
            // attributes fill in the call site, and the object's own trace level applies.
            WriteLogMsg(new SiCCallSiteInfo(callerMember, callerFile, callerLine), SiEDebugReason.Trace, source, format, arg0);
        }

        public static void Fatal(SiCCallSiteInfo callSite, string format, params object[] args)
        {
            WriteLogMsg(callSite, SiEDebugReason.Fatal, "-", format, args);
        }

        public static void FatalWithSource(SiCCallSiteInfo callSite, object source, string format, params object[] args)
        {
            WriteLogMsg(callSite, SiEDebugReason.Fatal, source, format, args);
        }

        public static void WriteLogMsg(SiCCallSiteInfo callSite, SiEDebugReason reason, object source, string format, params object[] args)
        {
            // Formatting runs only after both the development switch and the level filter pass, so
            // filtered messages never reach string.Format.
            if (SiCLogger.IsDevelopmentLoggingEnabled && IsLogable(reason, source))
            {
                SiCLogger.Log(SiEDebugReasonToSiELogLevel(reason),
                 GetFormattedText(format, args), callSite.CallerMemberName, callSite.CallerFilePath, callSite.CallerLineNumber);
            }
            // Example: with BreakLevel Warning, any reason comparing at or above Warning breaks,
            // even if it was not logged.
            if (breakLevel > SiEDebugReason.None && reason >= breakLevel)
            {
                Debugger.Break();
            }
        }

        private static string GetFormattedText(string format, params object[] args)
        {
            try
            {
                return string.Format(format, args);
            }
            catch (Exception)
            {
                // A format that refers to more arguments than were supplied throws. The retry pads
                // the array with three extra null slots, so up to three missing items render
                // empty. Example: "{0} {1}" with one argument first throws, then formats {1} as
                // empty. A format still invalid after padding, or a null format, throws out of
                // this method.
                object[] padded = new object[(args == null ? 0 : args.Length) + 3];
                if (args != null) args.CopyTo(padded, 0);
                return string.Format(format, padded);
            }
        }

        private static bool IsLogable(SiEDebugReason reason, object source)
        {
            SiEDebugReason level;
            // A null source, or one whose level is Ignore, uses the global traceLevel. A level not
            // above None blocks every message; otherwise a message passes when its reason is at or
            // above the level.
            if (source == null || (level = GetTraceLevel(source)) == SiEDebugReason.Ignore)
            {
                level = traceLevel;
            }
            return level > SiEDebugReason.None && reason >= level;
        }

        private static SiELogLevel SiEDebugReasonToSiELogLevel(SiEDebugReason reason)
        {
            switch(reason)
            {
                case SiEDebugReason.Trace:
                    return SiELogLevel.Trace;
                case SiEDebugReason.Debug:
                    return SiELogLevel.Debug;
                case SiEDebugReason.Info:
                    return SiELogLevel.Info;
                case SiEDebugReason.Warning:
                    return SiELogLevel.Warning;
                case SiEDebugReason.Error:
                    return SiELogLevel.Error;
                case SiEDebugReason.Fatal:
                    return SiELogLevel.Fatal;
                default:
                    // Reasons with no matching log level, such as None or Ignore, are logged as
                    // Trace.
                    return SiELogLevel.Trace;
            }
        }

        /// <summary>
        /// Produces a short label for log text, checking in this order. Null gives "-". Primitives,
        /// enums and strings are quoted, so 5 becomes '5'. A name from SiCWpfTools.GetName gives
        /// the full type name followed by the quoted name. A ToString result already containing the
        /// short type name (as the default ToString does) is used as is. Any other non-null
        /// ToString result is prefixed with the full type name.
        /// </summary>
        public static object IndentifyObject(object obj)
        {
            if (obj == null)
                return "-";
            Type type = obj.GetType();
            if (type.IsPrimitive || type.IsEnum || obj is string)
            {
                return string.Format("'{0}'", obj);
            }
            string name = SiCWpfTools.GetName(obj, false);
            if (name != null)
            {
                return string.Format("{0} '{1}'", type.FullName, name);
            }
            name = obj.ToString();
            if (name != null && name.IndexOf(type.Name, StringComparison.InvariantCulture) >= 0)
            {
                return name;
            }
            if (name != null)
            {
                return string.Format("{0} '{1}'", type.FullName, name);
            }
            return type.FullName;
        }
        
        public static SiEDebugReason GetTraceLevel(DependencyObject obj)
        {
            // An element that was never assigned a level returns the metadata default, Ignore.
            return (SiEDebugReason)obj.GetValue(TraceLevelProperty);
        }

        public static void SetTraceLevel(DependencyObject obj, SiEDebugReason value)
        {
            obj.SetValue(TraceLevelProperty, value);
        }

        private static void TraceLevelPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
#pragma warning disable 0219
            DependencyObject obj = sender;
            if (obj != null)
            {
                SiEDebugReason level = (SiEDebugReason)args.NewValue;
            }
        }

        /// <summary>
        /// With forThisTypeOnly true, an entry matches only the exact type; with false, it also
        /// matches derived types and implementers.
        /// </summary>
        private struct TraceLevelType
        {
            public Type type;
            public SiEDebugReason level;
            public bool forThisTypeOnly;
        }

        private static List<TraceLevelType> traceLevelTypes;

        public static SiEDebugReason GetTraceLevel(object source)
        {
            if (source != null)
            {
                DependencyObject dob = source as DependencyObject;
                if (dob != null)
                {
                    SiEDebugReason result = GetTraceLevel(dob);
                    if (result != SiEDebugReason.Ignore)
                        return result;
                }
                if (traceLevelTypes != null && traceLevelTypes.Count > 0)
                {
                    // A Type passed as the source is matched as that type, not as System.Type, so
                    // a type's level can be queried without an instance.
                    Type t = source as Type;
                    if (t == null)
                        t = source.GetType();
                    if (t != null)
                    {
                        // The list is scanned from the end, so later-added entries win. Example:
                        // add Control non-exclusive at Debug, then Button exclusive at Error. A
                        // Button source gets Error, while a TextBox or a Button subclass gets
                        // Debug.
                        for (int i = traceLevelTypes.Count - 1; i >= 0; i--)
                        {
                            TraceLevelType tlt = traceLevelTypes[i];
                            if (tlt.forThisTypeOnly)
                            {
                                if (tlt.type == t)
                                    return tlt.level;
                            }
                            else
                            {
                                if (tlt.type.IsAssignableFrom(t))
                                    return tlt.level;
                            }
                        }
                    }
                }
            }
            return SiEDebugReason.Ignore;
        }

        /// <summary>
        /// A DependencyObject gets the attached property and forThisTypeOnly is ignored. A Type
        /// updates or appends a list entry. Any other source changes nothing.
        /// </summary>
        public static void SetTraceLevel(object source, SiEDebugReason traceLevel, bool forThisTypeOnly = true)
        {
            DependencyObject dob = source as DependencyObject;
            if (dob != null)
            {
                SetTraceLevel(dob, traceLevel);
            }
            else
            {
                Type type = source as Type;
                if (type != null)
                {
                    if (traceLevelTypes == null)
                    {
                        traceLevelTypes = new List<TraceLevelType>();
                    }
                    // An existing entry for the same type is replaced in place and keeps its scan
                    // position. Only a new type is appended, which gives it priority.
                    for (int i = traceLevelTypes.Count - 1; i >= 0; i--)
                    {
                        if (traceLevelTypes[i].type == type)
                        {
                            traceLevelTypes[i] = new TraceLevelType { type = type, forThisTypeOnly = forThisTypeOnly, level = traceLevel };
                            return;
                        }
                    }
                    traceLevelTypes.Add(new TraceLevelType { type = type, forThisTypeOnly = forThisTypeOnly, level =  traceLevel });
                }
            }
        }

        private static bool traceKeyboardFocus;
        private static RoutedEventHandler keyboardFocusHandler;

        public static bool TraceKeyboardFocus
        {
            get
            {
                return traceKeyboardFocus;
            }
            set
            {
                if (traceKeyboardFocus != value)
                {
                    // The class handler is registered on the first switch-on and stays registered.
                    // Switching off only clears the flag that UIElement_GotFocus checks.
                    if(value && keyboardFocusHandler == null)
                    {
                        keyboardFocusHandler = new RoutedEventHandler(UIElement_GotFocus);
                        EventManager.RegisterClassHandler(typeof(UIElement), Keyboard.GotKeyboardFocusEvent, keyboardFocusHandler);
                    }
                    traceKeyboardFocus = value;
                }
            }
        }

        private static void UIElement_GotFocus(object sender, RoutedEventArgs e)
        {
            // The class handler runs for each UIElement on the event route, so one focus change
            // can log once per element. Each element's own trace level decides whether its line is
            // logged. The default call site carries no caller information.
            if(traceKeyboardFocus)
            {
                SiCDebugHelper.TraceWithSource(new SiCCallSiteInfo(),
                    sender,
                    "KeyboardFocus = {0}\n\t->FocusScope = {1}",
                    SiCVisualTreeTools.VisualToString(e.OriginalSource as DependencyObject),
                    SiCVisualTreeTools.VisualToString(FocusManager.GetFocusScope(e.OriginalSource as DependencyObject)));
                object f = e.OriginalSource;
                object mainWindow = Application.Current.MainWindow;
            }
        }
    }
}
