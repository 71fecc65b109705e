/*
 * An empty internal class with only a parameterless constructor.
 */
namespace PriraVik.Desktop.LargeBatch
{
    internal class OldQueueProcessing
    {
        public OldQueueProcessing()
        {
        }
    }
}
