// Stand-in for Prism 4's module catalog (IModuleCatalog, ModuleCatalog), written from this
// program's callers: a list of ModuleInfo entries, in the order they were added.
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Modularity
{
    public interface IModuleCatalog
    {
        IEnumerable<ModuleInfo> Modules { get; }

        void AddModule(ModuleInfo moduleInfo);
    }

    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<ModuleInfo> _modules = new List<ModuleInfo>();

        public IEnumerable<ModuleInfo> Modules
        {
            get { return _modules; }
        }

        public void AddModule(ModuleInfo moduleInfo)
        {
            _modules.Add(moduleInfo);
        }
    }
}
