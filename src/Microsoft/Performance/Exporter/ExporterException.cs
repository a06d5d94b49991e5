/*
 * Carries an error category with its message; Main catches it, logs both and returns exit code 1.
 */
namespace Microsoft.Performance.Exporter
{
    using Microsoft.Performance.Events;
    using System;

    public sealed class ExporterException : Exception
    {
        public ExporterException(ErrorType errorType, string message)
            : base(message)
        {
            ErrorType = errorType;
        }

        public ErrorType ErrorType { get; }
    }
}
