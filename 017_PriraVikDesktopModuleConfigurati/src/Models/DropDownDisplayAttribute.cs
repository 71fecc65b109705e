// The enum display attribute that this module's
// EnumToFriendlyNameConverter reads (each module keeps its own, as 020 does).
using System;

namespace PriraVik.Desktop.ModuleConfigurationRepair.Models
{
    [AttributeUsage(AttributeTargets.All)]
    public class DropDownDisplayAttribute : Attribute
    {
        public DropDownDisplayAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
    }
}
