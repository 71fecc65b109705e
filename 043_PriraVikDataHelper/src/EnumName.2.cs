/*
 * Turns an enum value into display text. If its field has a DescriptionAttribute, that text is
 * returned; otherwise the value's ToString name is.
 */
using System;
using System.Reflection;
using System.ComponentModel;

namespace PriraVik.DataHelper
{
    public class EnumName
    {
        /// <summary>
        /// 讓Enum可以轉為字串
        /// </summary>
        /// <param name="value">Enum的值</param>
        /// <returns>字串</returns>
        public static string Convert(object value)
        {
            if (value != null)
            {
                // The field is found by the value's name. A combined flags value such as "A, B",
                // or an undefined number, has no such field and falls through to ToString.
                FieldInfo field = value.GetType().GetField(value.ToString());
                if (field != null)
                {
                    object[] objs = field.GetCustomAttributes(false);    //取得自訂義屬性(Atrribute)

                    if (objs.Length == 0)					//沒有自訂義屬性
                    {
                        return value.ToString();
                    }
                    else//自己定義的屬性。將Atrribute轉乘自訂義屬性，並取得相關屬性
                    {
                        Type t = typeof(DescriptionAttribute);
                        // Only an exact DescriptionAttribute counts. A field with other attributes
                        // but no description leaves the loop and returns the plain name at the
                        // end.
                        foreach (Object attrib in objs)
                        {
                            if (attrib.GetType() == t)
                            {
                                return ((DescriptionAttribute)attrib).Description;
                            }
                        }
                    }
                }
            }
            return value.ToString();
        }
    }
}
