namespace FenraNo.Diagnostics
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Text;
    using NLog;
    using NLog.Config;

    /// <summary>
    /// Static class provides logging support.
    /// </summary>
    public static class SiCLogger
    {
        private const int _maxMsgLength = 60000;
        private const string _separator = ";";

        /// <summary>
        /// Gets a string that represents the Separator used to separate
        /// key/value pairs within a LogMessage.
        /// </summary>
        public static string Separator
        {
            get
            {
                return _separator;
            }
        }

        /// <summary>
        /// Gets a value indicating whether development level logging is
        /// enabled.
        /// </summary>
        public static bool IsDevelopmentLoggingEnabled
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a string that represents the global Project LoggerName.
        /// </summary>
        public static string ProductLoggerName
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes static members of the SiCLogger class.
        /// </summary>
        static SiCLogger()
        {
            try
            {
                LogManager.GetCurrentClassLogger();
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Used to pass SiELogLevel values to NLog's Log<SiELogLevel>
        /// function.
        /// </summary>
        /// <param name="level">The application logging level.</param>
        /// <returns>
        /// The NLog value that corresponds with the SI log level.
        /// </returns>
        private static NLog.LogLevel SiELogLevelToNLogLogLevel(
            SiELogLevel level)
        {
            NLog.LogLevel retVal;
            switch(level)
            {
                case SiELogLevel.Trace:
                    retVal = NLog.LogLevel.Trace;
                    break;
                case SiELogLevel.Debug:
                    retVal = NLog.LogLevel.Debug;
                    break;
                case SiELogLevel.Info:
                    retVal = NLog.LogLevel.Info;
                    break;
                case SiELogLevel.Warning:
                    retVal = NLog.LogLevel.Warn;
                    break;
                case SiELogLevel.Error:
                    retVal = NLog.LogLevel.Error;
                    break;
                case SiELogLevel.Fatal:
                    retVal = NLog.LogLevel.Fatal;
                    break;
                default:
                    retVal = NLog.LogLevel.Debug;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Translate NLog.LogLevel type into SILogLevel type.
        /// </summary>
        /// <param name="LogLevelIn">Incoming NLog log level.</param>
        /// <returns>A valid SILogLevel value.</returns>
        private static SiELogLevel NLogLogLevelToSiELogLevel(
            NLog.LogLevel LogLevelIn)
        {
            SiELogLevel retVal = SiELogLevel.Off;

            // Translate NLog log level into SILogger level.
            if(LogLevelIn == NLog.LogLevel.Trace)
            {
                retVal = SiELogLevel.Trace;
            }
            else if(LogLevelIn == NLog.LogLevel.Debug)
            {
                retVal = SiELogLevel.Debug;
            }
            else if(LogLevelIn == NLog.LogLevel.Info)
            {
                retVal = SiELogLevel.Info;
            }
            else if(LogLevelIn == NLog.LogLevel.Warn)
            {
                retVal = SiELogLevel.Warning;
            }
            else if(LogLevelIn == NLog.LogLevel.Error)
            {
                retVal = SiELogLevel.Error;
            }
            else if(LogLevelIn == NLog.LogLevel.Fatal)
            {
                retVal = SiELogLevel.Fatal;
            }

            return retVal;
        }

        /// <summary>
        /// Translate NLog.LogLevel type into SEDebugReason type.
        /// </summary>
        /// <param name="LogLevelIn">Incomming NLog log level.</param>
        /// <returns>A valid SEDebugReason value.</returns>
        private static SiEDebugReason NLogLogLevelToSiEDebugReason(
            NLog.LogLevel LogLevelIn)
        {
            var retVal = SiEDebugReason.None;

            // Translate NLog log level into SILogger level.
            if(LogLevelIn == NLog.LogLevel.Trace)
            {
                retVal = SiEDebugReason.Trace;
            }
            else if(LogLevelIn == NLog.LogLevel.Debug)
            {
                retVal = SiEDebugReason.Debug;
            }
            else if(LogLevelIn == NLog.LogLevel.Info)
            {
                retVal = SiEDebugReason.Info;
            }
            else if(LogLevelIn == NLog.LogLevel.Warn)
            {
                retVal = SiEDebugReason.Warning;
            }
            else if(LogLevelIn == NLog.LogLevel.Error)
            {
                retVal = SiEDebugReason.Error;
            }
            else if(LogLevelIn == NLog.LogLevel.Fatal)
            {
                retVal = SiEDebugReason.Fatal;
            }

            return retVal;
        }

        /// <summary>
        /// Executes an NLog.logger.Log call from the given LogLevel, logger,
        /// LogMessage, CallingMethod, CallingFile, and CallingLine. The
        /// CallingMethod, CallingFile, and CallingLine typically are filled in
        /// by the compiler; but doesn't have to...
        /// </summary>
        /// <param name="LogLevel">Incoming log level.</param>
        /// <param name="LoggerName">Incoming logger name.</param>
        /// <param name="LogMessage">Incoming log message.</param>
        /// <param name="CallerMember">
        /// Incoming calling method name.</param>
        /// <param name="CallerFile">Incoming file name.</param>
        /// <param name="CallerLine">Incoming line number.</param>
        private static void LogInternal(
            SiELogLevel LogLevel,
            string LoggerName,
            string LogMessage,
            string CallerMember = null,
            string CallerFile = null,
            int CallerLine = -1)
        {
            string LogMsgWithCallerInfo = String.Empty;
            StringBuilder sb = new StringBuilder();

            LogCallSite logCallSite = new LogCallSite(
                CallerFile,
                CallerLine,
                CallerMember);

            LogMsgWithCallerInfo = String.Format(
                "{0}{1}",
                LogMessage,
                sb.ToString());

            if(LogMsgWithCallerInfo.Length < _maxMsgLength)
            {
                NLog.LogManager.GetLogger(LoggerName).Log(
                    CreateLogEventInfo(
                    SiELogLevelToNLogLogLevel(LogLevel),
                    LoggerName,
                    logCallSite,
                    LogMsgWithCallerInfo));
            }
            else
            {
                int splitIndex = 0;
                String remainder = LogMsgWithCallerInfo;
                while(remainder.Length > _maxMsgLength)
                {
                    // We break the message at SILogger.MaxLogMsgLength
                    splitIndex = remainder.Substring(0, _maxMsgLength).LastIndexOf(Environment.NewLine);

                    // But make it pretty by splitting at a new line, if
                    // possible
                    if(splitIndex == -1)
                    {
                        splitIndex = remainder.Substring(0, _maxMsgLength).LastIndexOf(SiCLogger.Separator);

                        // When no new line, but semicolon available, use it. Otherwise just break at MaxLogMsgLength.
                        if(splitIndex == -1)
                        {
                            splitIndex = _maxMsgLength;
                        }
                    }

                    // And if the line is too short, forget about pretty...
                    if(splitIndex < 50)
                    {
                        splitIndex = _maxMsgLength;
                    }

                    NLog.LogManager.GetLogger(LoggerName).Log(
                        CreateLogEventInfo(
                        SiELogLevelToNLogLogLevel(LogLevel),
                        LoggerName,
                        logCallSite,
                        string.Format(
                            "{0}\nLog entry was split because of its " +
                            "length. See next entry for remainder.",
                            remainder.Substring(0, splitIndex))));

                    remainder = String.Format(
                        "Continuation of last entry: \n{0}",
                        remainder.Substring(splitIndex));
                }

                // No more than 60,000 characters left, so print it
                NLog.LogManager.GetLogger(LoggerName).Log(
                    CreateLogEventInfo(
                    SiELogLevelToNLogLogLevel(LogLevel),
                    LoggerName,
                    logCallSite,
                    remainder));
            }
        }

        /// <summary>
        /// Where a log call was made: file, line and member, as the compiler fills them in.
        /// </summary>
        private sealed class LogCallSite
        {
            public LogCallSite(string callerFile, int callerLine, string callerMember)
            {
                CallerFile = callerFile;
                CallerLine = callerLine;
                CallerMember = callerMember;
            }

            public string CallerFile { get; private set; }

            public int CallerLine { get; private set; }

            public string CallerMember { get; private set; }
        }

        /// <summary>
        /// Creates the NLog event for one message, with the call site as NLog's caller information.
        /// </summary>
        private static NLog.LogEventInfo CreateLogEventInfo(
            NLog.LogLevel logLevel,
            string loggerName,
            LogCallSite callSite,
            string message)
        {
            NLog.LogEventInfo logEvent = new NLog.LogEventInfo(logLevel, loggerName, message);
            logEvent.SetCallerInfo(null, callSite.CallerMember, callSite.CallerFile, callSite.CallerLine);
            return logEvent;
        }

        /// <summary>
        /// Sets global information. Required before logging. Typically called
        /// by the main application (typically, MainWindow).
        /// </summary>
        /// <param name="isDevelopmentVersion">
        /// If true, will enable the Dev* logging functions.</param>
        /// <param name="ProductName">
        /// Some IQ applications must contain subcomponents that exist in both
        /// their application and in more global utiliy programs. The Product
        /// Logger name helps us identify all component logging for a single
        /// application.</param>
        public static void SetGlobalInformation(
            bool isDevelopmentVersion,
            string ProductName)
        {
            IsDevelopmentLoggingEnabled = isDevelopmentVersion;
            ProductLoggerName = ProductName;
        }

        /// <summary>
        /// A variation of the Log function that allows the user to specify the
        /// NLog LoggerName.
        /// </summary>
        /// <param name="logLevel">
        /// Specifies the LogLevel functional context.</param>
        /// <param name="LoggerName">
        /// Specifies the LogLevel functional context.</param>
        /// <param name="LogMessage">A string uses to describe the event.</param>
        /// <param name="CallerMember">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerFile">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerLine">
        /// Typically filled in by the compiler.</param>
        public static void LogWithLoggerName(
            SiELogLevel logLevel,
            string LoggerName,
            string LogMessage,
            [CallerMemberName] string CallerMember = null,
            [CallerFilePath] string CallerFile = null,
            [CallerLineNumber] int CallerLine = -1)
        {
            if(IsLoggingEnabled() &&
                IsLoggingEnabledSpecific(LoggerName, logLevel))
            {
                LogInternal(
                    logLevel,
                    LoggerName,
                    LogMessage,
                    CallerMember,
                    CallerFile,
                    CallerLine);
            }
        }

        /// <summary>
        /// Logs a message using reflection of the targeted object's members.
        /// </summary>
        /// <param name="logLevel">
        /// Specifies the LogLevel functional context.</param>
        /// <param name="LoggerName">
        /// Specifies the LogLevel functional context.</param>
        /// <param name="LogMessage">
        /// A string uses to describe the event.</param>
        /// <param name="ObjectToAnalyze">
        /// An object containing members that should be logged.</param>
        /// <param name="CallerMember">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerFile">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerLine">
        /// Typically filled in by the compiler.</param>
        /// <remarks>This function can log an IQ message configuration or any
        /// other object with user type members.</remarks>
        public static void LogWithObjectMembers(
            SiELogLevel logLevel,
            string LoggerName,
            string LogMessage,
            object ObjectToAnalyze,
            [CallerMemberName] string CallerMember = null,
            [CallerFilePath] string CallerFile = null,
            [CallerLineNumber] int CallerLine = -1)
        {
            if(IsLoggingEnabled() &&
                IsLoggingEnabledSpecific(LoggerName, logLevel))
            {
                string LogMsgWithMembers = String.Empty;
                if(ObjectToAnalyze != null)
                {
                    LogMsgWithMembers = String.Format(
                        "{1} {0} {3}{2}{3}{4}",
                        Separator,
                        LogMessage,
                        "Members and Values:",
                        Environment.NewLine,
                        new SiCMessageMemberFormat(ObjectToAnalyze));
                }
                else
                {
                    LogMsgWithMembers = LogMessage;
                }

                LogInternal(
                    logLevel,
                    LoggerName,
                    LogMsgWithMembers,
                    CallerMember,
                    CallerFile,
                    CallerLine);
            }
        }

        /// <summary>
        /// Logs a message using reflection of the targeted object's members.
        /// </summary>
        /// <param name="logLevel">
        /// Specifies the LogLevel functional context.</param>
        /// <param name="LogMessage">A string uses to describe the event.</param>
        /// <param name="ObjectToAnalyze">
        /// An object containing members that should be logged.</param>
        /// <param name="CallerMember">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerFile">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerLine">
        /// Typically filled in by the compiler.</param>
        /// <remarks>This function can log an IQ message configuration or any
        /// other object with user type members.</remarks>
        public static void LogWithObjectMembers(
            SiELogLevel logLevel,
            string LogMessage,
            object ObjectToAnalyze,
            [CallerMemberName] string CallerMember = null,
            [CallerFilePath] string CallerFile = null,
            [CallerLineNumber] int CallerLine = -1)
        {
            if(IsLoggingEnabled())
            {
                string LogMsgWithMembers = String.Empty;
                if(ObjectToAnalyze != null)
                {
                    LogMsgWithMembers = String.Format(
                        "{1} {0} {3}{2}{3}{4}",
                        Separator,
                        LogMessage,
                        "Members and Values:",
                        Environment.NewLine,
                        new SiCMessageMemberFormat(ObjectToAnalyze));
                }
                else
                {
                    LogMsgWithMembers = LogMessage;
                }

                Log(
                    logLevel,
                    LogMsgWithMembers,
                    CallerMember,
                    CallerFile,
                    CallerLine);
            }
        }

        /// <summary>
        /// This is the main 'access point' for logging functionality. All
        /// other logging functions should use this function to write a log.
        /// </summary>
        /// <param name="logLevel">
        /// Specifies the LogLevel functional context.</param>
        /// <param name="LogMessage">A string uses to describe the event.</param>
        /// <param name="CallerMember">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerFile">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerLine">
        /// Typically filled in by the compiler.</param>
        /// <remarks>The function Log Caller info configures the LogLevel that
        /// corresponds to this log message; and the calling
        /// Function/Method/File/Line. By default the compiler fills in
        /// Function/Method/File/Line typically by a call method or function.
        /// You may override this information by filling these attributes
        /// yourself.</remarks>
        public static void Log(
            SiELogLevel logLevel,
            string LogMessage,
            [CallerMemberName] string CallerMember = null,
            [CallerFilePath] string CallerFile = null,
            [CallerLineNumber] int CallerLine = -1)
        {
            string LoggerName = "SiCLogger";

            if(IsLoggingEnabled())
            {
                if(CallerFile.IsNullOrEmpty() == false)
                {
                    string[] splitCallerFile = CallerFile.Split('\\');
                    if(splitCallerFile.Length > 0)
                    {
                        LoggerName = string.Format(
                            "{0}.{1}",
                            "ManagedLogs",
                            splitCallerFile[splitCallerFile.Length - 1].Split(
                                '.')[0]);
                    }
                }

                if(IsLoggingEnabledSpecific(LoggerName, logLevel))
                {
                    LogInternal(
                        logLevel,
                        LoggerName,
                        LogMessage,
                        CallerMember,
                        CallerFile,
                        CallerLine);
                }
            }
        }

        /// <summary>
        /// Development helper function only for troubleshooting. Logs a message
        /// using a specific logger name defined by the user.
        /// </summary>
        /// <param name="logLevel">
        /// Specifies the LogLevel functional context.</param>
        /// <param name="LoggerName">
        /// Specifies the LogLevel functional context.</param>
        /// <param name="LogMessage">A string uses to describe the event.</param>
        /// <param name="CallerMember">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerFile">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerLine">
        /// Typically filled in by the compiler.</param>
        public static void DevLogWithLoggerName(
            SiELogLevel logLevel,
            string LoggerName,
            string LogMessage,
            [CallerMemberName] string CallerMember = null,
            [CallerFilePath] string CallerFile = null,
            [CallerLineNumber] int CallerLine = -1)
        {
            if(IsDevelopmentLoggingEnabled)
            {
                LogWithLoggerName(
                    logLevel,
                    LoggerName,
                    LogMessage,
                    CallerMember,
                    CallerFile,
                    CallerLine);
            }
        }

        /// <summary>
        /// Development helper function only for targeted troubleshooting. Logs
        /// a message using reflection of the targeted object's members.
        /// </summary>
        /// <param name="logLevel">
        /// Specifies the LogLevel functional context.</param>
        /// <param name="LoggerName">
        /// Specifies the LogLevel functional context.</param>
        /// <param name="LogMessage">A string uses to describe the event.</param>
        /// <param name="ObjectToAnalyze">
        /// An object containing members that should be logged.</param>
        /// <param name="CallerMember">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerFile">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerLine">
        /// Typically filled in by the compiler.</param>
        /// <remarks>This function can log an IQ message configuration or any
        /// other object with user type members.</remarks>
        public static void DevLogWithObjectMembers(
            SiELogLevel logLevel,
            string LoggerName,
            string LogMessage,
            object ObjectToAnalyze,
            [CallerMemberName] string CallerMember = null,
            [CallerFilePath] string CallerFile = null,
            [CallerLineNumber] int CallerLine = -1)
        {
            if(IsDevelopmentLoggingEnabled)
            {
                LogWithObjectMembers(
                    logLevel,
                    LoggerName,
                    LogMessage,
                    ObjectToAnalyze,
                    CallerMember,
                    CallerFile,
                    CallerLine);
            }
        }

        /// <summary>
        /// This is the main 'access point' for development logging. All other
        /// log functions should use this function to write a log.
        /// </summary>
        /// <param name="logLevel">
        /// Specifies the LogLevel functional context.</param>
        /// <param name="LogMessage">A string uses to describe the event.</param>
        /// <param name="CallerMember">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerFile">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerLine">
        /// Typically filled in by the compiler.</param>
        /// <remarks>The function Log Caller info configures the LogLevel that
        /// corresponds to this log message; and the calling
        /// Function/Method/File/Line. By default the compiler fills in
        /// Function/Method/File/Line typically by a call Method or Function. 
        /// You may override this information by filling these attributes
        /// yourself.</remarks>
        public static void DevLog(
            SiELogLevel logLevel,
            string LogMessage,
            [CallerMemberName] string CallerMember = null,
            [CallerFilePath] string CallerFile = null,
            [CallerLineNumber] int CallerLine = -1)
        {
            if(IsDevelopmentLoggingEnabled)
            {
                Log(
                    logLevel,
                    LogMessage,
                    CallerMember,
                    CallerFile,
                    CallerLine);
            }
        }

        /// <summary>
        /// Logs a development trace message. Uses the calling process to fill
        /// in the caller information, but this is overridable by the user.
        /// </summary>
        /// <param name="LogMessage">A string uses to describe the event.</param>
        /// <param name="CallerMember">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerFile">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerLine">
        /// Typically filled in by the compiler.</param>
        public static void Trace(
            string LogMessage,
            [CallerMemberName] string CallerMember = null,
            [CallerFilePath] string CallerFile = null,
            [CallerLineNumber] int CallerLine = -1)
        {
            if(IsLoggingEnabled())
            {
                Log(
                    SiELogLevel.Trace,
                    LogMessage,
                    CallerMember,
                    CallerFile,
                    CallerLine);
            }
        }

        /// <summary>
        /// Logs a development debug message. Uses the calling process to fill in
        /// the caller information, but this is overridable by the user.
        /// </summary>
        /// <param name="LogMessage">A string uses to describe the event.</param>
        /// <param name="CallerMember">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerFile">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerLine">
        /// Typically filled in by the compiler.</param>
        public static void Debug(
            string LogMessage,
            [CallerMemberName] string CallerMember = null,
            [CallerFilePath] string CallerFile = null,
            [CallerLineNumber] int CallerLine = -1)
        {
            if(IsLoggingEnabled())
            {
                Log(
                    SiELogLevel.Debug,
                    LogMessage,
                    CallerMember,
                    CallerFile,
                    CallerLine);
            }
        }

        /// <summary>
        /// Logs a development info message. Uses the calling process to fill in
        /// the caller information, but this is overridable by the user.
        /// </summary>
        /// <param name="LogMessage">A string uses to describe the event.</param>
        /// <param name="CallerMember">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerFile">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerLine">
        /// Typically filled in by the compiler.</param>
        public static void Info(
            string LogMessage,
            [CallerMemberName] string CallerMember = null,
            [CallerFilePath] string CallerFile = null,
            [CallerLineNumber] int CallerLine = -1)
        {
            if(IsLoggingEnabled())
            {
                Log(
                    SiELogLevel.Info,
                    LogMessage,
                    CallerMember,
                    CallerFile,
                    CallerLine);
            }
        }

        /// <summary>
        /// Logs a development warning message. Uses the calling process to fill
        /// in the caller information, but this is overridable by the user.
        /// </summary>
        /// <param name="LogMessage">A string uses to describe the event.</param>
        /// <param name="CallerMember">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerFile">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerLine">
        /// Typically filled in by the compiler.</param>
        public static void Warning(
            string LogMessage,
            [CallerMemberName] string CallerMember = null,
            [CallerFilePath] string CallerFile = null,
            [CallerLineNumber] int CallerLine = -1)
        {
            if(IsLoggingEnabled())
            {
                Log(
                    SiELogLevel.Warning,
                    LogMessage,
                    CallerMember,
                    CallerFile,
                    CallerLine);
            }
        }

        /// <summary>
        /// Logs a development error message. Uses the calling process to fill
        /// in the caller information, but this is overridable by the user.
        /// </summary>
        /// <param name="LogMessage">A string uses to describe the event.</param>
        /// <param name="CallerMember">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerFile">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerLine">
        /// Typically filled in by the compiler.</param>
        public static void Error(
            string LogMessage,
            [CallerMemberName] string CallerMember = null,
            [CallerFilePath] string CallerFile = null,
            [CallerLineNumber] int CallerLine = -1)
        {
            if(IsLoggingEnabled())
            {
                Log(
                    SiELogLevel.Error,
                    LogMessage,
                    CallerMember,
                    CallerFile,
                    CallerLine);
            }
        }

        /// <summary>
        /// Logs a development fatal message. Uses the calling process to fill
        /// in the caller information, but this is overridable by the user.
        /// </summary>
        /// <param name="LogMessage">A string uses to describe the event.</param>
        /// <param name="CallerMember">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerFile">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerLine">
        /// Typically filled in by the compiler.</param>
        public static void Fatal(
            string LogMessage,
            [CallerMemberName] string CallerMember = null,
            [CallerFilePath] string CallerFile = null,
            [CallerLineNumber] int CallerLine = -1)
        {
            if(IsLoggingEnabled())
            {
                Log(
                    SiELogLevel.Fatal,
                    LogMessage,
                    CallerMember,
                    CallerFile,
                    CallerLine);
            }
        }

        /// <summary>
        /// Logs a development trace message. Uses the calling process to fill
        /// in the caller information, but this is overridable by the user.
        /// </summary>
        /// <param name="LogMessage">A string uses to describe the event.</param>
        /// <param name="CallerMember">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerFile">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerLine">
        /// Typically filled in by the compiler.</param>
        public static void DevTrace(
            string LogMessage,
            [CallerMemberName] string CallerMember = null,
            [CallerFilePath] string CallerFile = null,
            [CallerLineNumber] int CallerLine = -1)
        {
            if(IsDevelopmentLoggingEnabled && IsLoggingEnabled())
            {
                Log(
                    SiELogLevel.Trace,
                    LogMessage,
                    CallerMember,
                    CallerFile,
                    CallerLine);
            }
        }

        /// <summary>
        /// Logs a development debug message. Uses the calling process to fill
        /// in the caller information, but this is overridable by the user.
        /// </summary>
        /// <param name="LogMessage">A string uses to describe the event.</param>
        /// <param name="CallerMember">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerFile">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerLine">
        /// Typically filled in by the compiler.</param>
        public static void DevDebug(
            string LogMessage,
            [CallerMemberName] string CallerMember = null,
            [CallerFilePath] string CallerFile = null,
            [CallerLineNumber] int CallerLine = -1)
        {
            if(IsDevelopmentLoggingEnabled && IsLoggingEnabled())
            {
                Log(
                    SiELogLevel.Debug,
                    LogMessage,
                    CallerMember,
                    CallerFile,
                    CallerLine);
            }
        }

        /// <summary>
        /// Logs a development info message. Uses the calling process to fill in
        /// the caller information, but this is overridable by the user.
        /// </summary>
        /// <param name="LogMessage">A string uses to describe the event.</param>
        /// <param name="CallerMember">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerFile">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerLine">
        /// Typically filled in by the compiler.</param>
        public static void DevInfo(
            string LogMessage,
            [CallerMemberName] string CallerMember = null,
            [CallerFilePath] string CallerFile = null,
            [CallerLineNumber] int CallerLine = -1)
        {
            if(IsDevelopmentLoggingEnabled && IsLoggingEnabled())
            {
                Log(
                    SiELogLevel.Info,
                    LogMessage,
                    CallerMember,
                    CallerFile,
                    CallerLine);
            }
        }

        /// <summary>
        /// Logs a development warning message. Uses the calling process to fill
        /// in the caller information, but this is overridable by the user.
        /// </summary>
        /// <param name="LogMessage">A string uses to describe the event.</param>
        /// <param name="CallerMember">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerFile">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerLine">
        /// Typically filled in by the compiler.</param>
        public static void DevWarning(
            string LogMessage,
            [CallerMemberName] string CallerMember = null,
            [CallerFilePath] string CallerFile = null,
            [CallerLineNumber] int CallerLine = -1)
        {
            if(IsDevelopmentLoggingEnabled && IsLoggingEnabled())
            {
                Log(
                    SiELogLevel.Warning,
                    LogMessage,
                    CallerMember,
                    CallerFile,
                    CallerLine);
            }
        }

        /// <summary>
        /// Logs a development error message. Uses the calling process to fill
        /// in the caller information, but this is overridable by the user.
        /// </summary>
        /// <param name="LogMessage">A string uses to describe the event.</param>
        /// <param name="CallerMember">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerFile">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerLine">
        /// Typically filled in by the compiler.</param>
        public static void DevError(
            string LogMessage,
            [CallerMemberName] string CallerMember = null,
            [CallerFilePath] string CallerFile = null,
            [CallerLineNumber] int CallerLine = -1)
        {
            if(IsDevelopmentLoggingEnabled && IsLoggingEnabled())
            {
                Log(
                    SiELogLevel.Error,
                    LogMessage,
                    CallerMember,
                    CallerFile,
                    CallerLine);
            }
        }

        /// <summary>
        /// Logs a development fatal message. Uses the calling process to fill
        /// in the caller information, but this is overridable by the user.
        /// </summary>
        /// <param name="LogMessage">A string uses to describe the event.</param>
        /// <param name="CallerMember">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerFile">
        /// Typically filled in by the compiler.</param>
        /// <param name="CallerLine">
        /// Typically filled in by the compiler.</param>
        public static void DevFatal(
            string LogMessage,
            [CallerMemberName] string CallerMember = null,
            [CallerFilePath] string CallerFile = null,
            [CallerLineNumber] int CallerLine = -1)
        {
            if(IsDevelopmentLoggingEnabled && IsLoggingEnabled())
            {
                Log(
                    SiELogLevel.Fatal,
                    LogMessage,
                    CallerMember,
                    CallerFile,
                    CallerLine);
            }
        }

        /// <summary>
        /// Determines if the logging is configured to be enabled.
        /// </summary>
        /// <returns>Returns true when this.isEnabled is true and an NLog
        /// ReLoadAndSwapConfig or ReconfigExistingLoggers is not in Progress.
        /// </returns>
        public static bool IsLoggingEnabled()
        {
            return LogManager.IsLoggingEnabled();
        }

        /// <summary>
        /// Cross checks between GlobalThreshold LogLevel and Logger.LogLevel.
        /// See LogManager.IsLoggingEnabled for more information.
        /// </summary>
        /// <returns>Returns the corresponding SiELogLevel with the
        /// GlobalThreshold LogLevel.</returns>
        public static SiELogLevel GetGlobalThresholdSiELogLevel()
        {
            return NLogLogLevelToSiELogLevel(LogManager.GlobalThreshold);
        }

        /// <summary>
        /// Cross checks between GlobalThreshold LogLevel and Logger.LogLevel.
        /// See LogManager.IsLoggingEnabled for more information.
        /// </summary>
        /// <returns>Returns the corresponding SiEDebugReason with the
        /// GlobalThreshold LogLevel.</returns>
        public static SiEDebugReason GetGlobalThresholdSiEDebugReason()
        {
            return NLogLogLevelToSiEDebugReason(LogManager.GlobalThreshold);
        }

        /// <summary>
        /// Checks if the given loglevel is enabled for the given logger.
        /// </summary>
        /// <param name="LoggerName">String containing logger name.</param>
        /// <param name="logLevel">Incoming log level.</param>
        /// <returns>True if the logger and log level are set to report
        /// logging.</returns>
        public static bool IsLoggingEnabledSpecific(
            string LoggerName,
            SiELogLevel logLevel)
        {
            return LogManager.GetLogger(LoggerName).IsEnabled(
                SiELogLevelToNLogLogLevel(logLevel));
        }
    }
}
