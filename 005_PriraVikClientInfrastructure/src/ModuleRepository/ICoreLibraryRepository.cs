/*
 * Store of CoreLibarayItem entries exposed as a list, with void Load, Save and Add.
 */
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    public interface ICoreLibraryRepository
    {
        void Load();
        void Save();
        void Add(CoreLibarayItem item);
        List<CoreLibarayItem> Items { get; }
    }
}
