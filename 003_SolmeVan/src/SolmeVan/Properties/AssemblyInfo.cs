using System.Reflection;

// Read by the about window (copyright, version) and the printed page headers and footers.
[assembly: AssemblyProduct("Renledex Culvert")]
[assembly: AssemblyCompany("Renledex Software")]
[assembly: AssemblyCopyright("Copyright © Renledex Software")]
[assembly: AssemblyVersion("1.0.0.0")]
