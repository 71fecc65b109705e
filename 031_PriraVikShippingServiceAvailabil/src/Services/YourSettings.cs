/*
 * Describes three user-level settings for this module to the BaseSettingClass base. Each key
 * constant is listed in Keys and registered once by Initialize, with a label, a default value, a
 * value type and optional choices. Both constructors run Initialize, and the provider constructor
 * also stores the settings provider it is given.
 */
using PriraVik.Shipping.ServiceAvailability.Configuration.Models;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.Services
{
  public class YourSettings : BaseSettingClass
  {
    public const string Key_YourName = "ba6eeee1-747d-4a70-ab9a-aa7169e96a0b";
    public const string Key_YourName1 = "6b034832-801c-4eaa-ac1f-404ee193e476";
    public const string Key_YourName2 = "e1f9c966-8de6-44a0-8834-ea1bee038d47";

    public YourSettings(ISettingsProvider provider)
    {
      // Initialize runs before SettingsProvider is assigned, so the items are registered while the
      // provider is still unset.
      Initialize();
      SettingsProvider = provider;
    }

    /// <summary>
    /// Calls base() explicitly and then registers the same items as the other constructor, but
    /// leaves the provider unset.
    /// </summary>
    public YourSettings() : base()
    {
      Initialize();
    }

    public void Initialize()
    {
      ModuleName = "Service Availability Configuration Module";

      EncryptedCollection = false;
      GlobalSettings = false;

      Keys = new string[] { Key_YourName, Key_YourName1, Key_YourName2 };
      string[] testList = new string[] { "Item 1", "Item 2", "Item 3" };

      // Each key in Keys gets one item.
      AddItem(Key_YourName, "Your Key 1", ModuleName, false, "", "", SettingsImplementationLevel.User, typeof(string), null);
      // This item is typed as a string array, uses "Item 1" as its default and passes testList as
      // its choices, unlike the two plain string items.
      AddItem(Key_YourName2, "Your Key 2 Selection", ModuleName, false, "Item 1", "", SettingsImplementationLevel.User, typeof(string[]), testList);

      // Only this item passes true as the fourth argument; the other two pass false.
      AddItem(Key_YourName1, "Your Password Key", ModuleName, true, "", "", SettingsImplementationLevel.User, typeof(string), null);
    }
  }
}
