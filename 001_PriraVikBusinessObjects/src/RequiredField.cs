using System;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// Marks a property that an import template must map. The import field builders read it by
    /// its type name ("REQUIREDFIELD" in the attribute's text), so the class carries no data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class RequiredFieldAttribute : Attribute
    {
    }
}
