using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("LB-View")]
[assembly: AssemblyDescription("Load bank monitor and control")]
[assembly: AssemblyCompany("LB-View")]
[assembly: AssemblyProduct("LB-View")]
[assembly: AssemblyCopyright("")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
