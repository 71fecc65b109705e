using System;

namespace PriraVik.Data.SQLProvider.Annotations
{
    /// <summary>
    /// Marks a type that is used without a visible caller (the entity contexts, which Entity
    /// Framework builds by reflection), so code checkers do not report it as unused.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
    }
}
