/*
 * Its lowercase name is the extension of written files, such as .csv.
 */
namespace Microsoft.Performance.Exporter
{
    public enum OutputFormat
    {
        Csv,
        Xml,
    }
}
