/*
 * Empty serializable settings type that BeforeCreatePickup reports as SettingType.
 */
using System;
namespace PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Events
{
    [Serializable()]
    public class BeforePickupEventSettings
    {

        public BeforePickupEventSettings()
        {
        }


    }
}
