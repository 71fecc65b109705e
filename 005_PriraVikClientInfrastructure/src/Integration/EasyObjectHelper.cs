using System;

namespace PriraVik.Client.Infrastructure.Integration
{
    /// <summary>
    /// Methods for returning object (classes) C# scripted imports to look up basic information
    /// </summary>
    public class EasyObjectHelper
    {
        public EasyObjectHelper()
        {
            //:nothing needed.
        }
        /// <summary>
        /// Returns the object type name (.Net) of an object - should be used on InputObject to validate type version
        /// </summary>
        /// <param name="o">object we wish to check the .netobject type of</param>
        /// <returns></returns>
        public string GetTypeName(object o)
        {
            // A null object gives an empty name instead of throwing.
            if (o == null) return "";
            else 
                return o.GetType().FullName;
        }

        /// <summary>
        /// This is a reflection process to check any given object variable to see if it has a given property.
        /// </summary>
        /// <param name="o">object we wish to check against a given property name</param>
        /// <param name="name">The property name we want to check</param>
        /// <returns></returns>
        public bool PropertyExists(object o, string name)
        {
            if (o == null) return false;
            else
            {
                foreach (System.Reflection.PropertyInfo pi in o.GetType().GetProperties())
                {
                    // The match ignores case, so "Name" and "name" both match; a null name throws
                    // here.
                    if (pi.Name.ToLower() == name.ToLower()) return true;
                }
                return false;
            }
        }

        /// <summary>
        /// A null object returns false, not null, so a caller cannot tell it apart from a boolean
        /// property whose value is false.
        /// </summary>
        public object GetProperty(object o, string name)
        {
            if (o == null)
                return false;
            else
            {
                foreach (System.Reflection.PropertyInfo pi in o.GetType().GetProperties())
                {
                    if (pi.Name.ToLower() == name.ToLower())
                        return pi.GetValue(o);
                }

                // Null here means no property had that name, though a property that holds null
                // also gives null.
                return null;
            }
        }
    }
}
