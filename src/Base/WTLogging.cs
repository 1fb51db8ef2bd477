/*
 * Wraps NLog behind the program's own Logger base and ILogger interface. Instances come only from
 * GetLogger, whose private constructor first makes sure a configuration exists: an existing NLog
 * configuration is kept, otherwise a console-only setup from the embedded XML is installed.
 * ConfigureForLanriNor can then replace it with NLog.config from the application root. Logging
 * calls come in three families (structured properties, format arguments, exception plus format
 * arguments), each handed to the wrapped NLog logger at the matching NLog level.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using NLog;
using NLog.Config;
using LogLevel = NLog.LogLevel;
using NativeMethods = GalviDex.Base.UI.NativeMethods;


namespace GalviDex.Base
{
    public class WTNLogger : Base.Logger, ILogger
    {
        public const string ConfigFileName = "NLog.config";

        /// <summary>
        /// Stays at this initial label when ConfigureDefault installs the embedded XML, since only
        /// the other two branches overwrite it.
        /// </summary>
        public static string Origin = "DefaultXmlConfigString";

        /// <summary>
        /// Translates the program's level enum for the Log overloads; a level not listed here makes
        /// them throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<NLogLevel, LogLevel> LogLevels = new Dictionary<NLogLevel, LogLevel>()
        {
            {NLogLevel.Trace, LogLevel.Trace},
            {NLogLevel.Debug, LogLevel.Debug},
            {NLogLevel.Info, LogLevel.Info},
            {NLogLevel.Warn, LogLevel.Warn},
            {NLogLevel.Error, LogLevel.Error},
            {NLogLevel.Fatal, LogLevel.Fatal},
        };

        /// <summary>
        /// Fallback setup: every logger at Trace and above writes to the console, and
        /// throwConfigExceptions makes configuration errors raise instead of being ignored.
        /// </summary>
        private const string DefaultXmlConfigString =
@"<?xml version=""1.0"" encoding=""utf-8"" ?>
<nlog xmlns=""http://www.nlog-project.org/schemas/NLog.xsd"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" throwConfigExceptions=""true"">
    <targets>
        <target name=""logconsole"" xsi:type=""Console"" layout=""${longdate} [${processid:padding=5}-${threadid:padding=2}] ${level:uppercase=true:padding=5} ${logger} - ${message}"" />
    </targets>
    <rules>
        <logger name=""*"" minlevel=""Trace"" writeTo=""logconsole"" />
    </rules>
</nlog>
";

        private const string DefaultLoggerName = "RootLogger";

        public static void ConfigureDefault(bool overrideDefaultFileConfig = false)
        {
            // An already loaded configuration is left in place unless the caller forces the
            // override.
            if (NLog.LogManager.Configuration != null && !overrideDefaultFileConfig)
            {
                Origin = $"DefaultXmlConfigFile: {NLog.LogManager.Configuration}";
                return;
            }

            //attach to CMD to be able to log to console
            NativeMethods.AttachConsole(-1);

            // Parsed from memory, so the fallback needs no file on disk; the console attach just
            // before lets the Console target reach the launching command window.
            var stringReader = new StringReader(DefaultXmlConfigString);
            var xmlReader = XmlReader.Create(stringReader);
            NLog.LogManager.Configuration = new XmlLoggingConfiguration(xmlReader, null);
        }

        /// <summary>
        /// Does nothing when the file is missing, leaving the current configuration active.
        /// </summary>
        public static void ConfigureForLanriNor()
        {
            string filePath = Path.Combine(WTIO.ApplicationRootDirectory, ConfigFileName);
            if (File.Exists(filePath))
            {
                NLog.LogManager.Configuration = new XmlLoggingConfiguration(filePath);
                Origin = $"WTXmlConfigFile: {NLog.LogManager.Configuration}";
            }
        }

        public static Logger GetLogger(string loggerName)
        {
            return new WTNLogger(loggerName);
        }

        /// <summary>
        /// With no type, all such loggers share the name RootLogger; otherwise the type's full name
        /// becomes the NLog logger name.
        /// </summary>
        public static Logger GetLogger(Type loggedType = null)
        {
            return new WTNLogger(loggedType?.FullName ?? DefaultLoggerName);
        }

        /// <summary>
        /// Every new wrapper calls ConfigureDefault without override, so the first one installs the
        /// fallback if nothing is configured and later ones return early.
        /// </summary>
        private WTNLogger(string loggerName)
        {
            ConfigureDefault();
            logger = NLog.LogManager.GetLogger(loggerName);
        }

        private readonly NLog.Logger logger;

        /// <summary>
        /// Structured overloads: each key/value pair becomes a property of the event rather than a
        /// format argument.
        /// </summary>
        public void Log(NLogLevel nLogLevel, string msg, KeyValuePair<string, object>[] args)
        {
            logger.Log(GetLogEventInfo(LogLevels[nLogLevel], msg, args));
        }

        public void Trace(string msg, KeyValuePair<string, object>[] args)
        {
            logger.Log(GetLogEventInfo(LogLevel.Trace, msg, args));
        }

        public void Debug(string msg, KeyValuePair<string, object>[] args)
        {
            logger.Log(GetLogEventInfo(LogLevel.Debug, msg, args));
        }

        public void Info(string msg, KeyValuePair<string, object>[] args)
        {
            logger.Log(GetLogEventInfo(LogLevel.Info, msg, args));
        }

        public void Warn(string msg, KeyValuePair<string, object>[] args)
        {
            logger.Log(GetLogEventInfo(LogLevel.Warn, msg, args));
        }

        public void Error(string msg, KeyValuePair<string, object>[] args)
        {
            logger.Log(GetLogEventInfo(LogLevel.Error, msg, args));
        }

        public void Fatal(string msg, params KeyValuePair<string, object>[] args)
        {
            logger.Log(GetLogEventInfo(LogLevel.Fatal, msg, args));
        }

        // NLog API: string message
        public void Log(NLogLevel nLogLevel, string msg, params object[] args)
        {
            // Format-argument overloads pass msg and args straight to NLog, which does the
            // formatting.
            logger.Log(LogLevels[nLogLevel], msg, args);
        }

        public void Trace(string msg, params object[] args)
        {
            logger.Log(LogLevel.Trace, msg, args);
        }

        public void Error(string msg, params object[] args)
        {
            logger.Log(LogLevel.Error, msg, args);
        }

        public void Info(string msg, params object[] args)
        {
            logger.Log(LogLevel.Info, msg, args);
        }

        public void Debug(string msg, params object[] args)
        {
            logger.Log(LogLevel.Debug, msg, args);
        }

        public void Fatal(string msg, params object[] args)
        {
            logger.Log(LogLevel.Fatal, msg, args);
        }

        public void Warn(string msg, params object[] args)
        {
            logger.Log(LogLevel.Warn, msg, args);
        }

        // message with Exceptions: 

        // NLog API
        public void Log(NLogLevel nLogLevel, string msg, Exception ex, object[] args)
        {
            // NLog takes the exception before the message, hence the reordered arguments.
            logger.Log(LogLevels[nLogLevel], ex, msg, args);
        }

        public void Trace(string msg, Exception ex, object[] args)
        {
            logger.Log(LogLevel.Trace, ex, msg, args);
        }

        public void Error(string msg, Exception ex, object[] args)
        {
            logger.Log(LogLevel.Error, ex, msg, args);
        }

        public void Info(string msg, Exception ex, object[] args)
        {
            logger.Log(LogLevel.Info, ex, msg, args);
        }

        public void Debug(string msg, Exception ex, object[] args)
        {
            logger.Log(LogLevel.Debug, ex, msg, args);
        }

        public void Fatal(string msg, Exception ex, object[] args)
        {
            logger.Log(LogLevel.Fatal, ex, msg, args);
        }

        public void Warn(string msg, Exception ex, params object[] args)
        {
            logger.Log(LogLevel.Warn, ex, msg, args);
        }

        /// <summary>
        /// Shuts NLog down globally, flushing and closing targets for every logger, not only this
        /// instance.
        /// </summary>
        public void Stop()
        {
            NLog.LogManager.Shutdown();
        }

        /// <summary>
        /// The event carries the wrapped logger's name so name-based rules still match; a null args
        /// array would throw in the loop.
        /// </summary>
        private LogEventInfo GetLogEventInfo(LogLevel logLevel, string msg, params KeyValuePair<string, object>[] args)
        {
            LogEventInfo logEventInfo = new LogEventInfo(logLevel, logger.Name, msg);
            foreach (var pair in args)
            {
                logEventInfo.Properties.Add(pair.Key, pair.Value);
            }
            return logEventInfo;
        }
    }
}
