// Stand-in for the platform's main command line options.
namespace Microsoft.Performance.Shell.CommandLines
{
    /// <summary>
    /// Holds the ids of the main options.
    /// </summary>
    public static class CommandLine
    {
        public static class MainOptions
        {
            public static class Ids
            {
                public const string Help = "Help";
                public const string InputFile = "InputFile";
                public const string Unified = "Unified";
                public const string Profile = "Profile";
            }
        }
    }
}
