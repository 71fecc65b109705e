/*
 * Before-events return a bool and after-events return nothing; each takes an event ID and either a
 * name-to-value dictionary or one object.
 */
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects.Integration
{
    public interface IIntegrationHelper
    {
        bool FireBeforeEvent(Dictionary<string, object> vals, string eventID);
        bool FireBeforeEvent(object o, string eventID);
        void FireAfterEvent(Dictionary<string, object> vals, string eventID);
        void FireAfterEvent(object o, string eventID);
    }
}
