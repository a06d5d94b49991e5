namespace Microsoft.Performance.Exporter
{
    using System.Collections.Generic;

    public abstract class ExportOutputOptions
    {
        public string Prefix { get; set; }

        public string OutputDirectory { get; set; }

        public OutputFormat OutputFormat { get; set; }

        /// <summary>Writes a table to the file; preset is null for a sysconfig table.</summary>
        public abstract void Write(string path, string table, string preset, IReadOnlyList<string> columns, IEnumerable<string[]> rows);
    }
}
