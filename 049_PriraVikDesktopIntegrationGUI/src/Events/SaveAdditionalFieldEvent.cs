/*
 * Prism event that hands one AdditionalField to its subscribers.
 */
using PriraVik.Integration.Business;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class SaveAdditionalFieldEvent : CompositePresentationEvent<AdditionalField>
    {

    }
}
