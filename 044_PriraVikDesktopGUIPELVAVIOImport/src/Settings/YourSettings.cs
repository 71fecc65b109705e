using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using System.Reflection;

namespace PriraVik.Desktop.GUI.PELVAVIO.Import.Settings
{
	/// <summary>
	/// Class to store all your settings.
	/// </summary>
	public class YourSettings : BaseSettingClass
	{
		/// <summary>
		/// These GUIDs are the stored setting keys; changing one orphans values already saved under
		/// it.
		/// </summary>
		public const string 
			Key_YourName = "dbc25fc7-2d9a-48e5-b324-01b3962dff41", Key_YourName1 = "d0eb6135-fccc-4ead-9c4b-fa0280922703",
			Key_YourName2 = "33f6b6b0-94af-4e4d-a037-fa8c1ef5b170";

		#region [ public methods ]
		/// <summary>
		/// Initialize runs before the provider is assigned, so it must not read or write through
		/// SettingsProvider.
		/// </summary>
		public YourSettings(ISettingsProvider provider)
		{
			Initialize();
			base.SettingsProvider = provider;
		}

		public YourSettings()
		{
			Initialize();
		}

		/// <summary>
		/// Initilizes the setting classes
		/// </summary>
		public void Initialize()
		{
			base.ModuleName = "PELVAVIO Express Manager Migration Module";

			base.EncryptedCollection = false;
			base.GlobalSettings = false;
			// Keys lists three keys, but items are added only under the first two; Key_YourName2
			// has no item.
			base.Keys = new string[] { Key_YourName,Key_YourName1, Key_YourName2 };

			string[] list = new string[] { "Item 1", "Item 2", "Item 3" };
			// Each item has its own key: a text value, and a selection from list defaulting to "Item 1".
			base.AddItem(Key_YourName, "Your Key 1", base.ModuleName, false, "", "", SettingsImplementationLevel.Customer, typeof(string), null, false, false);
			base.AddItem(Key_YourName2, "Your Key 2 Selection", base.ModuleName, false, "Item 1", "", SettingsImplementationLevel.Customer, typeof(string[]), list, false, false);

			// The true flag sets this item apart from the others, which all pass false.
			base.AddItem(Key_YourName1, "Your Password Key", base.ModuleName, true, "", "", SettingsImplementationLevel.Customer, typeof(string), null, false, false);
		}
		#endregion
	}
}
