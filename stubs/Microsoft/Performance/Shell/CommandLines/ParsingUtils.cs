// Stand-in for the platform's parsing of traces and their options.
namespace Microsoft.Performance.Shell.CommandLines
{
    using Microsoft.Performance.Events;
    using Microsoft.Performance.SDK.Processing;
    using Microsoft.Performance.SDK.Runtime;
    using Microsoft.Performance.Shell.TraceLoading;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Builds traces from argument lists. In a group, the first token is the path and the group's
    /// index is the default slot; -slot, -range, -marks or -region may follow, with two values for
    /// -range and -marks. Range times become nanosecond strings, so 1.5ms gives 1500000 and a bare
    /// number counts as nanoseconds. Errors are logged and give false.
    /// </summary>
    public static class ParsingUtils
    {
        /// <summary>Parses one trace a group: its path, then -slot, -range, -marks or -region. Errors are logged.</summary>
        public static bool TryParseUrisOrPathsWithOptions(
            ProcessingSourceReference source,
            bool mustExist,
            string[][] groups,
            out DataSourceWithOptions[] traces)
        {
            traces = groups.Select((group, slot) => new DataSourceWithOptions(source, new[] { Path.GetFullPath(group[0]) }, slot)).ToArray();
            return traces.Zip(groups).All(x => TryParseOptions(x.First, mustExist, x.Second.Skip(1).ToArray(), "-slot", "-range", "-marks", "-region"));
        }

        /// <summary>Parses the paths before the first option as one trace, then -range or -region. Errors are logged.</summary>
        public static bool TryParseUnifiedUrisOrPathsWithOptions(
            ProcessingSourceReference source,
            bool mustExist,
            string[] args,
            out DataSourceWithOptions[] traces)
        {
            var paths = args.TakeWhile(a => !a.StartsWith('-')).Select(Path.GetFullPath).ToArray();
            traces = new[] { new DataSourceWithOptions(source, paths, 0) };
            return paths.Length == 0
                ? Fail(ErrorType.System, "A unified trace needs at least one trace path")
                : TryParseOptions(traces[0], mustExist, args.Skip(paths.Length).ToArray(), "-range", "-region");
        }

        private static bool TryParseOptions(DataSourceWithOptions trace, bool mustExist, string[] args, params string[] allowed)
        {
            var missing = trace.Paths.FirstOrDefault(path => mustExist && !File.Exists(path));
            if (missing != null)
            {
                return Fail(ErrorType.FileSystem, $"Trace file {missing} does not exist");
            }

            for (var i = 0; i < args.Length;)
            {
                var name = args[i].ToLowerInvariant();
                var count = name is "-range" or "-marks" ? 2 : 1;
                var values = args.Skip(i + 1).Take(count).ToArray();
                var valid = allowed.Contains(name) && values.Length == count;
                var times = values.Select(ParseTime).ToArray();
                if (valid && name == "-slot" && int.TryParse(values[0], NumberStyles.None, CultureInfo.InvariantCulture, out var slot))
                {
                    trace.Slot = slot;
                }
                else if (valid && name == "-range" && !times.Contains(null))
                {
                    trace.Zoom = new OptionInstance(name, times);
                }
                else if (valid && name is "-marks" or "-region")
                {
                    trace.Zoom = new OptionInstance(name, values);
                }
                else
                {
                    return Fail(ErrorType.System, $"Invalid trace option {string.Join(" ", args.Skip(i))}");
                }

                i += 1 + count;
            }

            return true;
        }

        /// <summary>Returns a time such as 5, 10s or 1.5ms in nanoseconds, or null.</summary>
        private static string ParseTime(string text)
        {
            var match = Regex.Match(text, @"^(\d+(\.\d+)?)(ns|us|ms|s)?$");
            var scale = match.Groups[3].Value switch { "us" => 1e3m, "ms" => 1e6m, "s" => 1e9m, _ => 1m };
            return match.Success
                ? ((long)(decimal.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) * scale)).ToString(CultureInfo.InvariantCulture)
                : null;
        }

        private static bool Fail(ErrorType errorType, string message)
        {
            WpaEvents.Log.LogErrorAndWriteToConsole(errorType, message);
            return false;
        }
    }
}
