// Stand-in for the platform's command line parser.
namespace Microsoft.Performance.Shell.CommandLines
{
    using Microsoft.Performance.SDK.Processing;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Matches tokens to aliases, ignoring case, and adds the tokens that follow to the last option
    /// up to its arity. When allowed, it treats a token not starting with - or / as an input file.
    /// </summary>
    public sealed class CommandLineParser
    {
        private readonly Option[] options;

        public CommandLineParser(Option[] options) => this.options = options;

        /// <summary>Returns the option instances in order, or null for an unknown token or an option short of arguments.</summary>
        public IEnumerable<OptionInstance> Parse(string[] args, bool shouldAllowFilesInNormalProcessOptionRequests)
        {
            var parsed = new List<(Option Option, List<string> Arguments)>();
            bool LastIsShort() => parsed.Count > 0 && parsed[^1].Arguments.Count < Math.Min(parsed[^1].Option.Arity, 1);
            foreach (var token in args)
            {
                var option = options.FirstOrDefault(o => o.Aliases.Contains(token, StringComparer.OrdinalIgnoreCase));
                if (option == null && parsed.Count > 0 && parsed[^1].Arguments.Count < parsed[^1].Option.Arity)
                {
                    parsed[^1].Arguments.Add(token);
                }
                else if (LastIsShort())
                {
                    return null;
                }
                else if (option != null)
                {
                    parsed.Add((option, new List<string>()));
                }
                else if (shouldAllowFilesInNormalProcessOptionRequests && !token.StartsWith('-') && !token.StartsWith('/'))
                {
                    parsed.Add((options.First(o => o.Id == CommandLine.MainOptions.Ids.InputFile), new List<string> { token }));
                }
                else
                {
                    return null;
                }
            }

            return LastIsShort()
                ? null
                : parsed.Select(p => new OptionInstance(
                    p.Option.Id,
                    p.Option.Separator is char separator ? p.Arguments.SelectMany(a => a.Split(separator)).ToArray() : p.Arguments.ToArray()));
        }
    }
}
