/*
 * Exception with a default, plain, composite-formatted or inner-exception-wrapping message.
 */
using System;

namespace GalviDex.Base
{
    public class DrabeRelException : Exception
    {
        public DrabeRelException()
            : base("DrabeRel error.")
        { }

        public DrabeRelException(string msg)
            : base(msg)
        { }

        /// <summary>
        /// Passing an Exception as the only extra argument selects the inner-exception overload
        /// instead.
        /// </summary>
        public DrabeRelException(string msg, params object[] parameters)
            : this(string.Format(msg, parameters))
        { }

        public DrabeRelException(string msg, Exception innerException)
            : base(msg, innerException)
        { }
    }
}
