/*
 * A Prism aggregator event whose subscribers receive a single string payload when it is published.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.MIBEVIO.Events
{
    public class MIBEVIOMigrationCompletedEvent : CompositePresentationEvent<string>
    {
        public MIBEVIOMigrationCompletedEvent(){
        }
    }
}
