/*
 * Declares this module's client-level settings on BaseSettingClass: three keys registered through
 * AddItem with labels, defaults and, for the selection key, an options list. Both constructors
 * call Initialize. The provider constructor sets SettingsProvider only afterwards, so Initialize
 * runs before any provider is attached.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Desktop.ServiceJobs.Configuration.Services
{
  public class YourSettings : BaseSettingClass
  {

    #region Constructors
    public YourSettings(ISettingsProvider provider)
    {
      Initialize();
      this.SettingsProvider = provider;
    }

    public YourSettings()
    {
      Initialize();
    }

    #endregion

    #region Constants

    public const string Key_YourName = "e98636da-02d6-4e3e-8253-ce117710d87c";
    public const string Key_YourName1 = "8f24db85-50e9-40f5-a6dc-48a23e3825c6";
    public const string Key_YourName2 = "db4aa379-c5bc-49c3-ab75-78b3d59eddd2";

    #endregion

    #region Methods

    /// <summary>
    /// Initialize
    /// </summary>
    public void Initialize()
    {
      this.ModuleName = "Service Configuration Module";
      this.EncryptedCollection = false;
      this.GlobalSettings = false;

      Keys = new string[] { Key_YourName, Key_YourName1, Key_YourName2 };

      string[] options = new string[] { "Item 1", "Item 2", "Item 3" };

      // Registration order (YourName, YourName2, YourName1) differs from the Keys array order.
      // Key_YourName2 is typed string[] with the three options and default "Item 1". Key_YourName1
      // differs from Key_YourName by passing true as the fourth argument.
      AddItem(Key_YourName, "Your Key 1", ModuleName, false, "", "", SettingsImplementationLevel.Client, typeof(string), null, false, false);
      AddItem(Key_YourName2, "Your Key 2 Selection", ModuleName, false, "Item 1", "", SettingsImplementationLevel.Client,
        typeof(string[]), options, false, false);

      AddItem(Key_YourName1, "Your Password Key", ModuleName, true, "", "", SettingsImplementationLevel.Client,
        typeof(string), null, false, false);
    }
    #endregion
  }
}
