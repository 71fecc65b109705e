/*
 * Describes one setting: key, display name, value Type, default value, whether it is global or
 * encrypted, how its text is shown and its tab.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public interface ITNTConfigurationItem
    {
        string Name { get; }
        string Key { get; }
        Type ValueType { get; }
        bool Global { get; }
        object DefaultValue { get; }
        bool Encrypted { get; }
        string LocalizedNameKey { get; }
        HiddenValue TextVisible { get; }
        string TabName { get; }
    }
}
