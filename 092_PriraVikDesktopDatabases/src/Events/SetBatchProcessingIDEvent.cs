using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Databases.Events
{
    /// <summary> 
    /// Occurs when the batch processing id is set.
    /// </summary>
    public class SetBatchProcessingIDEvent : CompositePresentationEvent<string>
    {
    }
}
