/*
 * Holds shared user-facing error messages for a back-end timeout and for getting no response from
 * the back-end.
 */
namespace PriraVik.BusinessObjects.Pickup.Models
{
	public static class Constants
    {
        public const string TIMEOUTMESSAGE = "A timeout has occurred communicating with the back-end system. Please try again later.";
        public const string BACKENDSYSTEMDOWN = "No response received from back-end system please try again later.";
    }
}
