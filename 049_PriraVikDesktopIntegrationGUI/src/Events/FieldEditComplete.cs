/*
 * Prism event whose subscribers receive a single AdditionalField payload.
 */
using PriraVik.Integration.Business;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class FieldEditComplete : CompositePresentationEvent<AdditionalField>
    {

    }
}
