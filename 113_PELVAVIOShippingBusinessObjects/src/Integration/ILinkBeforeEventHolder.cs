/*
 * Holds a proceed flag for each event ID.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Integration
{
    public interface ILinkBeforeEventHolder
    {
        void SetProceedStatus(string eventID);
        /// <summary>
        /// A one-argument call binds to the overload above, so this default is never used.
        /// </summary>
        void SetProceedStatus(string eventID, bool value = false);
        bool Status(string eventID);
    }
}
