/*
 * Entity Framework mapping for a sender account and its links to contact addresses, FSMS servers
 * and a web-services account. Keys and column lengths come from the data-annotation attributes.
 * InjectionIndex signals whether fields are encrypted.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// A sender is an account or connection to PriraVik, who has defaults and address settings
    /// </summary>
    public class Sender : BaseSecuredItem
    {

        /// <summary>
        /// Explicit key column; by the usual Code First convention an int key is generated by the
        /// database.
        /// </summary>
        [Key]
        public int  ID
        { get; set; }

        [Required]
        [MaxLength(50)]
        public string SenderName
        { get; set; }


        #region "Encrypted" 
        //types of these must remain strings to properly encrypt
        [MaxLength(70)]
        public string TaxID
        { get; set; }

        [MaxLength(2)]
        public string TaxIDType
        { get; set; }

        [MaxLength(70)]
        public string AccountNumber
        { get; set; }

        [MaxLength(70)]
        public string LTLNumber
        { get; set; }

        public bool ReturnAddressOnly
        { get; set; }

        /// <summary>
        /// Non-nullable, so every sender must point to a primary contact address through Address.
        /// </summary>
        public int ContactID
        { get; set; }

         [MaxLength(70)]
        public string SPODGroupNumber
        { get; set; }

        [ForeignKey("ContactID")]
        public ContactAddress Address { get; set; }


        
        /// <summary>
        /// Nullable keys make the alternate address, both FSMS servers and the web-service meter
        /// optional links.
        /// </summary>
        public Nullable<int> AlternateContactID { get; set; }        
        public bool AlternateAddressEnabled { get; set; }
        [ForeignKey("AlternateContactID")]
        public ContactAddress AlternateAddress { get; set; }

        
        public Nullable<int> FSMSID {get; set;}
         [ForeignKey("FSMSID")]
        public FSMSServer DefaultFSMSServer { get; set; }


        public Nullable<int> FSMS2ID { get; set; }
        [ForeignKey("FSMS2ID")]
        public FSMSServer DefaultFSMSServerSecondary { get; set; }


        public Nullable<int> WebServID { get; set; }
        [ForeignKey("WebServID")]
        public WebServicesAccount DefaultWebServiceMeter { get; set; }


        /// <summary>
        /// MaxLength with no size maps to the largest string column the provider offers.
        /// </summary>
        [MaxLength]
        public string CustomXMLSettings { get; set; }


        /// <summary>
        /// True only when InjectionIndex holds zero or more. Null gives false, -1 gives false and 0
        /// gives true.
        /// </summary>
        public bool Encrypt
        {
            get
            {
                if (this.InjectionIndex.HasValue && InjectionIndex > -1)
                    return true;
                else
                    return false;
            }
        }

        public Nullable<int> InjectionIndex
        {
            get;
            set;
        }

        #endregion

      

       

        #region "constructors"
        public Sender()
        {

        }
        #endregion

    }
}
