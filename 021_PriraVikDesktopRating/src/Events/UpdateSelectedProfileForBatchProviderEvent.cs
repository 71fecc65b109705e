/*
 * Prism event whose subscribers receive a single int value on each publish.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Rating.Events
{
    public class UpdateSelectedProfileForBatchProviderEvent : CompositePresentationEvent<int>
    {
    }
}
