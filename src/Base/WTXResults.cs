/*
 * Carries an operation outcome: a WTResult code with an optional message and exception, and in the
 * generic form a value. The value constructor always marks success; failures use the other
 * constructor and leave Value at its default.
 */
using System;

namespace GalviDex.Base
{
    public class WTXResult
    {
        public WTResult Result;

        private string _message;

        /// <summary>
        /// Falls back to the exception's message when none was given, and is null when neither
        /// exists.
        /// </summary>
        public string Message { get => _message ?? Exception?.Message; private set => _message = value; }
        public System.Exception Exception { get; private set; }

        public WTXResult(WTResult result, string message = null, System.Exception exception = null)
        {
            Result = result;
            Message = message;
            Exception = exception;
        }

        public override string ToString()
        {
            return Result == WTResult.Success ? $"{nameof(WTXResult)}(Success)" : $"WTXResult({Result}: Message='{Message}', Exception=<{Exception}>)";
        }
        public static readonly WTXResult SuccessResult = new WTXResult(WTResult.Success);
    }

    public class WTXResult<T> : WTXResult
    {
        public T Value { get; private set; }

        public WTXResult(T value) : base(WTResult.Success)
        {
            Value = value;
        }

        public WTXResult(WTResult result, string message = null, System.Exception exception = null) : base(result, message, exception)
        {
        }
    }
}
