/*
 * Empty serializable marker stored as the cancel step's payload. It carries no values.
 */
using System;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions
{
    [Serializable]
    public class CancelBeforeShipmentEventSettings
    {
        public CancelBeforeShipmentEventSettings() { }
    }
}
