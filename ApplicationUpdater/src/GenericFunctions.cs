using System;
using System.Reflection;
using System.Security.Cryptography;

namespace ApplicationUpdater
{
    public static class GenericFunctions
    {
        /// <summary>
        /// Returns the version of the assembly that contains this code.
        /// </summary>
        public static string getVersion() {
            Assembly assem = Assembly.GetExecutingAssembly();
            AssemblyName assemName = assem.GetName();
            string ver = assemName.Version.ToString();
            return ver;
        }
    }
}
