/*
 * Empty serializable settings type that BeforePickupAvailability reports as its SettingType.
 */
using System;
namespace PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Events
{
    [Serializable()]
    public class BeforePickupAvailabilityEventSettings
    {

        public BeforePickupAvailabilityEventSettings()
        {
        }


    }
}
