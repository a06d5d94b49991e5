// Stand-in for the host application: a public release with its loaded plugins.
namespace Microsoft.Performance.Shell
{
    using Microsoft.Performance.SDK.Runtime;

    public sealed class WpaApplication
    {
        public WpaApplication(PluginLoader pluginLoader) => PluginLoader = pluginLoader;

        public static bool IsInternalBuild => false;

        public PluginLoader PluginLoader { get; }
    }
}
