/*
 * Serializable settings that hold the text CallCSharpScript looks for inside each integration's
 * full type name.
 */
using System;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions
{
    [Serializable]
    public class CallCSharpIntegrationSettings
    {
        public string FullAssemblyName { get; set; }
        public CallCSharpIntegrationSettings()
        {
        }

    }
}
