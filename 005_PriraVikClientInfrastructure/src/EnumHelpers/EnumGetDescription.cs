/*
 * Reads, through reflection, the DescriptionAttribute text attached to enum members. Each method
 * looks up the field whose name is the value's ToString text and inspects that field's attributes.
 * GetDescription and GetDescriptionz return the description, or fall back to the member name.
 * GetAllDescription returns the description inside a dictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace PriraVik.Client.Infrastructure.EnumHelpers
{
    public static class EnumGetDescription
    {
        public static string GetDescription(this Enum enumObj)
        {
            // Precondition: the value must be a single named member, because the ToString of a
            // combined flags value or an undefined number names no field.
            FieldInfo fieldInfo = enumObj.GetType().GetField(enumObj.ToString());
            object[] attribArray = fieldInfo.GetCustomAttributes(false);
            foreach (var attrib in attribArray)
            {
                if (attrib is System.ComponentModel.DescriptionAttribute)
                {
                    // DescriptionAttribute allows only one instance per member, so the first match
                    // is the only one.
                    return ((System.ComponentModel.DescriptionAttribute)attrib).Description;
                }
            }
            return enumObj.ToString();
        }

        /// <summary>
        /// Performs the same lookup as GetDescription, but can only be called as a static method,
        /// not as an extension.
        /// </summary>
        public static string GetDescriptionz(Enum enumObj)
        {
            FieldInfo fieldInfo = enumObj.GetType().GetField(enumObj.ToString());
            object[] attribArray = fieldInfo.GetCustomAttributes(false);
            foreach (var attrib in attribArray)
            {
                if (attrib is DescriptionAttribute)
                {
                    return ((DescriptionAttribute)attrib).Description;
                }
            }
            return enumObj.ToString();
        }

        public static Dictionary<string, string> GetAllDescription(this Enum enumObj)
        {
            var dictionary = new Dictionary<string, string>();
            FieldInfo fieldInfo = enumObj.GetType().GetField(enumObj.ToString());
            object[] attribArray = fieldInfo.GetCustomAttributes(false);
            foreach (var attrib in attribArray)
            {
                if (attrib is DescriptionAttribute)
                {
                    // Because the key is fixed, the result holds at most one entry, and a member
                    // without a description gives an empty dictionary.
                    dictionary.Add("DescriptionAttribute", ((DescriptionAttribute)attrib).Description);
                }
            }
            return dictionary;
        }
    }
}
