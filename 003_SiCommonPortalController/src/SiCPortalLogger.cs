/*
 * Wraps the shared SiCLogger in one lazily created instance that the portal controller logs
 * through. EnterCall and LeaveCall write Debug-level trace lines under one fixed logger name, with
 * call arguments joined by "|". The level methods forward a message, an optional exception
 * rendering and the caller's member, file and line, which the compiler fills in at each call site.
 * The *Format variants first expand a composite format string with string.Format. The instance
 * itself is the only state kept.
 */
using System.Runtime.CompilerServices;
using System;
using System.Text;
using FenraNo.Diagnostics;

namespace SiCommonPortalController
{
    internal class SiCPortalLogger
    {
        /// <summary>
        /// Created on first access through Instance or InitInstance and then reused; nothing here
        /// resets it.
        /// </summary>
        private static SiCPortalLogger instance;

        /// <summary>
        /// Calls InitInstance on every read, so callers need no separate set-up step before
        /// logging.
        /// </summary>
        public static SiCPortalLogger Instance
        {
            get
            {
                InitInstance();
                return instance;
            }
        }

        /// <summary>
        /// Creates the instance only when none exists yet; repeated calls keep the first one.
        /// </summary>
        public static void InitInstance()
        {
            if (instance == null)
            {
                instance = new SiCPortalLogger();
            }

        }


        public void EnterCall(string methodName, params Object[] args)
        {
            // Sets the logger's global information only when no product logger name is configured
            // yet, passing the current development-logging flag through unchanged; LeaveCall has
            // no such check.
            if (string.IsNullOrEmpty(SiCLogger.ProductLoggerName))
            {
                SiCLogger.SetGlobalInformation(SiCLogger.IsDevelopmentLoggingEnabled, "CEREC");
            }
            // Arguments are joined with "|": EnterCall("Open", 5, "a") logs "EnterCall: Open with
            // Params 5|a". A null or empty args array logs only the method name.
            if ((args != null) && (args.Length > 0))
                SiCLogger.LogWithLoggerName(SiELogLevel.Debug, "ManagedLogs.SiCPortalLogger.PortalClient", string.Format("EnterCall: {0} with Params {1}", methodName, string.Join("|", args)));
            else
                SiCLogger.LogWithLoggerName(SiELogLevel.Debug, "ManagedLogs.SiCPortalLogger.PortalClient", string.Format("EnterCall: {0}", methodName));

        }

        /// <summary>
        /// Same message shape as EnterCall with a "LeaveCall:" prefix.
        /// </summary>
        public void LeaveCall(string methodName, params Object[] args)
        {
            if ((args != null) && (args.Length > 0))
                SiCLogger.LogWithLoggerName(SiELogLevel.Debug, "ManagedLogs.SiCPortalLogger.PortalClient", string.Format("LeaveCall: {0} with Params {1}", methodName, string.Join("|", args)));
            else
                SiCLogger.LogWithLoggerName(SiELogLevel.Debug, "ManagedLogs.SiCPortalLogger.PortalClient", string.Format("LeaveCall: {0}", methodName));
        }

        /// <summary>
        /// Convert.ToString turns a null message into an empty string before the exception text is
        /// appended; callerMember, callerFile and callerLine come from the compiler unless passed
        /// explicitly. Info, Warn, Error and Fatal follow the same pattern at their own level.
        /// </summary>
        public void Debug(object logMessage, Exception ex = null,
             [CallerMemberName] string callerMember = null,
             [CallerFilePath] string callerFile = null,
             [CallerLineNumber] int callerLine = -1)
        {
            SiCLogger.Debug(
                Convert.ToString(logMessage) + visualizeException(ex),
                callerMember, callerFile, callerLine);
        }

        public void Info(object logMessage, Exception ex = null,
             [CallerMemberName] string callerMember = null,
             [CallerFilePath] string callerFile = null,
             [CallerLineNumber] int callerLine = -1)
        {
            SiCLogger.Info(
                Convert.ToString(logMessage) + visualizeException(ex),
                callerMember, callerFile, callerLine);
        }

