using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Security
{
    /// <summary>
    /// Builds the secured items that the modules register with ISecuritySecuredItemRegistry. The key
    /// is what roles store their settings under; the name is the description shown when editing a role.
    /// </summary>
    public static class BaseSecurityItem
    {
        /// <summary>A module's menu or screen: allowed unless a role disables it.</summary>
        public static SecuredItem CreateModule(string name, string key)
        {
            return new SecuredItem(key, name);
        }

        /// <summary>A yes/no permission: True unless a role sets it to False.</summary>
        public static SecuredItem CreateBoolean(string name, string key)
        {
            var item = new SecuredItem(key, name, bool.TrueString);
            item.SelectionFields = new List<SelectionField>
            {
                new SelectionField(bool.TrueString, bool.TrueString),
                new SelectionField(bool.FalseString, bool.FalseString)
            };
            return item;
        }
    }
}
