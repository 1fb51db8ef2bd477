/*
 * Defines the application's exception hierarchy rooted at WTException. Each subclass gives its
 * parameterless constructor a fixed default message, and its other constructors forward the
 * message, format arguments, inner exception or serialization data unchanged to the base.
 * WTItemNotFoundException is the parent of the record-not-found and data-not-ready types, so one
 * catch for it handles all three. A catch for WTException covers every type here that derives from
 * it.
 */
using System;
using System.Runtime.Serialization;
using NLog;

namespace GalviDex.Base
{
    /// <summary>
    /// The [Serializable] mark together with the SerializationInfo constructor lets formatter-based
    /// serialization rebuild instances of this type.
    /// </summary>
    [Serializable]
    public class WTException : Exception
    {
        public WTException()
            : base("An error has occured")
        { }

        public WTException(string message)
            : base(message)
        { }

        /// <summary>
        /// Runs string.Format before the base sees the text, so ("Tool {0} missing", 7) gives "Tool
        /// 7 missing". A stray brace in message throws FormatException here. A call with only a
        /// message binds to the single-string overload, which does no formatting.
        /// </summary>
        public WTException(string message, params object[] args)
            : base(string.Format(message, args))
        { }

        public WTException(string message, Exception innerException)
            : base(message, innerException)
        { }

        /// <summary>
        /// Called by the serialization machinery to restore the state that Exception.GetObjectData
        /// wrote.
        /// </summary>
        public WTException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Indicates unknown Exception that should be caught be the derived class.
    /// </summary>
    public class WTUnknownException : WTException
    {
        public WTUnknownException(string message)
            : base(message)
        { }
    }

    /// <summary>
    /// This kind of exceptions should be used to return from methods or catch in order to control program flow.
    /// </summary> 
    public class WTControlFlowException : WTException
    {
        public WTControlFlowException(string message)
            : base(message)
        { }
    }

    [Serializable]
    public class WTItemNotFoundException : WTException
    {
        public WTItemNotFoundException()
            : base("Item not found")
        { }

        public WTItemNotFoundException(string message)
            : base(message)
        { }

        /// <summary>
        /// Hands args on unchanged to WTException's formatting constructor. An Exception passed as
        /// the only extra argument binds to the inner-exception overload instead and is not
        /// formatted into the message.
        /// </summary>
        public WTItemNotFoundException(string message, params object[] args)
            : base(message, args)
        { }

        public WTItemNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public WTItemNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Subclass of WTItemNotFoundException, so handlers for the item-not-found type also receive
    /// it. It has no format-argument constructor.
    /// </summary>
    [Serializable]
    public class WTRecordNotFoundException : WTItemNotFoundException
    {
        /// <summary>
        /// Chains to the parent's message constructor, so the parent's "Item not found" default is
        /// replaced by "Record not found".
        /// </summary>
        public WTRecordNotFoundException()
            : base("Record not found")
        { }

        public WTRecordNotFoundException(string message)
            : base(message)
        { }
        public WTRecordNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public WTRecordNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Also derives from WTItemNotFoundException, so code that catches that type treats data that
    /// is not ready the same as a missing item.
    /// </summary>
    [Serializable]
    public class WTDataNotReadyException : WTItemNotFoundException
    {
        public WTDataNotReadyException()
            : base("Data not ready")
        { }

        public WTDataNotReadyException(string message)
            : base(message)
        { }

        public WTDataNotReadyException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public WTDataNotReadyException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// As a distinct type, a catch clause can handle a user cancellation apart from other
    /// WTException failures.
    /// </summary>
    [Serializable]
    public class WTUserAbortException : WTException
    {
        public WTUserAbortException()
            : base("User aborted the operation")
        { }

        public WTUserAbortException(string message)
            : base(message)
        { }

        public WTUserAbortException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public WTUserAbortException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    [Serializable]
    public class WTOperationDeniedException : WTException
    {
        /// <summary>
        /// Set only by the (message, subject) constructor and null after every other one, so
        /// handlers can read the denied subject without parsing the message.
        /// </summary>
        public string Subject;

        public WTOperationDeniedException()
            : base("Path not found")
        { }

        public WTOperationDeniedException(string message)
            : base(message)
        { }

        public WTOperationDeniedException(string message, string subject)
            : base(message)
        {
            this.Subject = subject;
        }

        public WTOperationDeniedException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public WTOperationDeniedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    [Serializable]
    public class WTDataProviderException : WTException
    {
        public WTDataProviderException()
            : base("WTDataProvider operation falied")
        { }

        public WTDataProviderException(string message)
            : base(message)
        { }

        public WTDataProviderException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public WTDataProviderException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    [Serializable]
    public class WTWrongArgumentsException : WTException
    {
        public WTWrongArgumentsException()
            : base("Wrong arguments provided")
        { }

        public WTWrongArgumentsException(string message)
            : base(message)
        { }

        public WTWrongArgumentsException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }

    [Serializable]
    public class WT64BitLicenseCheckFailedException : WTException
    {
        public WT64BitLicenseCheckFailedException()
            : base("64 bit license check failed")
        { }

        public WT64BitLicenseCheckFailedException(string message)
            : base(message)
        { }
    }

    [Serializable]
    public class WTRegistryException : WTException
    {
        public WTRegistryException()
            : base("Registry operation failed")
        { }

        public WTRegistryException(string message)
            : base(message)
        { }

        public WTRegistryException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }

    /// <summary>
    /// Its base is Exception rather than WTException, so catch clauses written for WTException do
    /// not intercept it.
    /// </summary>
    [Serializable]
    public class WTCOMInteropException : Exception
    {
        public WTCOMInteropException() : base("COMInterop operation failed")
        { }

        public WTCOMInteropException(string message) : base(message)
        { }

        public WTCOMInteropException(string message, Exception innerException) : base(message, innerException)
        { }
    }

    [Serializable]
    public class WTIOException : WTException
    {
        public WTIOException()
            : base("WT IO operation failed")
        { }

        public WTIOException(string message)
            : base(message)
        { }

        public WTIOException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }

    [Serializable]
    public class WTADOException : WTException
    {
        public WTADOException()
            : base("WT ADO(X) operation failed")
        { }

        public WTADOException(string message)
            : base(message)
        { }

        /// <summary>
        /// Keeps the underlying data-access failure as InnerException while callers catch a
        /// WTException.
        /// </summary>
        public WTADOException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
