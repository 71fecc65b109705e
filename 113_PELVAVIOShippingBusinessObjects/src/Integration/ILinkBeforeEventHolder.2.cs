/*
 * Sets and reads back a boolean proceed status kept per event ID.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Integration
{
    public interface ILinkBeforeEventHolder
    {
        void SetProceedStatus(string eventID);
        /// <summary>
        /// A call passing only the event ID resolves to the one-argument overload above, because C#
        /// prefers a candidate that needs no omitted optional arguments.
        /// </summary>
        void SetProceedStatus(string eventID, bool value = false);
        bool Status(string eventID);
    }
}
