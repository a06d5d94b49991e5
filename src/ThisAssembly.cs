using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

[ExcludeFromCodeCoverage]
[GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.3.37.35081")]
internal static class ThisAssembly
{
    internal const string AssemblyVersion = "11.0.0.0";
    internal const string AssemblyFileVersion = "11.0.0.2";
    internal const string AssemblyInformationalVersion = "11.0.0+41a6940736";
    internal const string AssemblyName = "wpaexporter";
    internal const string AssemblyTitle = "wpaexporter";
    internal const string AssemblyConfiguration = "Release";
    internal const string GitCommitId = "41a694073679c3f2b82c1048a218b5dc7edbc48d";
    internal static readonly System.DateTime GitCommitDate = new System.DateTime(637717398150000000L, System.DateTimeKind.Utc);
    internal const bool IsPublicRelease = true;
    internal const bool IsPrerelease = false;
    internal const string RootNamespace = "Microsoft.Performance.Analyzer";
}
