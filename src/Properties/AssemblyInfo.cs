using System.Reflection;

[assembly: AssemblyTitle(Consts.Title)]
[assembly: AssemblyProduct(Consts.Product)]
[assembly: AssemblyCopyright(Consts.Copyright)]
[assembly: AssemblyVersion(Consts.Version)]
[assembly: AssemblyFileVersion(Consts.Version)]
