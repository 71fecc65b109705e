/*
 * Looks up localized strings through a ResourceManager built from the type that each subclass
 * supplies. Missing, null or unresolvable keys never throw and return marker strings instead.
 * GetEnumValues maps each member of an enum to the text stored under "EnumName_Member". The
 * overloads that take no culture use CultureInfo.CurrentCulture.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Resources;

    public abstract class LanguageTranslationServiceBase : ILanguageTranslationService
    {
        public Dictionary<Enum, string> GetEnumValues(Type enumType)
        {
            CultureInfo info = CultureInfo.CurrentCulture;
            return this.GetEnumValues(enumType, info);
        }

        public Dictionary<Enum, string> GetEnumValues(Type enumType, CultureInfo info)
        {
            var dictionary = new Dictionary<Enum, string>();
            foreach (object value in Enum.GetValues(enumType))
            {
                // For a member Red of an enum named Color, the key is "Color_Red", so resources
                // must be named to match.
                string key = enumType.Name + "_" + value.ToString();
                string resource = this.GetResource(key, info);
                dictionary.Add((Enum)value, resource);
            }
            return dictionary;
        }

        public string GetResource(string key, CultureInfo info)
        {
            if (key == null)
            {
                // A null key yields a marker string rather than an exception.
                return "NULL_RESOURCE_KEY";
            }
            string str = "TYPE_NOT_DEFINED";
            if (this.ResourceDictonaryType == null)
            {
                // With no resource type, the key "Title" yields "TYPE_NOT_DEFINED_Title".
                return (str + "_" + key);
            }
            // A new manager is created on each call, and the resources are located from the type's
            // assembly and full name.
            var resourceManager = new ResourceManager(this.ResourceDictonaryType);
            try
            {
                // GetString falls back through parent cultures to the neutral resources, and it
                // returns null only when no level holds the key.
                string text =resourceManager.GetString(key,info);
                if (text == null)
                {
                    return ("Err_Missing_Key_" + key);
                }
                return text;
            }
            catch (Exception)
            {
                // Failures such as resources that cannot be found in the assembly give the same
                // marker as a missing key.
                return ("Err_Missing_Key_" + key);
            }
        }

        public string GetResource(string key)
        {
            CultureInfo info = CultureInfo.CurrentCulture;
            return this.GetResource(key, info);
        }

        public abstract Type ResourceDictonaryType { get; }
    }
}
