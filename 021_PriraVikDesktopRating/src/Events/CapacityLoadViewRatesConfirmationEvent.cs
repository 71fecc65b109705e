using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Rating.Events
{
    /// <summary>
    /// The user's answer in the freight capacity message popup: whether the rates may be shown,
    /// and which screen ("Rate" or "Ship") asked.
    /// </summary>
    public class CapacityMessagePayload
    {
        public bool AreRatesViewable { get; set; }
        public string Module { get; set; }
    }

    /// <summary>
    /// Published by FreightCapacityMessagePopupViewModel when the capacity message is answered.
    /// </summary>
    public class CapacityLoadViewRatesConfirmationEvent : CompositePresentationEvent<CapacityMessagePayload>
    {
    }
}
