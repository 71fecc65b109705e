/*
 * Holds the registration endpoints for the test and production servers, plus two user-facing
 * messages: one for a back end that sent no response and one for a timeout.
 */
using System.Linq;

namespace PriraVik.Transaction.WebServices.Subscription
{
    public class CONSTANTS
    {
        public const string REGISTRATION_TEST = @"https://wsbeta.priravik.com:443/web-services/registration";
        public const string REGISTRATION_PRODUCTION = @"https://ws.priravik.com:443/web-services/registration";   

        public const string BACKENDSYSTEMDOWN = @"No response received from back-end system please try again later.";
        public const string TIMEOUTMESSAGE = @"A timeout has occurred communicating with the back-end system. Please try again later.";
        
    }
}
