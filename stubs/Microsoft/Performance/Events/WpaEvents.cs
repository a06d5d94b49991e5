// Stand-in for the platform's event source.
namespace Microsoft.Performance.Events
{
    using System;
    using System.Diagnostics.Tracing;

    public sealed class WpaEvents : EventSource
    {
        public static WpaEvents Log { get; } = new WpaEvents();

        [Event(1, Level = EventLevel.Error)]
        public void LogError(ErrorType errorType, string message) => WriteEvent(1, (int)errorType, message);

        /// <summary>Writes the error event and the message to standard error.</summary>
        [NonEvent]
        public void LogErrorAndWriteToConsole(ErrorType errorType, string message)
        {
            LogError(errorType, message);
            Console.Error.WriteLine(message);
        }
    }
}
