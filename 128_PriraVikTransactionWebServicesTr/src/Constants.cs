/*
 * Holds two fixed user-facing messages as public string constants: one for when the back-end
 * system sends no response, and one for when a call to it times out.
 */
using System.Linq;
using PriraVik.Transaction.WebServices;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Tracking.BusinessObjects;

namespace PriraVik.Transaction.WebServices.Tracking
{
    public class Constants
    {
        public const string BACKENDSYSTEMDOWN = "No response received from back-end system please try again later.";
        public const string TIMEOUTMESSAGE = "A timeout has occurred communicating with the back-end system. Please try again later.";

    }
}
