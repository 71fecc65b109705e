/*
 * Contract to load and save a list of HotKey entries and to register them.
 */
using System.Collections.Generic;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    public interface ILinkHotKeyService
    {
        List<HotKey> Load();

        void Save(List<HotKey> k);

        void Register();
    }
}
