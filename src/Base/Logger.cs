using System;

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
