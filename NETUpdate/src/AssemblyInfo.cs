using System.Reflection;
using System.Runtime.CompilerServices;

//
// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
//
[assembly: AssemblyTitle("Internet Update")]
[assembly: AssemblyDescription("Internet Update for .NET (NETUPDATE)")]
[assembly: AssemblyProduct("Internet Update + Library Frame")]
[assembly: AssemblyCopyright("RalneTra")]
[assembly: AssemblyDefaultAlias("")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: AssemblyFileVersion("4.1.0.0")]

[assembly: AssemblyVersion("1.0.0.0")]
