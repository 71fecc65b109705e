using System;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The text a shipping enum member shows in a drop-down list. The shipping screens' enum
    /// converters look for it under this namespace; enums elsewhere carry the BusinessObjects one.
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
