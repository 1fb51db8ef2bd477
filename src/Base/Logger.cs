using System;
using System.Collections.Generic;

namespace GalviDex.Base
{
    /// <summary>
    /// The logger type the code holds; every call goes to the ILogger that the concrete logger
    /// (WTNLogger) implements.
    /// </summary>
    public abstract class Logger
    {
        private ILogger Target => (ILogger)this;

        public void Log(NLogLevel nLogLevel, string msg, params object[] args) => Target.Log(nLogLevel, msg, args);
        public void Trace(string msg, params object[] args) => Target.Trace(msg, args);
        public void Debug(string msg, params object[] args) => Target.Debug(msg, args);
        public void Info(string msg, params object[] args) => Target.Info(msg, args);
        public void Warn(string msg, params object[] args) => Target.Warn(msg, args);
        public void Error(string msg, params object[] args) => Target.Error(msg, args);
        public void Fatal(string msg, params object[] args) => Target.Fatal(msg, args);

        public void Log(NLogLevel nLogLevel, string msg, KeyValuePair<string, object>[] args) => Target.Log(nLogLevel, msg, args);
        public void Trace(string msg, KeyValuePair<string, object>[] args) => Target.Trace(msg, args);
        public void Debug(string msg, KeyValuePair<string, object>[] args) => Target.Debug(msg, args);
        public void Info(string msg, KeyValuePair<string, object>[] args) => Target.Info(msg, args);
        public void Warn(string msg, KeyValuePair<string, object>[] args) => Target.Warn(msg, args);
        public void Error(string msg, KeyValuePair<string, object>[] args) => Target.Error(msg, args);
        public void Fatal(string msg, KeyValuePair<string, object>[] args) => Target.Fatal(msg, args);

        public void Log(NLogLevel nLogLevel, string msg, Exception ex, object[] args) => Target.Log(nLogLevel, msg, ex, args);
        public void Trace(string msg, Exception ex, object[] args) => Target.Trace(msg, ex, args);
        public void Debug(string msg, Exception ex, object[] args) => Target.Debug(msg, ex, args);
        public void Info(string msg, Exception ex, object[] args) => Target.Info(msg, ex, args);
        public void Warn(string msg, Exception ex, object[] args) => Target.Warn(msg, ex, args);
        public void Error(string msg, Exception ex, object[] args) => Target.Error(msg, ex, args);
        public void Fatal(string msg, Exception ex, object[] args) => Target.Fatal(msg, ex, args);
    }

    /// <summary>
    /// Hands out the application's loggers (WTNLogger over NLog).
    /// </summary>
    public static class LogManager
    {
        public static Logger GetLogger(Type loggedType) => WTNLogger.GetLogger(loggedType);

        public static Logger GetLogger(string loggerName) => WTNLogger.GetLogger(loggerName);

        public static Logger GetCurrentClassLogger() => WTNLogger.GetLogger(new System.Diagnostics.StackFrame(1, false).GetMethod()?.DeclaringType);
    }
}
