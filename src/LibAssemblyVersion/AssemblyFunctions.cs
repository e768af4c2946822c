/*
 * Reads the assembly version once, on first use of the class, and exposes it as a dotted string.
 */
using System;

namespace Minenor.LibAssemblyVersion
{
    public static class AssemblyFunctions
    {
        public static String AssemblyVersion;
        static AssemblyFunctions()
        {
            // Gets the assembly containing this class, not the calling application, so the version
            // reported is this library's own.
            System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Version assemblyVersion = executingAssembly.GetName().Version;
            AssemblyVersion = assemblyVersion.ToString();
        }
    }
}
