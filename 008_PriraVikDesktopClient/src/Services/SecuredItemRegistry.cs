using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using System.Collections.Generic;

namespace PriraVik.Desktop.Client.Services
{
    /// <summary>
    /// Keeps at most one secured item per key name; a later registration replaces an earlier one.
    /// </summary>
    public class SecuredItemRegistry : ISecuritySecuredItemRegistry
    {
        private List<SecuredItem> _securedItems;
        public SecuredItemRegistry()
        {
            _securedItems = new List<SecuredItem>();
        }

        public SecuredItem[] AllowedSecuredItems
        {
            get
            {
                // Returns a copy of the array, so callers cannot change the registry's list
                // through it.
                return _securedItems.ToArray();
            }
        }

        public void RegisterSecureItem(SecuredItem item)
        {
            // Removing before adding keeps key names unique, and the replacement goes to the end
            // of the list.
            _securedItems.RemoveAll(k => k.KeyName == item.KeyName);
            _securedItems.Add(item);
        }

        public void RegisterSecureItem(List<SecuredItem> items)
        {
            // Items are applied in order, so a key name repeated within the list keeps its last
            // item.
            foreach (SecuredItem item in items)
            {
                RegisterSecureItem(item);
            }
        }
    }
}
