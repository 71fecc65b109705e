using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.ReturnsTechnology.Models;

namespace PriraVik.Desktop.ReturnTechnology.Batch.Models
{
    /// <summary>
    /// Checks a batch record before upload: the fields marked [RequiredField] must hold a value, and
    /// text fields longer than MaxFieldLength are reported and cut to that length.
    /// </summary>
    public static class ValidateReturnItem
    {
        public const int MaxFieldLength = 255;

        static string Name(PropertyInfo p)
        {
            var d = p.GetCustomAttribute<DescriptionAttribute>();
            return d != null ? d.Description : p.Name;
        }

        /// <summary>
        /// "" when every required field is set; else the list of the missing ones. A required text is
        /// missing when blank, a required number when zero or less; a yes/no field is always set.
        /// </summary>
        public static string CheckRequiredFields(BatchItem item)
        {
            var missing = new List<string>();
            foreach (var p in item.GetType().GetProperties().Where(k => k.GetCustomAttribute<RequiredFieldAttribute>() != null))
            {
                var v = p.GetValue(item);
                bool empty = v == null
                    || (v is string s && s.Trim() == "")
                    || (v is int i && i <= 0)
                    || (v is double d && d <= 0)
                    || (v is decimal m && m <= 0);
                if (empty) missing.Add(Name(p));
            }
            return missing.Count == 0 ? "" : "Missing required fields: " + string.Join(", ", missing);
        }

        static IEnumerable<PropertyInfo> LongTexts(BatchItem item)
        {
            return item.GetType().GetProperties().Where(p => p.PropertyType == typeof(string) && p.CanWrite
                && ((string)p.GetValue(item) ?? "").Length > MaxFieldLength);
        }

        /// <summary>
        /// "" when no text field is too long; else which fields will be truncated.
        /// </summary>
        public static string ValidateFieldLengths(BatchItem item)
        {
            var names = LongTexts(item).Select(Name).ToList();
            return names.Count == 0 ? "" : "Fields truncated to " + MaxFieldLength + " characters: " + string.Join(", ", names);
        }

        public static BatchItem TruncateFields(BatchItem item)
        {
            foreach (var p in LongTexts(item).ToList())
                p.SetValue(item, ((string)p.GetValue(item)).Substring(0, MaxFieldLength));
            return item;
        }
    }
}
