namespace Microsoft.Performance.Exporter
{
    public static class ExporterUtil
    {
        /// <summary>Returns the one character given, a tab for \t, else '\0'.</summary>
        public static char ParseColumnDelimiter(string delimiter) => delimiter == "\\t" ? '\t' : delimiter.Length == 1 ? delimiter[0] : '\0';
    }
}
