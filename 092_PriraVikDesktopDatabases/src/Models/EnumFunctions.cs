using System;
using System.ComponentModel;
using System.Linq;

namespace PriraVik.Desktop.Databases.Models
{
    /// <summary>
    /// defines methods for enumerations
    /// </summary>
    public static class EnumFunctions
    {
        /// <summary>
        /// Gets a description from an enum.
        /// </summary>
        /// <param name="en">The enum.</param>
        /// <returns>the descrition from a specific enum.</returns>
        public static string GetDescription(Enum en)
        {
            Type type = en.GetType();

            System.Reflection.MemberInfo[] memInfo = type.GetMember(en.ToString());

            if (memInfo != null && memInfo.Length > 0)
            {
                object[] attrs = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);

                if (attrs != null && attrs.Length > 0)
                    return ((DescriptionAttribute)attrs[0]).Description;
            }

            // Members without a Description attribute fall back to the member name.
            return en.ToString();
        }
    }
}
