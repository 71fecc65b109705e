// A Link configuration entry as the main Link screen lists it
// (IntegrationMainPopupViewModel.ConfigItems) and opens it through ConfigCommand.
using System;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    public class ExtendedConfigItem
    {
        public ExtendedConfigItem()
        {
            Name = "";
            ImagePath = "";
        }

        /// <summary>The IIntegrationWizardConfigItem type to resolve and show.</summary>
        public Type ConfigType { get; set; }
        public string Name { get; set; }
        public string ImagePath { get; set; }
    }
}
