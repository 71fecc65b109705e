using System;
using System.ComponentModel;

namespace PriraVik.Client.Infrastructure.ServiceJobs.Models
{
    public static class ConvertType
    {
        /// <summary>
        /// this is a very important function that provides the generic basis for creation of types from string
        /// Type is set to string by default in the models for first time creation
        /// </summary>
        /// <param name="value"></param>
        /// <param name="t"></param>
        /// <returns></returns>
        public static object Convert ( string value,Type t)
        {

            try
            {
                try
                {
                    if (String.IsNullOrEmpty(value) && t == typeof(string)) return "";
                    if (String.IsNullOrEmpty(value))
                    {
                        return Activator.CreateInstance(t);
                    }
                    else
                    {
                        TypeConverter tc = TypeDescriptor.GetConverter(t);
                        return tc.ConvertFromString(value);
                    }
                }
                catch (Exception)
                {
                    // A type with no parameterless constructor throws here as well, and the outer
                    // catch turns that into null.
                    return Activator.CreateInstance(t);
                }
            }
            catch (Exception) { }
            return null;
        }
    }
}
