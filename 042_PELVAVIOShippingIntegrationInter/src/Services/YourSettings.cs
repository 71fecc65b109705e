/*
 * Declares three user-level settings for this module on top of BaseSettingClass. Both constructors
 * call Initialize, which sets the module name, marks the collection unencrypted and not global,
 * lists the three keys and adds one item per key. The items are a text value, a selection among
 * three fixed items that defaults to the first, and a value added with its fourth argument set to
 * true.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;

namespace PELVAVIO.Shipping.IntegrationInteraction.Services
{
	public  class YourSettings : BaseSettingClass
    {
        public const string Key_YourName = "c70751d9-ee74-4a81-8f9d-69eba2d3d67d";
        public const string Key_YourName1 = "68a1ca5e-8e4f-47af-b2c6-4136813a3739";
        public const string Key_YourName2 = "67f0bdfb-aeaf-4e01-ba95-50d50e833a29";

		public YourSettings(ISettingsProvider provider)
            :base()
        {
			this.Initialize();
			// The provider is assigned after Initialize, so every AddItem call runs before a
			// provider is attached.
			this.SettingsProvider = provider;
		}

		public YourSettings() 
			: base()
		{
			this.Initialize();
		}

		public void Initialize()
		{
			ModuleName = "PELVAVIO.Shipping.IntegrationInteraction Module";
			EncryptedCollection = false;
			GlobalSettings = false;
			Keys = new string[] { Key_YourName, Key_YourName1, Key_YourName2 };
			string[] select = new string[] { "Item 1", "Item 2", "Item 3" };

			// Each key in Keys gets one item below.
			AddItem(Key_YourName, "Your Key 1", ModuleName, false, "", "", SettingsImplementationLevel.User, typeof(string), null, false, false);
			AddItem(Key_YourName2, "Your Key 2 Selection", ModuleName, false, "Item 1", "", SettingsImplementationLevel.User, typeof(string[]), select, false, false);
			AddItem(Key_YourName1, "Your Password Key", ModuleName, true, "", "", SettingsImplementationLevel.User, typeof(string), null, false, false);
        }
    }
}
