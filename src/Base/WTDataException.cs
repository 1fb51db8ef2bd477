using System;
using System.Runtime.Serialization;

namespace GalviDex.Base
{
    /// <summary>
    /// Raised when data read from a source does not fit what the code expects of it, for example a
    /// field missing from a table's schema or a filter a data view cannot take.
    /// </summary>
    [Serializable]
    public class WTDataException : WTException
    {
        public WTDataException(string message)
            : base(message)
        { }

        public WTDataException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public WTDataException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
