/*
 * Resolves assembly requests that the runtime cannot satisfy by loading a matching DLL embedded as
 * a manifest resource of this assembly, and caches each result by resource name. Creating an
 * instance subscribes the handler to the current AppDomain, so it must be created before any
 * bundled library is first needed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Threading;

namespace Seas0nPass
{
    public class HookResolver
    {
        private Dictionary<string, Assembly> _loaded;

        public HookResolver()
        {
            // Keys ignore case, so requests that differ only in letter case share one cached
            // assembly.
            this._loaded = new Dictionary<string, Assembly>(StringComparer.OrdinalIgnoreCase);
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(this.CurrentDomain_AssemblyResolve);
        }

        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string key = "Seas0nPass.Resources." + args.Name.Split(',')[0] + ".dll";
            bool lockTaken = false;
            Assembly assembly;
            try
            {
                // Holding the lock across the lookup and the load makes concurrent requests load
                // each library only once.
                Monitor.Enter(this._loaded, ref lockTaken);
                if (!this._loaded.TryGetValue(key, out assembly))
                {
                    using (Stream manifestResourceStream = this.GetType().Assembly.GetManifestResourceStream(key))
                    {
                        // Returning null leaves the request to the runtime, and the finally block
                        // still releases the lock.
                        if (manifestResourceStream == null)
                            return null;
                        byte[] rawAssembly = new BinaryReader(manifestResourceStream).ReadBytes((int)manifestResourceStream.Length);
                        assembly = Assembly.Load(rawAssembly);
                        this._loaded.Add(key, assembly);
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(this._loaded);
            }
            return assembly;
        }
    }
}
