using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("Classic PDF Editor")]
[assembly: AssemblyProduct("Classic PDF Editor")]
[assembly: AssemblyCopyright("Copyright © 2026")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
