using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects.Services;
using Unity;

namespace PELVAVIO.Shipping.EDI.Services
{
    /// <summary>
    /// Drop provider for the Seeburger EDI gateway: an sFTP upload (SFTPProvider does the transfer) to
    /// the gateway host, port, login and folder saved in its settings, with the location and the
    /// production or test system that the EDI drop configuration names it by.
    /// </summary>
    public class SeeburgerProvider : SFTPProvider
    {
        public SeeburgerProvider(IUnityContainer c) : base(c)
        {
        }

        public override string Description { get { return "Seeburger EDI gateway (sFTP)"; } }

        public override string Name { get { return "Seeburger Provider"; } }

        public override string UniqueID { get { return "Seeburger-sFTP-Provider"; } }

        public override List<DropProviderSetting> SettingsItems
        {
            get
            {
                List<DropProviderSetting> items = base.SettingsItems;
                items.Insert(0, new DropProviderSetting { Key = "Seeburger-Location", Name = "Location", SettingType = typeof(string) });
                items.Insert(1, new DropProviderSetting { DisplayType = EDISettingControlType.DropDownList, Key = "PROD-TEST", Name = "System", SettingType = typeof(string), AllowedTypes = new List<object> { "Production", "Test" } });
                return items;
            }
        }
    }
}
