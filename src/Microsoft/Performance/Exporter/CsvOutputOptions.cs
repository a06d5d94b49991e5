/*
 * Writes a table as CSV: a header line of column names, then one line per row, with fields joined
 * by Delimiter.
 */
namespace Microsoft.Performance.Exporter
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public sealed class CsvOutputOptions : ExportOutputOptions
    {
        public char Delimiter { get; set; }

        public override void Write(string path, string table, string preset, IReadOnlyList<string> columns, IEnumerable<string[]> rows) =>
            File.WriteAllLines(path, rows.Prepend(columns.ToArray()).Select(values => string.Join(Delimiter, values.Select(Quote))));

        /// <summary>
        /// A value holding the delimiter, a quote or a line break is quoted and its quotes doubled,
        /// so a"b becomes "a""b".
        /// </summary>
        private string Quote(string value) =>
            value.IndexOfAny(new[] { Delimiter, '"', '\r', '\n' }) < 0 ? value : $"\"{value.Replace("\"", "\"\"")}\"";
    }
}
