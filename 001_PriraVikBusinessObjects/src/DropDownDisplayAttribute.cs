using System;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// The text an enum member shows in a drop-down list, read by the enum converters of the
    /// screens (which look for it under this namespace) and by the shipping, pickup and tracking
    /// enums that carry it.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class DropDownDisplayAttribute : Attribute
    {
        public string Name { get; set; }

        public DropDownDisplayAttribute(string name)
        {
            Name = name;
        }
    }
}
