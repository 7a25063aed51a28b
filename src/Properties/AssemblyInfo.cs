using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("IxtaDex")]
[assembly: AssemblyDescription("号码归属地查询")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("IxtaDex")]
[assembly: AssemblyProduct("IxtaDex")]
[assembly: AssemblyCopyright("")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: ComVisible(false)]
[assembly: Guid("5d0c6a62-3f7e-4b8a-9c1e-2a4f8e7b6d31")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: NeutralResourcesLanguage("zh-CN")]
