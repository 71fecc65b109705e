// Stand-in for Prism 4's module metadata (IModule, ModuleInfo, InitializationMode, ModuleAttribute,
// ModuleDependencyAttribute), written from this program's callers.
using System;
using System.Collections.ObjectModel;

namespace Microsoft.Practices.Prism.Modularity
{
    /// <summary>A module: the module manager creates it through the container, then calls Initialize.</summary>
    public interface IModule
    {
        void Initialize();
    }

    public enum InitializationMode
    {
        /// <summary>Initialized when the module manager runs.</summary>
        WhenAvailable,
        /// <summary>Left alone by the module manager unless a WhenAvailable module depends on it.</summary>
        OnDemand
    }

    /// <summary>
    /// One catalog entry: the module's name, its assembly-qualified type name, the names of the
    /// modules it needs initialized first, and where its assembly comes from (Ref, a file URI).
    /// </summary>
    public class ModuleInfo
    {
        public ModuleInfo(string name, string type)
        {
            ModuleName = name;
            ModuleType = type;
            DependsOn = new Collection<string>();
        }

        public string ModuleName { get; set; }

        public string ModuleType { get; set; }

        public Collection<string> DependsOn { get; private set; }

        public InitializationMode InitializationMode { get; set; }

        public string Ref { get; set; }
    }

    /// <summary>
    /// Names a module class. The catalog builders read these named arguments by name; OnDemand and
    /// StartupLoaded say the same thing both ways round.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ModuleAttribute : Attribute
    {
        public string ModuleName { get; set; }

        public bool OnDemand { get; set; }

        public bool StartupLoaded { get; set; }
    }

    /// <summary>Names a module that must be initialized before the module class it marks.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ModuleDependencyAttribute : Attribute
    {
        public ModuleDependencyAttribute(string moduleName)
        {
            ModuleName = moduleName;
        }

        public string ModuleName { get; private set; }
    }
}
