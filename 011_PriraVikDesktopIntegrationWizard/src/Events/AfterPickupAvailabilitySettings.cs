/*
 * Serializable, empty settings type: no fields, only a parameterless constructor.
 */
using System;
namespace PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Events
{
    [Serializable()]
    public class AfterPickupAvailabilitySettings
    {
        public AfterPickupAvailabilitySettings()
        {
        }
    }
}
