// Stand-in for the platform's command line option.
namespace Microsoft.Performance.Shell.CommandLines
{
    public sealed class Option
    {
        /// <param name="arity">How many arguments it takes: 0, 1, or int.MaxValue for all up to the next alias (at least one).</param>
        public Option(string id, int arity, params string[] aliases)
        {
            Id = id;
            Arity = arity;
            Aliases = aliases;
        }

        public string Id { get; }

        public int Arity { get; }

        public string[] Aliases { get; }

        /// <summary>Splits the argument into several where set.</summary>
        public char? Separator { get; init; }
    }
}
