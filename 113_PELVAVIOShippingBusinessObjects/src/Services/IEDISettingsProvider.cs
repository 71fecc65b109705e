/*
 * Saves and loads the whole EDIProviderSettings list, finds one entry by unique ID and exposes
 * configured providers as a string dictionary; Clutter and UnClutter each map one string to
 * another.
 */
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public interface IEDISettingsProvider
    {
        void Save(List<EDIProviderSettings> settings);
        List<EDIProviderSettings> GetSettings();                
        Dictionary<string, string> ConfiguredEDIProviders { get; }
        string Clutter(string s);
        string UnClutter(string s);
        EDIProviderSettings GetProvider(string uniqueID);
    }
}
