/*
 * Reads an exporter configuration in JSON: a Traces object whose entries each name a processing
 * source and the arguments of one trace, and a Profiles array pairing a profile path with trace
 * names. Every trace's argument group goes to a single parser call, and profile entries turn trace
 * names into the parsed traces by position. Read failures become FileSystem errors. Any other
 * failure becomes a System error naming the file, unless it is already an ExporterException.
 */
namespace Microsoft.Performance.Exporter.Config
{
    using Microsoft.Performance.Events;
    using Microsoft.Performance.SDK.Runtime;
    using Microsoft.Performance.Shell.CommandLines;
    using Microsoft.Performance.Shell.TraceLoading;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.Json.Nodes;

    /// <summary>The traces and profiles that an exporter configuration file names.</summary>
    public sealed class ExporterConfig
    {
        private ExporterConfig(List<(string ProfilePath, DataSourceWithOptions[] DataSourcesToOpen)> filesByProfile) => FilesByProfile = filesByProfile;

        /// <summary>
        /// One entry per element of Profiles, in file order, each listing the traces its profile
        /// names in that order.
        /// </summary>
        public IReadOnlyList<(string ProfilePath, DataSourceWithOptions[] DataSourcesToOpen)> FilesByProfile { get; }

        /// <summary>Reads the file; all its traces are parsed in one call, so a trace's default slot is its place in Traces.</summary>
        public static ExporterConfig Load(IDictionary<string, ProcessingSourceReference> processingSources, string path)
        {
            string text;
            try
            {
                text = File.ReadAllText(path);
            }
            catch (IOException e)
            {
                throw new ExporterException(ErrorType.FileSystem, $"Exporter config {path} cannot be read: {e.Message}");
            }

            try
            {
                var root = JsonNode.Parse(text);
                // names[i] and groups[i] describe the same trace, so traces[i] is later taken as
                // the trace called names[i].
                var names = new List<string>();
                var groups = new List<string[]>();
                ProcessingSourceReference source = null;
                foreach (var (name, trace) in root["Traces"].AsObject())
                {
                    var sourceName = (string)trace["ProcessingSource"];
                    if (!processingSources.TryGetValue(sourceName, out source))
                    {
                        throw new ExporterException(ErrorType.System, $"Trace {name} names the unknown processing source {sourceName}");
                    }

                    names.Add(name);
                    groups.Add(trace["Arguments"].AsArray().Select(argument => (string)argument).ToArray());
                }

                if (!ParsingUtils.TryParseUrisOrPathsWithOptions(source, true, groups.ToArray(), out var traces))
                {
                    throw new ExporterException(ErrorType.System, $"The traces of exporter config {path} cannot be parsed");
                }

                // A profile that names a trace absent from Traces throws a System error, which the
                // filter below lets through unchanged.
                return new ExporterConfig(root["Profiles"].AsArray().Select(profile => (
                    (string)profile["Profile"],
                    profile["Traces"].AsArray().Select(node => (string)node).Select(name => names.Contains(name)
                        ? traces[names.IndexOf(name)]
                        : throw new ExporterException(ErrorType.System, $"Profile {profile["Profile"]} names the unknown trace {name}")).ToArray()))
                    .ToList());
            }
            catch (Exception e) when (e is not ExporterException)
            {
                throw new ExporterException(ErrorType.System, $"Exporter config {path} is not valid: {e.Message}");
            }
        }
    }
}
