/*
 * Resolves a type name first through Type.GetType, then by searching each loaded assembly in
 * order, returning the first match, or null for empty or unknown names.
 */
using System;
using System.Reflection;

namespace PriraVik.Client.Infrastructure
{
    public static class GetTypes
    {
        public static Type ReturnType(string typeName)
        {
            if (typeName == null || typeName == "") return null;

            Type t = Type.GetType(typeName);

            if (t != null) return t;

            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = asm.GetType(typeName);
                if (t != null) 
                    return t;
            }

            return null;
            
        }
    }
}
