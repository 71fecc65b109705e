/*
 * Exposes an array of Sender objects through a read-only property.
 */
namespace PriraVik.BusinessObjects.ServiceJobs.Services
{
    public interface ISenderList
    {
        Sender[] Senders { get; }
        
    }
}
