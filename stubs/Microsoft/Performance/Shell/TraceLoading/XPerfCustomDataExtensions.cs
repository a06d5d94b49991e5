// Stand-in for the platform's xperf processor options.
namespace Microsoft.Performance.Shell.TraceLoading
{
    public static class XPerfCustomDataExtensions
    {
        public static class XPerfOptions
        {
            public static class Ids
            {
                public const string Symbols = "Symbols";
                public const string SymCacheOnly = "SymCacheOnly";
                public const string TTI = "TTI";
                public const string TLE = "TLE";
                public const string Unified = "Unified";
            }
        }
    }
}
