/*
 * Registry of configuration screen entries. Each Add overload records a name and an image pack
 * path, with either an event id or a view model type, plus a security key and, in some overloads,
 * a restriction flag or a tooltip. SetupScreens returns the entries, DisableItem switches entries
 * off by security key, and EnableAll switches them all back on.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface IConfigurationScreenService
    {
        List<ConfigurationScreenItem> SetupScreens();

        void Add(ConfigurationScreenItem item);
        /// <summary>
        /// The overloads that take priravikRestricted mark an entry as restricted.
        /// </summary>
        void Add(string name, string imagePackPath, string eventID, string securityKey, bool priravikRestricted);
        void Add(string name, string imagePackPath, Type viewModel, string secuirtyKey, bool priravikRestricted);
        void Add(string name, string imagePackPath, string eventID, string securityKey);
        void Add(string name, string imagePackPath, Type viewModel, string secuirtyKey);
        void Add(string name, string imagePackPath, Type viewModel, string secuirtyKey, string toolTip);
        void Add(string name, string imagePackPath, Type viewModel, string secuirtyKey, bool priravikRestricted, string toolTip);
        void DisableItem(string securityKey);
        void EnableAll();
    }
}
