/*
 * A serializable exception type that derives directly from Exception and adds no members beyond
 * the standard message, inner-exception and serialization constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Ninject
{
    [Serializable]
    public class ActivationException : Exception
    {
        public ActivationException() : base() { }

        public ActivationException(String message) : base(message) { }

        public ActivationException(String message, Exception innerException) : base(message, innerException) { }

        protected ActivationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
