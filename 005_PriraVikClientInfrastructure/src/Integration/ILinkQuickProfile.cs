/*
 * Reads a mapping by ID, and inserts or creates one from a SimpleMapping.
 */
namespace PriraVik.Client.Infrastructure.Integration
{
    public interface ILinkQuickProfile
    {
        object GetMapping(int id);
        int QuickInsert(SimpleMapping mapping);
        object QuickCreate(SimpleMapping mapping);
    }
}