        public void Warn(object logMessage, Exception ex = null,
             [CallerMemberName] string callerMember = null,
             [CallerFilePath] string callerFile = null,
             [CallerLineNumber] int callerLine = -1)
        {
            // Warn maps onto SiCLogger.Warning.
            SiCLogger.Warning(
                Convert.ToString(logMessage) + visualizeException(ex),
                callerMember, callerFile, callerLine);
        }

        public void Error(object logMessage, Exception ex = null,
             [CallerMemberName] string callerMember = null,
             [CallerFilePath] string callerFile = null,
             [CallerLineNumber] int callerLine = -1)
        {
            SiCLogger.Error(
                Convert.ToString(logMessage) + visualizeException(ex),
                callerMember, callerFile, callerLine);
        }

        public void Fatal(object logMessage, Exception ex = null,
             [CallerMemberName] string callerMember = null,
             [CallerFilePath] string callerFile = null,
             [CallerLineNumber] int callerLine = -1)
        {
            SiCLogger.Fatal(
                Convert.ToString(logMessage) + visualizeException(ex),
                callerMember, callerFile, callerLine);
        }

        /// <summary>
        /// A null args array is replaced by an empty one so string.Format still runs; a template
        /// that then holds a placeholder such as "{0}" throws FormatException. With args {3, 5},
        /// "Loaded {0} of {1}" becomes "Loaded 3 of 5".
        /// </summary>
        public void DebugFormat(object logMessage, object[] args, Exception ex = null,
             [CallerMemberName] string callerMember = null,
             [CallerFilePath] string callerFile = null,
             [CallerLineNumber] int callerLine = -1)
        {
            if (args == null)
            {
                args = new object[] { };
            }
            SiCLogger.Debug(
                string.Format(Convert.ToString(logMessage), args) + visualizeException(ex),
                callerMember, callerFile, callerLine);
        }

        public void InfoFormat(object logMessage, object[] args, Exception ex = null,
             [CallerMemberName] string callerMember = null,
             [CallerFilePath] string callerFile = null,
             [CallerLineNumber] int callerLine = -1)
        {
            if (args == null)
            {
                args = new object[] { };
            }
            // Unlike DebugFormat, this uses logMessage.ToString(), so a null logMessage throws
            // NullReferenceException here and in the Format methods below.
            SiCLogger.Info(
                string.Format(logMessage.ToString(), args) + visualizeException(ex),
                callerMember, callerFile, callerLine);
        }

        public void WarnFormat(object logMessage, object[] args, Exception ex = null,
             [CallerMemberName] string callerMember = null,
             [CallerFilePath] string callerFile = null,
             [CallerLineNumber] int callerLine = -1)
        {
            if (args == null)
            {
                args = new object[] { };
            }
            SiCLogger.Warning(
                string.Format(logMessage.ToString(), args) + visualizeException(ex),
                callerMember, callerFile, callerLine);
        }

        public void ErrorFormat(object logMessage, object[] args, Exception ex = null,
             [CallerMemberName] string callerMember = null,
             [CallerFilePath] string callerFile = null,
             [CallerLineNumber] int callerLine = -1)
        {
            if (args == null)
            {
                args = new object[] { };
            }
            SiCLogger.Error(
                string.Format(logMessage.ToString(), args) + visualizeException(ex),
                callerMember, callerFile, callerLine);
        }

        public void FatalFormat(object logMessage, object[] args, Exception ex = null,
             [CallerMemberName] string callerMember = null,
             [CallerFilePath] string callerFile = null,
             [CallerLineNumber] int callerLine = -1)
        {
            if (args == null)
            {
                args = new object[] { };
            }
            SiCLogger.Fatal(
                string.Format(logMessage.ToString(), args) + visualizeException(ex),
                callerMember, callerFile, callerLine);
        }

        /// <summary>
        /// Returns an empty string for a null exception so the level methods can always append the
        /// result; otherwise a newline, the message, a newline and the stack trace, where a null
        /// stack trace appends nothing.
        /// </summary>
        private string visualizeException(Exception ex)
        {
            var sb = new StringBuilder();
            if (ex != null)
            {
                sb.Append(Environment.NewLine);
                sb.Append(ex.Message);
                sb.Append(Environment.NewLine);
                sb.Append(ex.StackTrace);
            }
            return sb.ToString();
        }

    }
}
