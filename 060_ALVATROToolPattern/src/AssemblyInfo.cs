using System.Reflection;
using System.Runtime.InteropServices;

// 有关程序集的一般信息由以下
// 控制。更改这些特性值可修改与程序集关联的信息。
[assembly: AssemblyTitle("ALVATRO.ToolPattern.Common")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("ALVATRO.ToolPattern.Common")]
[assembly: AssemblyCopyright("ALVATRO.ToolPattern.Common")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// 程序集的版本信息由下列四个值组成:
//
//      主版本
//      次版本
//     生成号
//     修订号
//
[assembly: AssemblyVersion("5.7.1.6")]
[assembly: AssemblyFileVersion("5.7.1.6")]    
[assembly: ComVisible(false)]
