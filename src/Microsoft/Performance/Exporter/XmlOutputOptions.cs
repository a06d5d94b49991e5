/*
 * Writes a table as XML: a Table element with a Name attribute and, when the preset is not null, a
 * Preset attribute, holding one Row element per row made of Column elements.
 */
namespace Microsoft.Performance.Exporter
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    public sealed class XmlOutputOptions : ExportOutputOptions
    {
        /// <summary>
        /// Zip pairs column names with values and stops at the shorter of the two lists.
        /// </summary>
        public override void Write(string path, string table, string preset, IReadOnlyList<string> columns, IEnumerable<string[]> rows) =>
            new XElement(
                "Table",
                new XAttribute("Name", table),
                preset == null ? null : new XAttribute("Preset", preset),
                rows.Select(row => new XElement("Row", columns.Zip(row, (column, value) => new XElement("Column", new XAttribute("Name", column), value)))))
            .Save(path);
    }
}
