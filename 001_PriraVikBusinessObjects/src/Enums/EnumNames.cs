using System;
using System.Reflection;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// Where a caller's name stands for an enum member (Inches = IN), the names share a value and
    /// Enum.ToString may give any of them; text that is stored, compared or read into another
    /// enum keeps the member's own name, the first one declared.
    /// </summary>
    public static class EnumNames
    {
        public static string MemberName(this Enum value)
        {
            foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (field.GetValue(null).Equals(value)) return field.Name;
            }
            return value.ToString();
        }
    }
}
