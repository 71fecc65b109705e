/*
 * Empty serializable class; it holds no state, only a type.
 */
using System;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events
{
    [Serializable]
    public class BeforeSetting
    {
    }
}
