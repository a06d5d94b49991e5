/*
 * Lists the options of the legacy command line with their ids, argument counts and aliases.
 */
namespace Microsoft.Performance.Exporter
{
    using Microsoft.Performance.Shell.CommandLines;
    using Main = Microsoft.Performance.Shell.CommandLines.CommandLine.MainOptions.Ids;
    using XPerf = Microsoft.Performance.Shell.TraceLoading.XPerfCustomDataExtensions.XPerfOptions.Ids;

    /// <summary>
    /// Arity 0 marks a flag and 1 a single argument. int.MaxValue, for -i and -u, takes all tokens
    /// up to the next alias. With its separator, -sysconfig a,b gives two table names. The xperf
    /// flags -symbols, -symcacheonly, -tti and -tle take no arguments.
    /// </summary>
    public static class WpaExporterOptions
    {
        /// <summary>The options of the legacy command line.</summary>
        public static Option[] GetLegacy() => new[]
        {
            new Option(Main.Help, 0, "-h", "/?"),
            new Option(Main.InputFile, int.MaxValue, "-i"),
            new Option(Main.Unified, int.MaxValue, "-u"),
            new Option(Main.Profile, 1, "-profile"),
            new Option(Ids.ExporterConfig, 1, "-exporterconfig"),
            new Option(Ids.OutputFolder, 1, "-outputfolder"),
            new Option(Ids.OutputFormat, 1, "-outputformat"),
            new Option(Ids.Delimiter, 1, "-delimeter"),
            new Option(Ids.Prefix, 1, "-prefix"),
            new Option(Ids.MetadataTables, 1, "-sysconfig") { Separator = ',' },
            new Option(XPerf.Symbols, 0, "-symbols"),
            new Option(XPerf.SymCacheOnly, 0, "-symcacheonly"),
            new Option(XPerf.TTI, 0, "-tti"),
            new Option(XPerf.TLE, 0, "-tle"),
        };

        /// <summary>
        /// Ids of the exporter's own options; a parsed option carries one of these strings as its
        /// Id, not the alias typed.
        /// </summary>
        public static class Ids
        {
            public const string ExporterConfig = "ExporterConfig";
            public const string OutputFolder = "OutputFolder";
            public const string OutputFormat = "OutputFormat";
            public const string Delimiter = "Delimiter";
            public const string Prefix = "Prefix";
            public const string MetadataTables = "MetadataTables";
        }
    }
}
