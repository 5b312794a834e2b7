/*
 * Load context that resolves a plugin's managed and native dependencies from the plugin's own
 * dependency data through AssemblyDependencyResolver. Constructing it from a path first deletes
 * IXDENIA.Common.* files beside the plugin, then builds the resolver from the plugin file. When no
 * resolver exists or a dependency cannot be resolved, both overrides return null or IntPtr.Zero,
 * which leaves the load to the runtime's default context and probing.
 */
using System.IO;
using System.Reflection;
using System.Runtime.Loader;


namespace IXDENIA.Models
{
    public class PluginLoadContext : AssemblyLoadContext
    {
        private AssemblyDependencyResolver? _resolver;
        private string? _PluginPath;
        private object? filename;

        public PluginLoadContext(string pluginPath)
        {
            // Directory.GetFiles runs before the existence check below, so the plugin's directory
            // must exist here.
            string dirname = new FileInfo(pluginPath).DirectoryName!;
            foreach (var f in Directory.GetFiles(dirname, "IXDENIA.Common.*"))
            {
                File.Delete(f);
            }

            if (Directory.Exists(dirname))
            {
                _resolver = new AssemblyDependencyResolver(dirname);
            }

            _PluginPath = pluginPath;
            // This resolver, built from the plugin file itself, is the one Load and
            // LoadUnmanagedDll use.
            _resolver = new AssemblyDependencyResolver(pluginPath);
        }
        /// <summary>
        /// This constructor leaves _resolver null, so every request falls back to default loading.
        /// </summary>
        public PluginLoadContext(object filename)
        {
            this.filename = filename;
        }

        protected override Assembly? Load(AssemblyName assemblyName)
        {
            if (_resolver != null)
            {
                string? assemblyPath = _resolver!.ResolveAssemblyToPath(assemblyName);
                if (assemblyPath != null)
                {
                    return LoadFromAssemblyPath(assemblyPath);
                }
            }
            return null;
        }

        protected override IntPtr LoadUnmanagedDll(string unmanagedDllName)
        {
            if (_resolver != null)

            {
                string? libraryPath = _resolver.ResolveUnmanagedDllToPath(unmanagedDllName);
                if (libraryPath != null)
                {
                    return LoadUnmanagedDllFromPath(libraryPath);
                }
            }
            return IntPtr.Zero;
        }
    }
}
