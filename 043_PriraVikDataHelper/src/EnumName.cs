/*
 * Maps a value, usually an enum member, to display text: the Description of a DescriptionAttribute
 * on the field named by the value's ToString(), or otherwise that string itself.
 */
using System;
using System.Reflection;
using System.ComponentModel;

namespace PriraVik.DataHelper
{
    public class EnumName
    {
        public static string Convert(Object value)
        {
            if (value != null)
            {
                // A value with no field of that name, such as a combined flags value, skips the
                // attribute lookup.
                FieldInfo eFldInfo = value.GetType().GetField(value.ToString());

                if (eFldInfo != null)
                {
                    Object[] eAttributes = eFldInfo.GetCustomAttributes(false);

                    if (eAttributes.Length == 0)
                    {
                        return value.ToString();
                    }
                    Type type = typeof(DescriptionAttribute);
                    foreach (object temp in eAttributes)
                    {
                        // The type must match exactly, so subclasses of DescriptionAttribute are
                        // not recognised.
                        if (temp.GetType() == type)
                        {
                            return ((DescriptionAttribute)temp).Description;
                        }
                    }
                }
            }

            return value.ToString();
        }
    }
}
