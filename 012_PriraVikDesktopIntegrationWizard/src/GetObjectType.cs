/*
 * Looks up a type by name, first with Type.GetType and then in each assembly loaded in the current
 * application domain.
 */
using System;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction
{
    public static class GetObjectType
    {
        public static Type GetType(string typeName)
        {
            var type = Type.GetType(typeName);
            if (type != null) return type;

            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(typeName);
                if (type != null)
                    return type;
            }
            // Returns null when no loaded assembly defines the name.
            return null;
        }
        
    }
}
