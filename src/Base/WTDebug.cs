using System;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;

namespace GalviDex.Base
{
    /// <summary>
    /// Diagnostic texts of exceptions, call chains and query parameters.
    /// </summary>
    public static class WTDebug
    {
        private static readonly Logger log = LogManager.GetLogger(typeof(WTDebug));

        /// <summary>
        /// True on the developer workstation ALK-WS, where extra debug functions are offered.
        /// </summary>
        public static bool Is_alk_ws => Environment.MachineName.Equals("ALK-WS", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Writes the exception (with its inner exceptions) to the console and the debug log.
        /// </summary>
        public static void Exception2Console(this Exception e, bool withStackTrace = false, string prefix = "")
        {
            string text = prefix + Exception2String(e, withStackTrace);
            Console.Error.WriteLine(text);
            log.Debug("{0}", text);
        }

        /// <summary>
        /// Type and message of the exception and of each inner exception, with stack traces.
        /// </summary>
        public static string Exception2String(Exception e, bool withStackTrace = true)
        {
            string text = string.Empty;
            for (var ex = e; ex != null; ex = ex.InnerException)
                text += (ex == e ? "" : "\n  caused by: ") + ex.GetType().FullName + ": " + ex.Message
                        + (withStackTrace && ex.StackTrace != null ? "\n" + ex.StackTrace : "");
            return text;
        }

        /// <summary>
        /// The messages of the exception and its inner exceptions, one per line.
        /// </summary>
        public static string MessagesChainAsString(Exception e)
        {
            return string.Join("\n", Chain(e).Select(ex => ex.Message));
        }

        /// <summary>
        /// The messages of the inner exceptions only, one per line.
        /// </summary>
        public static string GetInnerExceptionsMessages(Exception e)
        {
            return MessagesChainAsString(e?.InnerException);
        }

        private static System.Collections.Generic.IEnumerable<Exception> Chain(Exception e)
        {
            for (var ex = e; ex != null; ex = ex.InnerException)
                yield return ex;
        }

        /// <summary>
        /// The calling methods as "Type.Method &lt;- Type.Method ...", at most depth of them.
        /// </summary>
        public static string CallChainToString(int depth = 10)
        {
            var frames = new StackTrace(1, false).GetFrames() ?? new StackFrame[0];
            return string.Join(" <- ", frames.Take(depth).Select(f => f.GetMethod()).Select(m => $"{m?.DeclaringType?.Name}.{m?.Name}"));
        }

        /// <summary>
        /// The parameters as "name=value, ...".
        /// </summary>
        public static string AsString(DbParameterCollection parameters)
        {
            return string.Join(", ", parameters.Cast<DbParameter>().Select(p => $"{p.ParameterName}={(p.Value == null || p.Value is DBNull ? "null" : p.Value)}"));
        }
    }
}
