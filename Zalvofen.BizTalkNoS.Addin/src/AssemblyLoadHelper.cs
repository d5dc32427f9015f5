using System;
using System.IO;
using System.Reflection;

namespace Zalvofen.BizTalkNoS.Addin
{
    /// <summary>
    /// Lets an assembly loaded from a project's output folder find the assemblies it references in
    /// that same folder: from then on the AppDomain resolves them from there.
    /// </summary>
    public class AssemblyLoadHelper
    {
        private readonly string directory;

        public AssemblyLoadHelper(Assembly assembly)
        {
            directory = Path.GetDirectoryName(assembly.Location);
            AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
        }

        private Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            string file = Path.Combine(directory, new AssemblyName(args.Name).Name + ".dll");
            return File.Exists(file) ? Assembly.LoadFrom(file) : null;
        }
    }
}
