/*
 * Logging contract with three overload families per severity: key/value argument arrays, params
 * format arguments, and an exception with an argument array. Each family has a Log method taking
 * an explicit NLogLevel plus one shortcut per level from Trace to Warn, and Stop stands apart from
 * all families.
 */
using System;
using System.Collections.Generic;

namespace GalviDex.Base
{
	public interface ILogger
	{
		void Log(NLogLevel nLogLevel, string msg, KeyValuePair<string, object>[] args);
		void Trace(string msg, KeyValuePair<string, object>[] args);
		void Error(string msg, KeyValuePair<string, object>[] args);
		void Info(string msg, KeyValuePair<string, object>[] args);
		void Debug(string msg, KeyValuePair<string, object>[] args);
		void Fatal(string msg, KeyValuePair<string, object>[] args);
		void Warn(string msg, KeyValuePair<string, object>[] args);

		/// <summary>
		/// A KeyValuePair array argument binds to the overloads above, since value-type arrays do
		/// not convert to object[] and the exact parameter type wins.
		/// </summary>
		void Log(NLogLevel nLogLevel, string msg, params object[] args);
		void Trace(string msg, params object[] args);
		void Error(string msg, params object[] args);
		void Info(string msg, params object[] args);
		void Debug(string msg, params object[] args);
		void Fatal(string msg, params object[] args);
		void Warn(string msg, params object[] args);

		/// <summary>
		/// Here args has no params modifier, so a call with only a message and an exception binds
		/// to the params overloads above and passes the exception as a format argument.
		/// </summary>
		void Log(NLogLevel nLogLevel, string msg, Exception ex, object[] args);
		void Trace(string msg, Exception ex, object[] args);
		void Error(string msg, Exception ex, object[] args);
		void Info(string msg, Exception ex, object[] args);
		void Debug(string msg, Exception ex, object[] args);
		void Fatal(string msg, Exception ex, object[] args);
		void Warn(string msg, Exception ex, object[] args);

		void Stop();
	}
}
