// Stand-in for the platform's error categories.
namespace Microsoft.Performance.Events
{
    public enum ErrorType
    {
        System,
        Processing,
        FileSystem,
    }
}
