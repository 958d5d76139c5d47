using System.Reflection;
using System.Windows;
using System.Runtime.CompilerServices;


[assembly: AssemblyTitle("Ctrl_Setup")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Sample Instruments Ltd")]
[assembly: AssemblyProduct("SEM")]
[assembly: AssemblyCopyright("")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: AssemblyVersion("4.0.0.0")]
