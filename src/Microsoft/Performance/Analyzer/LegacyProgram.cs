/*
 * Turns a legacy wpaexporter command line into export jobs and runs them. RunLegacyAsync reads
 * option groups in a fixed order, and a shared helpMode flag stops most later steps once any check
 * fails. Inputs come either from an exporter config file or from -i/-u trace paths combined with
 * -profile paths, and each becomes an ExportData item. If validation fails, the error is logged,
 * ShowLegacyHelp prints usage, and the method returns 0. Otherwise summary tables are gathered per
 * trace, flag options are appended to every trace, and a LegacyWpaExporterController is handed to
 * ExportFacade.DoExportAsync with CSV or XML output settings.
 */
namespace Microsoft.Performance.Analyzer
{
    using Microsoft.Performance.Collections;
    using Microsoft.Performance.Events;
    using Microsoft.Performance.Exporter;
    using Microsoft.Performance.Exporter.Config;
    using Microsoft.Performance.SDK.Processing;
    using Microsoft.Performance.SDK.Runtime;
    using Microsoft.Performance.Shell;
    using Microsoft.Performance.Shell.Bridge;
    using Microsoft.Performance.Shell.CommandLines;
    using Microsoft.Performance.Shell.TraceLoading;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;

    public sealed class LegacyProgram
    {
        /// <summary>
        /// Returns 0 both after a successful export and after showing help, and 2 when an export
        /// item cannot add its summary tables. xperf is the processing source used to parse trace
        /// paths, and it is the only entry in the source map given to the config loader.
        /// </summary>
        public async Task<int> RunLegacyAsync(
            PluginLoader pluginLoader,
            ProcessingSourceReference xperf,
            string[] args)
        {
            // Starts as an empty array rather than null, so the LINQ checks below still work when
            // args is empty. Only a failed parse can make it null.
            var optionInstances = Array.Empty<OptionInstance>();
            var helpMode = false;
            // Records that a specific error was already logged, so the generic empty error event
            // is not also written before help is shown.
            var CommandLineErrorEventWritten = false;

            if (args.Length == 0)
            {
                helpMode = true;
            }
            else
            {
                var wpaExport = new CommandLineParser(
                    WpaExporterOptions.GetLegacy()
                );

                // Parse signals failure with null, and the null-conditional ToArray passes that
                // null on, which switches to help mode.
                optionInstances = wpaExport.Parse(args, shouldAllowFilesInNormalProcessOptionRequests: true)?.ToArray();

                if (optionInstances == null)
                {
                    helpMode = true;
                }
            }

            if (!helpMode)
            {
                helpMode = optionInstances.Any(oi => oi.Id == CommandLine.MainOptions.Ids.Help);
            }

            var tracePaths = Array.Empty<DataSourceWithOptions>();
            if (!helpMode)
            {
                // Each -i occurrence contributes its own argument array, a file followed by its
                // trace-specific options, and all of them are parsed in one call into tracePaths.
                var filesVsOptions = optionInstances.Where(oi => oi.Id == CommandLine.MainOptions.Ids.InputFile)
                    .Select(oi => oi.Arguments.ToArray())
                    .ToArray();

                if (filesVsOptions.Any())
                {
                    helpMode = !ParsingUtils.TryParseUrisOrPathsWithOptions(xperf, true, filesVsOptions, out tracePaths);
                }
            }

            var unifiedTracePaths = Array.Empty<DataSourceWithOptions>();
            if (!helpMode)
            {
                var unifiedFilesVsOptions = optionInstances.Where(oi => oi.Id == CommandLine.MainOptions.Ids.Unified)
                    .Select(oi => oi.Arguments.ToArray())
                    .ToArray();

                if (unifiedFilesVsOptions.Any())
                {
                    // Only the first -u occurrence's arguments are parsed, so any later -u
                    // occurrences are ignored.
                    helpMode = !ParsingUtils.TryParseUnifiedUrisOrPathsWithOptions(xperf, true, unifiedFilesVsOptions[0], out unifiedTracePaths);
                }
            }

            var exporterConfigPath = string.Empty;
            if (!helpMode)
            {
                if (optionInstances.Any(oi => oi.Id == WpaExporterOptions.Ids.ExporterConfig))
                {
                    // Takes the single argument of the first -exporterconfig occurrence. A blank
                    // value sends the run to help.
                    exporterConfigPath = optionInstances.Where(oi => oi.Id == WpaExporterOptions.Ids.ExporterConfig)
                        .Select(oi => oi.Arguments.Single())
                        .FirstOrDefault();

                    if (string.IsNullOrWhiteSpace(exporterConfigPath))
                    {
                        helpMode = true;
                    }
                }
            }

            var profilePaths = Array.Empty<string>();
            if (!helpMode)
            {
                if (optionInstances.Where(oi => oi.Id == CommandLine.MainOptions.Ids.Profile).Any())
                {
                    // Unlike the single-valued options, every -profile occurrence is kept, and one
                    // blank path invalidates them all.
                    profilePaths = optionInstances.Where(oi => oi.Id == CommandLine.MainOptions.Ids.Profile)
                        .Select(oi => oi.Arguments.Single())
                        .ToArray();

                    if (profilePaths.Any(path => string.IsNullOrWhiteSpace(path)))
                    {
                        helpMode = true;
                    }
                }
            }

            // Defaults to the current directory, which is used as is without going through
            // CheckAndCreateOutputFolder.
            string outputFolder = Directory.GetCurrentDirectory();
            if (!helpMode)
            {
                if (optionInstances.Any(oi => oi.Id == WpaExporterOptions.Ids.OutputFolder))
                {
                    outputFolder = optionInstances.Where(oi => oi.Id == WpaExporterOptions.Ids.OutputFolder)
                        .Select(oi => oi.Arguments.Single()).FirstOrDefault();

                    if (string.IsNullOrWhiteSpace(outputFolder))
                    {
                        helpMode = true;
                    }

                    // Creates the folder when it does not exist yet, so a path that cannot be
                    // created ends in help instead of a failure during export.
                    if (!CheckAndCreateOutputFolder(outputFolder))
                    {
                        helpMode = true;
                    }
                }
            }

            OutputFormat outputFormat = OutputFormat.Csv;
            if (!helpMode)
            {
                if (optionInstances.Any(oi => oi.Id == WpaExporterOptions.Ids.OutputFormat))
                {
                    var format = optionInstances.Where(oi => oi.Id == WpaExporterOptions.Ids.OutputFormat)
                        .Select(oi => oi.Arguments.Single()).FirstOrDefault();
                    // Format names are compared case-insensitively, so "CSV" and "xml" are both
                    // accepted. Any other value logs its own error before help is shown.
                    if (format.Equals("csv", StringComparison.OrdinalIgnoreCase))
                    {
                        outputFormat = OutputFormat.Csv;
                    }
                    else if (format.Equals("xml", StringComparison.OrdinalIgnoreCase))
                    {
                        outputFormat = OutputFormat.Xml;
                    }
                    else
                    {
                        WpaEvents.Log.LogErrorAndWriteToConsole(ErrorType.System, $"Unknown output format {format}");
                        helpMode = true;
                        CommandLineErrorEventWritten = true;
                    }
                }
            }

            string strDelimiter = string.Empty;
            // Comma is the CSV separator unless -delimeter supplies a value that parses.
            char delimiter = ',';

            if (!helpMode)
            {
                if (optionInstances.Any(oi => oi.Id == WpaExporterOptions.Ids.Delimiter))
                {
                    strDelimiter = optionInstances.Where(oi => oi.Id == WpaExporterOptions.Ids.Delimiter)
                        .Select(oi => oi.Arguments.Single()).FirstOrDefault();
                    if (string.IsNullOrWhiteSpace(strDelimiter))
                    {
                        helpMode = true;
                    }
                    else
                    {
                        // ParseColumnDelimiter's result of '\0' is treated as a rejected delimiter
                        // string and leads to help.
                        delimiter = ExporterUtil.ParseColumnDelimiter(strDelimiter);
                        if (delimiter == '\0')
                        {
                            helpMode = true;
                        }
                    }
                }
            }

            string fileNamePrefix = string.Empty;
            if (!helpMode)
            {
                if (optionInstances.Any(oi => oi.Id == WpaExporterOptions.Ids.Prefix))
                {
                    fileNamePrefix = optionInstances.Where(oi => oi.Id == WpaExporterOptions.Ids.Prefix)
                        .Select(oi => oi.Arguments.Single()).FirstOrDefault();
                    if (string.IsNullOrWhiteSpace(fileNamePrefix))
                    {
                        helpMode = true;
                    }
                }
            }

            var includeSymbols = false;
            if (!helpMode)
            {
                // These four switches take no arguments; each is true whenever its option appears
                // at least once.
                includeSymbols = optionInstances.Any(oi => oi.Id.Equals(XPerfCustomDataExtensions.XPerfOptions.Ids.Symbols));
            }

            var commandLineSymCacheOnly = false;
            if (!helpMode)
            {
                commandLineSymCacheOnly = optionInstances.Any(oi => oi.Id.Equals(XPerfCustomDataExtensions.XPerfOptions.Ids.SymCacheOnly));
            }

            var tolerateLostEvents = false;
            if (!helpMode)
            {
                tolerateLostEvents = optionInstances.Any(oi => oi.Id.Equals(XPerfCustomDataExtensions.XPerfOptions.Ids.TLE));
            }

            var tolerateTimeInversions = false;
            if (!helpMode)
            {
                tolerateTimeInversions = optionInstances.Any(oi => oi.Id.Equals(XPerfCustomDataExtensions.XPerfOptions.Ids.TTI));
            }

            var encounteredUnifiedTrace = false;
            if (!helpMode)
            {
                // Kept separately so the Unified processor option can later be appended to the
                // data sources of every export item.
                encounteredUnifiedTrace = optionInstances.Any(oi => oi.Id == CommandLine.MainOptions.Ids.Unified);
            }

            // Create the list of paths where the output comes from
            var traceToDataToExportMappings = Array.Empty<DataSourceWithOptions>();

            // Create the list of data we need to export
            var dataToExport = new List<ExportData>();
	        
            if (!helpMode)
            {
                if (optionInstances.Any(oi => oi.Id == WpaExporterOptions.Ids.MetadataTables))
                {
                    // Only the first -sysconfig occurrence's table list is used. The item is built
                    // from the -i trace paths and every loaded processing source.
                    var sysconfigTables = optionInstances.First(oi => oi.Id == WpaExporterOptions.Ids.MetadataTables).Arguments;
                    if (sysconfigTables.Any(path => string.IsNullOrWhiteSpace(path)))
                    {
                        helpMode = true;
                    }

                    dataToExport.Add(new SysConfigExportData(pluginLoader.ProcessingSources, tracePaths, sysconfigTables.ToArray()));
                }
            }

            // Captures dataToExport, helpMode and CommandLineErrorEventWritten from the enclosing
            // method. A ProfileExportData constructor exception is logged with the profile path
            // and switches to help. Returning false lets both callers stop at the first profile
            // that fails.
            bool AddProfileToDataToExport(string profilePath, DataSourceWithOptions[] traceOptions)
            {
                try
                {
                    dataToExport.Add(new ProfileExportData(profilePath, traceOptions));

                    return true;
                }
                catch (Exception ex)
                {
                    WpaEvents.Log.LogErrorAndWriteToConsole(
                        ErrorType.Processing,
                        string.Format(CultureInfo.InvariantCulture, "Profile ({0}) cannot be parsed:\n{1}\n", profilePath, ex.Message)
                    );
                    helpMode = true;
                    CommandLineErrorEventWritten = true;

                    return false;
                }
            }

            // This branch does not check helpMode, so its own errors are logged even when earlier
            // parsing already failed.
            if (!string.IsNullOrWhiteSpace(exporterConfigPath))
            {
                // A config file replaces -i, -u and -profile entirely, so combining them is
                // reported as an error.
                if (tracePaths.Any() || unifiedTracePaths.Any() || profilePaths.Any())
                {
                    WpaEvents.Log.LogErrorAndWriteToConsole(
                        ErrorType.System,
                        "Either a configuration file or a trace/profile combination may be specified, but not both");
                    helpMode = true;
                    CommandLineErrorEventWritten = true;
                }

                Tuple<string, DataSourceWithOptions[]>[] paths = null;
                try
                {
                    // The config loader resolves data sources by name against this map, which
                    // holds only xperf under its Name.
                    var files = new Dictionary<string, ProcessingSourceReference>
                    {
                        [xperf.Name] = xperf
                    };
                    var config = ExporterConfig.Load(files, exporterConfigPath);

                    // Each config entry becomes a pair of profile path and data sources. All data
                    // sources across entries are flattened into traceToDataToExportMappings so
                    // each one later gets table sets and processor options.
                    paths = config.FilesByProfile.Select(
                        x => Tuple.Create(x.ProfilePath, x.DataSourcesToOpen.ToArray())
                    ).ToArray();

                    traceToDataToExportMappings = paths.SelectMany(x => x.Item2).ToArray();
                }
                catch (ExporterException e)
                {
                    WpaEvents.Log.LogErrorAndWriteToConsole(e.ErrorType, e.Message);
                    helpMode = true;
                    CommandLineErrorEventWritten = true;
                }

                if (paths != null)
                {
                    foreach (var job in paths)
                    {
                        // Relative profile paths from the config are resolved against the current
                        // directory.
                        string absPath = Path.GetFullPath(job.Item1);

                        if (!AddProfileToDataToExport(absPath, job.Item2))
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                // -i and -u are mutually exclusive. Both are still reached here because their
                // parsing does not check each other.
                if (tracePaths.Any() && unifiedTracePaths.Any())
                {
                    WpaEvents.Log.LogErrorAndWriteToConsole(ErrorType.System, "Unified may not be combined with regular trace input. You must use either -i or -u exclusively.");
                    helpMode = true;
                    CommandLineErrorEventWritten = true;
                }

                DataSourceWithOptions[] effectiveTraces = null;
                // When both lists are filled, which has already been flagged as an error, the -i
                // traces take precedence.
                if (tracePaths.Any())
                {
                    effectiveTraces = tracePaths;
                }
                else if (unifiedTracePaths.Any())
                {
                    effectiveTraces = unifiedTracePaths;
                }

                if (effectiveTraces != null)
                {
                    traceToDataToExportMappings = effectiveTraces;

                    // Every profile is paired with the same full set of traces, so two profiles
                    // and three traces give two items that each reference all three traces.
                    foreach (var profile in profilePaths)
                    {
                        string absPath = Path.GetFullPath(profile);

                        if (!AddProfileToDataToExport(absPath, effectiveTraces))
                        {
                            break;
                        }
                    }
                }
                else
                {
                    // Having neither traces nor a config file leads to help without a specific
                    // error message.
                    helpMode = true;
                }
            }

            // Reached only when everything else is valid. Without this check, a command line with
            // traces but no profiles or sysconfig tables would start an export that has nothing to
            // write.
            if (!helpMode && !dataToExport.Any())
            {
                helpMode = true;
                WpaEvents.Log.LogErrorAndWriteToConsole(
                    ErrorType.System,
                    "No data to export was specified"
                );
                CommandLineErrorEventWritten = true;
            }

            if (helpMode)
            {
                if (!CommandLineErrorEventWritten)
                {
                    // Writes an error event with an empty message so that every help path still
                    // records one error, even when no specific error was logged.
                    WpaEvents.Log.LogError(ErrorType.System, string.Empty);
                }
                ShowLegacyHelp();
                // Help exits with 0, the same code as a successful export.
                return 0;
            }

            // Any null parse result already forced help and returned, so when the controller calls
            // this it always returns true.
            bool PostInitOptionParsingFunc(WpaApplication wpaApplication)
            {
                if (optionInstances == null)
                {
                    return false;
                }

                return true;
            }

            var controller = new LegacyWpaExporterController(pluginLoader);

            var controllerTraceItems = new List<ControllerTraceItemWithTables>();
            // Maps each trace to the set of summary table GUIDs it must load. Every trace is
            // seeded with an empty set first, so TryAddSummaryTables finds a set to fill and the
            // lookup in the later loop succeeds.
            var traceToSummaryTables = new Dictionary<DataSourceWithOptions, ISet<Guid>>();

            foreach (var path in traceToDataToExportMappings)
            {
                if (!traceToSummaryTables.TryGetValue(path, out var tables))
                {
                    tables = new HashSet<Guid>();
                    traceToSummaryTables[path] = tables;
                }
            }

            foreach (var item in dataToExport)
            {
                // One item that cannot register its tables aborts the whole run with exit code 2
                // before anything is loaded.
                if (!item.TryAddSummaryTables(traceToSummaryTables))
                {
                    return 2;
                }

                if (encounteredUnifiedTrace)
                {
                    // ProcessorOptions is replaced with a new sequence that also contains Unified,
                    // because UpdateProcessorOptions takes the whole option list.
                    foreach (var trace in item.DataSourcesWithOptions)
                    {
                        trace.UpdateProcessorOptions(
                            trace.ProcessorOptions.Concat(new OptionInstance(XPerfCustomDataExtensions.XPerfOptions.Ids.Unified))
                        );
                    }
                }
            }

            // Flag options are appended in the order SymCacheOnly, TTI, TLE, Symbols, each after
            // the options the trace already has.
            foreach (var trace in traceToDataToExportMappings)
            {
                if (!traceToSummaryTables.TryGetValue(trace, out var tables))
                {
                    // Can only happen if the seeding loop above missed a trace, which would break
                    // the trace-to-table pairing.
                    throw new InvalidOperationException($"tracePath must be contained within {nameof(traceToSummaryTables)}");
                }

                if (commandLineSymCacheOnly)
                {
                    trace.UpdateProcessorOptions(
                        trace.ProcessorOptions.Concat(new OptionInstance(XPerfCustomDataExtensions.XPerfOptions.Ids.SymCacheOnly))
                    );
                }

                if (tolerateTimeInversions)
                {
                    trace.UpdateProcessorOptions(
                        trace.ProcessorOptions.Concat(new OptionInstance(XPerfCustomDataExtensions.XPerfOptions.Ids.TTI))
                    );
                }

                if (tolerateLostEvents)
                {
                    trace.UpdateProcessorOptions(
                        trace.ProcessorOptions.Concat(new OptionInstance(XPerfCustomDataExtensions.XPerfOptions.Ids.TLE))
                    );
                }

                if (includeSymbols)
                {
                    trace.UpdateProcessorOptions(
                        trace.ProcessorOptions.Concat(new OptionInstance(XPerfCustomDataExtensions.XPerfOptions.Ids.Symbols))
                    );
                }

                // The collected table set is copied into an array for the controller item, one
                // item per trace.
                controllerTraceItems.Add(
                    new ControllerTraceItemWithTables(
                        trace,
                        tables.ToArray()
                    )
                );
            }

            // Both the option check and the data sources must be set on the controller before
            // DoExportAsync uses it.
            controller.SetPostInitOptionParsingFunc(PostInitOptionParsingFunc);

            controller.SetDataSourcesToLoad(controllerTraceItems);

            var traceToTracePathIndex = new Dictionary<DataSourceWithOptions, int>();
            for (int i = 0; i < traceToDataToExportMappings.Length; ++i)
            {
                traceToTracePathIndex[traceToDataToExportMappings[i]] = i;
            }

            ExportOutputOptions outputOptionsDiscriminated;

            // Only CSV output carries the delimiter. XML output has no separator setting.
            if (outputFormat == OutputFormat.Csv)
            {
                outputOptionsDiscriminated = new CsvOutputOptions
                {
                    Delimiter = delimiter,
                };
            }
            else if (outputFormat == OutputFormat.Xml)
            {
                outputOptionsDiscriminated = new XmlOutputOptions();
            }
            else
            {
                throw new Exception($"Unhandled output option `{outputFormat}'");
            }

            // The prefix stays empty when -prefix was not given, so output file names get no
            // prefix.
            outputOptionsDiscriminated.Prefix = fileNamePrefix;
            outputOptionsDiscriminated.OutputDirectory = outputFolder;
            outputOptionsDiscriminated.OutputFormat = outputFormat;

            // BEGIN RUNNING EXPORTER

            await ExportFacade.DoExportAsync(
                new ExportContext(
                    controller,
                    dataToExport,
                    outputOptionsDiscriminated)
                {
                    XPerf = new XPerfSpecificExportContext
                    {
                        TolerateLostEvents = tolerateLostEvents
                    }
                });

            // Export errors thrown by DoExportAsync leave this method as exceptions instead of a
            // return code.
            return 0;
        }

        /// <summary>
        /// Returns true right away for a folder that already exists. Otherwise it tries to create
        /// it, and on failure logs a FileSystem error with the exception message and returns false.
        /// </summary>
        private static bool CheckAndCreateOutputFolder(string outputFolder)
        {
            if (!Directory.Exists(outputFolder))
            {
                try
                {
                    Directory.CreateDirectory(outputFolder);
                }
                catch (Exception ex)
                {
                    WpaEvents.Log.LogErrorAndWriteToConsole(
                        ErrorType.FileSystem,
                        string.Format(CultureInfo.InvariantCulture,
                            "Failed to create output folder '{0}' \n {1}", outputFolder, ex.Message)
                    );

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the whole usage text in one StringBuilder and writes it to the console with a
        /// single call. Lines for -u, unified trace options, snapshot, interval and PerfTrack
        /// options are added only when WpaApplication.IsInternalBuild is true.
        /// </summary>
        public static void ShowLegacyHelp()
        {
            var strBuilder = new StringBuilder()
                .AppendLine("Usage:")
                .AppendLine()
                .AppendLine("    wpaexporter.exe <<[-i] <trace.etl> [trace specific options]> -profile profile.wpaProfile> ... [general options] ")
                .AppendLine("    wpaexporter.exe -exporterconfig <config_file> [general options] ");

            // The -u usage line appears only on internal builds, even though RunLegacyAsync parses
            // -u on every build.
            if (WpaApplication.IsInternalBuild)
            {
                strBuilder.AppendLine("    wpaexporter.exe -u <1.etl> <2.etl> [unified trace specific options] -profile profile.wpaProfile [general options]");
            }

            strBuilder
                .AppendLine()
                .AppendLine("    This command line format is being deprecated in order to fully support custom")
                .AppendLine("    data sources. Please run `wpaexporter.exe -help' to see the new command line.")
                .AppendLine()

                .AppendLine("                             -INPUT FILE OPTIONS-")
                .AppendLine()
                .AppendLine("    -profile <profile.wpaprofile>    WPA profile containing the tables to export,")
                .AppendLine("                                     as well as any optional regions XML or stack")
                .AppendLine("                                     tags files.")
                .AppendLine("    -exporterconfig <config_file>    A configuration file describing the traces")
                .AppendLine("                                     and profiles to export")
                .AppendLine()

                .AppendLine("                           -TRACE SPECIFIC OPTIONS-")
                .AppendLine()
                .AppendLine("    -slot <m>         Assigns the trace to profile slot m, where m is an")
                .AppendLine("                      integer.")
                .AppendLine("    -range <T1 T2>    Zoom to time range [T1,T2]. If units are not specified,")
                .AppendLine("                      then the units are assumed to be nanoseconds.")
                .AppendLine("                          Example: -range 10s 20s")
                .AppendLine("                          Example: -range 5 15")
                .AppendLine()
                .AppendLine("    -marks <name1> <name2>    Zoom to the time range which starts at the first")
                .AppendLine("                              mark and ends at the second mark.")
                .AppendLine("    -region <name>    Zoom to the time range defined by a region.")
                ;

            if (WpaApplication.IsInternalBuild)
            {
                strBuilder
                    .AppendLine("    -snapshotscenario ...         Zoom time to PerfTrack snapshot scenario")
                    .AppendLine("    -interval <interval_name> ... Zoom time to specific interval")
                    .AppendLine();
            }

            // This blank line is always written, so the trace option section is separated from the
            // next section on every build.
            strBuilder.AppendLine();

            if (WpaApplication.IsInternalBuild)
            {
                strBuilder
                    .AppendLine("                       -UNIFIED TRACE SPECIFIC OPTIONS-")
                    .AppendLine()
                    .AppendLine("    -range <T1 T2>    Zoom to time range [T1,T2]. If units are not specified,")
                    .AppendLine("                      then the units are assumed to be nanoseconds.")
                    .AppendLine("                          Example: -range 10s 20s")
                    .AppendLine("                          Example: -range 5 15")
                    .AppendLine()
                    .AppendLine("    -region <name>    Zoom to the time range defined by a region.")
                    .AppendLine();
            }

            // Lists the general options that RunLegacyAsync reads through WpaExporterOptions and
            // the XPerf option ids.
            strBuilder
                .AppendLine("                              -GENERAL OPTIONS-")
                .AppendLine()
                .AppendLine("    -delimeter <char>    Character to use as a separator between values in the")
                .AppendLine("                         CSV. Defaults to , (comma)")
                .AppendLine("    -prefix <prefix>     String to prepend to all the output filenames.")
                .AppendLine("    -outputfolder <folder>    Folder to which to output the exported tables.")
                .AppendLine("    -symbols             Enable symbol loading.")
                .AppendLine("    -symcacheonly        Symbol loading only uses existing symcache files.")
                .AppendLine("    -sysconfig <table>,...    Export System Configuration tables")
                .AppendLine("    -outputformat <format>    Format to use when exporting. Valid values are:")
                .AppendLine("                                  CSV (default)")
                .AppendLine("                                  XML");

            if (WpaApplication.IsInternalBuild)
            {
                strBuilder
                    .AppendLine("    -intervalsxml <manifest> ...    Load intervals XML")
                    .AppendLine("    -ptxml <manifest> ...           Load PerfTrack manifest(s)");
            }

            strBuilder
                .AppendLine("    -tti                 Process the trace even in the presence of time inversions.")
                .AppendLine("    -tle                 Process the trace even in the presence of lost events.")
                .AppendLine("    -h, /?               Display help screen.");

            // StringBuilder is written through its ToString, so the text is printed exactly as
            // assembled, with line breaks included.
            Console.WriteLine(strBuilder);
        }
    }
}
