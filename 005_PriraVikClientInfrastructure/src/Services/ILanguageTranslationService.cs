/*
 * Localized text: looks up a resource string by key, and maps an enum type's values to display
 * strings. Each lookup has one overload that takes an explicit CultureInfo and one that does not.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface ILanguageTranslationService
    {
        Type ResourceDictonaryType { get; }

        string GetResource(string key, CultureInfo info);

        string GetResource(string key);

        Dictionary<Enum, string> GetEnumValues(Type enumType);

        Dictionary<Enum, string> GetEnumValues(Type enumType, CultureInfo info);
    }
}
