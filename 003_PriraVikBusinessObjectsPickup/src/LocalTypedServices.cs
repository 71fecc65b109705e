/*
 * Wrap a pickup creation request and its reply each in a single-field message class.
 * MessageBodyMember places each wrapped object in the service's XML namespace as body element 0.
 */
using PriraVik.BusinessObjects.Pickup;
using System.Xml.Serialization;
using System.ServiceModel;

namespace PriraVik.BusinessObjects.Pickup
{
    public class createPickupRequest1
    {

        [MessageBodyMember(Namespace = "http://priravik.com/ws/pickup/v11", Order = 0)]
        public CreatePickupRequest CreatePickupRequest;

        /// <summary>
        /// Leaves CreatePickupRequest null until a caller assigns it.
        /// </summary>
        public createPickupRequest1()
        {
        }

        /// <summary>
        /// Stores the given reference as is, with no copy and no null check.
        /// </summary>
        public createPickupRequest1(CreatePickupRequest CreatePickupRequest)
        {
            this.CreatePickupRequest = CreatePickupRequest;
        }
    }

    public class createPickupResponse
    {

        [MessageBodyMember(Namespace = "http://priravik.com/ws/pickup/v11", Order = 0)]
        public CreatePickupReply CreatePickupReply;

        /// <summary>
        /// Leaves CreatePickupReply null until it is assigned.
        /// </summary>
        public createPickupResponse()
        {
        }

        public createPickupResponse(CreatePickupReply CreatePickupReply)
        {
            this.CreatePickupReply = CreatePickupReply;
        }
    }
}
