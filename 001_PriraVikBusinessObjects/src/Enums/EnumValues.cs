using System;
using System.Linq;

namespace PriraVik.BusinessObjects.Enums
{
    /// <summary>
    /// The values a view lists for an enum (ObjectDataProvider, as Enum.GetValues), each once:
    /// Enum.GetValues repeats a value for every name that stands for it (LB = LBS).
    /// </summary>
    public static class EnumValues
    {
        public static Array Of(Type enumType)
        {
            object[] values = Enum.GetValues(enumType).Cast<object>().Distinct().ToArray();
            Array result = Array.CreateInstance(enumType, values.Length);
            Array.Copy(values, result, values.Length);
            return result;
        }
    }
}
