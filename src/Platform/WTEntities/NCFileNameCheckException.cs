/*
 * Exception that carries an NC_FILENAME_ERROR code next to its message. The code-only constructor
 * uses a fixed message, while the message constructors default the code to UNDEFINED, with or
 * without an inner exception.
 */
using System;

using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    public class NCFileNameCheckException : GalviDex.Base.WTException
    {
        public NC_FILENAME_ERROR NCFilenameError { get; private set; }

        public NCFileNameCheckException(NC_FILENAME_ERROR ncFilenameError)
            : base("NC operation failed")
        {
            NCFilenameError = ncFilenameError;
        }

        public NCFileNameCheckException(string message, NC_FILENAME_ERROR ncFilenameError = NC_FILENAME_ERROR.UNDEFINED)
            : base(message)
        {
            NCFilenameError = ncFilenameError;
        }

        public NCFileNameCheckException(string message, Exception innerException, NC_FILENAME_ERROR ncFilenameError = NC_FILENAME_ERROR.UNDEFINED)
            : base(message, innerException)
        {
            NCFilenameError = ncFilenameError;
        }
    }
}
