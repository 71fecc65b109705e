/*
 * Carries the result of an address verification. AddressVerificationReply holds an error flag,
 * notification text and a list of candidate AddressVerificationAddress objects, each with
 * normalized fields, a residential status, a score and a delivery point result. Both classes
 * expose FormattedString for display, and the reply's version embeds each address's own
 * FormattedString after a numbered header. Each address gets its UniqueID once, in its
 * constructor.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects
{
    public class AddressVerificationAddress
    {
        private string _UniqueID;
        public string changesMade { get; set; }
        public ResidentialType residentialStatus { get; set; }
        public string address1 { get; set; }
        public string address2 { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string zip { get; set; }
        [System.ComponentModel.Description("Country or Territory")]
        public string country { get; set; }
        public bool OnlyNormalized { get; set; }
        public bool InsufficientData { get; set; }
        public int Score { get; set; }
        public DeliveryPointValidation deliveryPointValidation { get; set; }


        public string UniqueID 
        { 
            get 
            {
                return _UniqueID; 
            }
        }

        /// <summary>
        /// Changes displayed nicely
        /// </summary>
        public string ChangesDisplay
        {
            // Splits the semicolon-separated changesMade onto separate lines, e.g. "Street
            // corrected;ZIP added" becomes two lines; null gives an empty string.
            get
            {
                if (changesMade != null)
                {
                    return changesMade.Replace(";", "\n");    
                }
                
                return "";
            }
        }

        /// <summary>
        /// Copies every public property one by one. The UniqueID on the copy is the new one its own
        /// constructor generated, not the source's.
        /// </summary>
        public AddressVerificationAddress CloneObect()
        {
            AddressVerificationAddress a = new AddressVerificationAddress();
            a.changesMade = this.changesMade;
            a.residentialStatus = this.residentialStatus;
            a.address1 = this.address1;
            a.address2 = this.address2;
            a.city = this.city;
            a.state = this.state;
            a.zip = this.zip;
            a.country = this.country;
            a.OnlyNormalized = this.OnlyNormalized;
            a.InsufficientData = this.InsufficientData;
            a.Score = this.Score;
            a.deliveryPointValidation = this.deliveryPointValidation;
            return a;
        }

        public AddressVerificationAddress()
        {
            changesMade = "";
            residentialStatus = ResidentialType.UNDETERMINED;
            address1 = "";
            address2 = "";
            city = "";
            state = "";
            zip = "";
            country = "";
            OnlyNormalized = false;
            InsufficientData = false;
            Score = 0;
            deliveryPointValidation = DeliveryPointValidation.Unavailable;
            // The prefix is fixed literal text followed by a new GUID, so every instance,
            // including a copy made by CloneObect, gets a different UniqueID.
            _UniqueID = "MMddyyyy_hhmmss_fffff_" + System.Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Lays out, in this order, the street lines, the city, the state and zip line, the
        /// residential status, the delivery point result, the changes and the score.
        /// </summary>
        public string FormattedString
        {
            get
            {
                string s = "";

                s = address1 + "\n" + address2 + "\n" + city + "\n" + state + ", " + zip + " " + country + "\n";
                s += "Residential: " + residentialStatus.ToString() + "\n";
                s += "Delivery Point Validation: " + deliveryPointValidation.ToString() + "\n";
                s += "Changes: " + changesMade;
                s += "Score: " + Score.ToString();


                return s;
            }
        }

        


    }
    public class AddressVerificationReply
    {
        public bool Error { get; set; }
        public List<string> Notifications { get; set; }

        public List<AddressVerificationAddress> Addresses { get; set; }

        public AddressVerificationReply()
        {
            Error = false;
            Notifications = new List<string>();
            Addresses = new List<AddressVerificationAddress>();
        }

        /// <summary>
        /// Joins the notifications one per line. When there are none or all are blank, it returns
        /// the completion message instead, so callers always get some text.
        /// </summary>
        public string NotificationsToString
        {
            get
            {
                string s = "";
                foreach (string b in Notifications)
                {
                    s += b + "\n";
                }
                if (s.Trim() == "")
                {
                    s = "Address Validation Request Completed.";
                }
                return s;
            }
        }

        public string FormattedString
        {
            get
            {
                string s = "";

                
                // With Error set, only the notifications are shown and the address list is
                // ignored. Otherwise addresses are numbered from 0, so two candidates appear as
                // "Address 0:" and "Address 1:" before the notifications block.
                if (Error)
                {
                    return "Error: " + NotificationsToString;
                }
                else
                {
                    int i = 0;
                    foreach (AddressVerificationAddress aa in Addresses)
                    {
                        s += "Address " + i.ToString() + ":\n";
                        s += aa.FormattedString + "\n";
                        i++;
                    }

                    s += "---- Notifications ----\n";
                    s += NotificationsToString;
                }


                return s;
            }
        }

    }
}
