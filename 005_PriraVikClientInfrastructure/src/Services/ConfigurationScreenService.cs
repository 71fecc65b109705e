using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// The screens the control panel offers, as the shell and the modules register them. Screens
    /// whose security key the user may not use are disabled.
    /// </summary>
    public class ConfigurationScreenService : IConfigurationScreenService
    {
        private readonly List<ConfigurationScreenItem> _Items = new List<ConfigurationScreenItem>();

        /// <summary>
        /// Copies, so the control panel may rename what it shows.
        /// </summary>
        public List<ConfigurationScreenItem> SetupScreens()
        {
            return _Items.Select(k => new ConfigurationScreenItem
            {
                Name = k.Name, Tooltip = k.Tooltip, ImagePackPath = k.ImagePackPath, ViewModelType = k.ViewModelType,
                EventGUID = k.EventGUID, SecurityKey = k.SecurityKey, Enabled = k.Enabled, PriraVikRestricted = k.PriraVikRestricted,
                Basic = k.Basic, Advanced = k.Advanced, Database = k.Database, Integration = k.Integration, Testing = k.Testing,
                Peripherals = k.Peripherals, PELVAVIO = k.PELVAVIO, SimpleScreen = k.SimpleScreen
            }).ToList();
        }

        public void Add(ConfigurationScreenItem item)
        {
            if (item != null) _Items.Add(item);
        }

        public void Add(string name, string imagePackPath, string eventID, string securityKey, bool priravikRestricted)
        {
            Add(new ConfigurationScreenItem { Name = name, ImagePackPath = imagePackPath, EventGUID = eventID, SecurityKey = securityKey, PriraVikRestricted = priravikRestricted, Enabled = true });
        }

        public void Add(string name, string imagePackPath, Type viewModel, string secuirtyKey, bool priravikRestricted)
        {
            Add(name, imagePackPath, viewModel, secuirtyKey, priravikRestricted, "");
        }

        public void Add(string name, string imagePackPath, string eventID, string securityKey)
        {
            Add(name, imagePackPath, eventID, securityKey, false);
        }

        public void Add(string name, string imagePackPath, Type viewModel, string secuirtyKey)
        {
            Add(name, imagePackPath, viewModel, secuirtyKey, false, "");
        }

        public void Add(string name, string imagePackPath, Type viewModel, string secuirtyKey, string toolTip)
        {
            Add(name, imagePackPath, viewModel, secuirtyKey, false, toolTip);
        }

        public void Add(string name, string imagePackPath, Type viewModel, string secuirtyKey, bool priravikRestricted, string toolTip)
        {
            Add(new ConfigurationScreenItem { Name = name, ImagePackPath = imagePackPath, ViewModelType = viewModel, SecurityKey = secuirtyKey, PriraVikRestricted = priravikRestricted, Tooltip = toolTip, Enabled = true });
        }

        public void DisableItem(string securityKey)
        {
            foreach (var i in _Items.Where(k => k.SecurityKey == securityKey)) i.Enabled = false;
        }

        public void EnableAll()
        {
            foreach (var i in _Items) i.Enabled = true;
        }
    }
}
