using System;
using System.Collections.Generic;

// The subscription engine's own requests and replies, between Subscribe (005's meter, user and
// version contracts) and Subscription (the registration and package movement calls). They hold
// the members those two callers set and read.
namespace PriraVik.Transaction.WebServices.Subscription.Models
{
    /// <summary>
    /// A new web services user: the account's shipping address and the subscriber's contact and
    /// address. Strings start empty, as Subscription trims them.
    /// </summary>
    public class RegisterUserRequest
    {
        public string ShippingAddressStreet1 { get; set; }
        public string ShippingAddressStreet2 { get; set; }
        public string ShippingAddressCity { get; set; }
        public string ShippingAddressState { get; set; }
        public string ShippingAddressZip { get; set; }
        public string ShippingAddressCountry { get; set; }
        public string SubscriberAddressStreet1 { get; set; }
        public string SubscriberAddressStreet2 { get; set; }
        public string SubscriberAddressCity { get; set; }
        public string SubscriberAddressState { get; set; }
        public string SubscriberAddressZip { get; set; }
        public string SubscriberAddressCountry { get; set; }
        public string SubscriberCompanyName { get; set; }
        public string SubscriberContactFirstName { get; set; }
        public string SubscriberContactLastName { get; set; }
        public string SubscriberEmailAddress { get; set; }
        public string SubscriberPhoneNumber { get; set; }
        public bool TestMeter { get; set; }

        public RegisterUserRequest()
        {
            ShippingAddressStreet1 = "";
            ShippingAddressStreet2 = "";
            ShippingAddressCity = "";
            ShippingAddressState = "";
            ShippingAddressZip = "";
            ShippingAddressCountry = "";
            SubscriberAddressStreet1 = "";
            SubscriberAddressStreet2 = "";
            SubscriberAddressCity = "";
            SubscriberAddressState = "";
            SubscriberAddressZip = "";
            SubscriberAddressCountry = "";
            SubscriberCompanyName = "";
            SubscriberContactFirstName = "";
            SubscriberContactLastName = "";
            SubscriberEmailAddress = "";
            SubscriberPhoneNumber = "";
        }
    }

    /// <summary>
    /// What every reply of this engine carries: the error flag and the service's messages, one a
    /// line in NotificationsToString.
    /// </summary>
    public abstract class SubscriptionReplyBase
    {
        public bool Error { get; set; }
        public List<string> Notifications { get; set; }

        public string NotificationsToString
        {
            get { return string.Join(Environment.NewLine, Notifications); }
        }

        protected SubscriptionReplyBase()
        {
            Notifications = new List<string>();
        }
    }

    /// <summary>The new user's key and password.</summary>
    public class RegisterUserReply : SubscriptionReplyBase
    {
        public string Key { get; set; }
        public string Password { get; set; }

        public RegisterUserReply()
        {
            Key = "";
            Password = "";
        }
    }

    /// <summary>
    /// A meter for an account: its address and contact, the user credentials to ask with, and
    /// whether it is a test meter.
    /// </summary>
    public class MeterRequest
    {
        public string AccountNumber { get; set; }
        public string CompanyName { get; set; }
        public string ContactName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string EmailAddress { get; set; }
        public string PhoneNumber { get; set; }
        public string UserKey { get; set; }
        public string UserPassword { get; set; }
        public bool TestMeter { get; set; }

        public MeterRequest()
        {
            AccountNumber = "";
            CompanyName = "";
            ContactName = "";
            Address1 = "";
            Address2 = "";
            City = "";
            State = "";
            Zip = "";
            Country = "";
            EmailAddress = "";
            PhoneNumber = "";
            UserKey = "";
            UserPassword = "";
        }
    }

    /// <summary>The meter number given and the services registered with it.</summary>
    public class MeterReply : SubscriptionReplyBase
    {
        public string Meter { get; set; }
        public List<string> RegisterServices { get; set; }

        public MeterReply()
        {
            Meter = "";
            RegisterServices = new List<string>();
        }
    }

    /// <summary>The carrier's location and service areas for a postal code.</summary>
    public class PostalCodeReply : SubscriptionReplyBase
    {
        public string LocationID { get; set; }
        public string ServiceArea { get; set; }
        public string ServiceAreaFreight { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }

        public PostalCodeReply()
        {
            LocationID = "";
            ServiceArea = "";
            ServiceAreaFreight = "";
            State = "";
            ZipCode = "";
        }
    }

    /// <summary>The outcome of the version upload and the location it was made for.</summary>
    public class VersionReply
    {
        public bool Error { get; set; }
        public string LocationID { get; set; }
        public List<string> Notification { get; set; }

        public VersionReply()
        {
            LocationID = "";
            Notification = new List<string>();
        }
    }
}
