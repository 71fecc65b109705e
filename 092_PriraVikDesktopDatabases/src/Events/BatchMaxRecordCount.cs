using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Databases.Events
{
    /// <summary>
    /// Occurs when the Batch max run size is changed.
    /// </summary>
    public class BatchMaxRecordCount : CompositePresentationEvent<int?>
    {
    }
}
