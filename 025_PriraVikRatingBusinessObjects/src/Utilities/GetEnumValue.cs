using System;
using System.ComponentModel;
using System.Linq;

namespace PriraVik.Rating.BusinessObjects.Utilities
{
    public static class GetEnumValue
    {
        /// <summary>
        /// Get the enum value to a description
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="description"></param>
        /// <returns></returns>
        public static T GetEnumValueFromDescription<T>(string description)
        {
            var type = typeof(T);
            if (!type.IsEnum) throw new ArgumentException();

            // SingleOrDefault throws if two members of different values share the same
            // description; the names of one value (Detailed = Detailed_Rate) count once.
            var field =
                type.GetFields()
                .SelectMany(f => f.GetCustomAttributes(typeof(DescriptionAttribute), false), (f, a) => new { Field = f, Att = a })
                .Where(a => ((DescriptionAttribute)a.Att).Description == description)
                .GroupBy(a => a.Field.GetRawConstantValue()).Select(g => g.First()).SingleOrDefault();

            // A description that matches nothing returns default(T), which is the enum's zero
            // value, indistinguishable from a real zero member.
            return field == null ? default(T) : (T)field.Field.GetRawConstantValue();
        }

        /// <summary>
        /// Get the Description of the enum valeas provideds
        /// </summary>
        /// <param name="en"></param>
        /// <returns></returns>
        public static string GetDescription(Enum en)
        {
            // For a value that is not a named member, or a combination of flags, ToString gives a
            // number or list that matches no member, so the plain ToString text is returned.
            System.Reflection.MemberInfo[] memInfo = en.GetType().GetMember(en.ToString());

            if (memInfo != null && memInfo.Length > 0)
            {
                object[] attrs = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);

                if (attrs != null && attrs.Length > 0)
                    return ((DescriptionAttribute)attrs[0]).Description;
            }

            return en.ToString();
        }
    }
}
