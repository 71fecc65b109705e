/*
 * A serializable record of one web-service account: keys, password, account details, server
 * region, address, phone, gateway and email. The default constructor fills the fields with empty
 * values so that code reading a fresh object finds no null strings or sub-objects, apart from
 * UniqueAccountName.
 */
using System;
using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.BackupRestore.Models
{
    /// <summary>
    /// The Serializable attribute lets the runtime serializer write and read instances, including
    /// the nested Address, Telephone and EmailAddress objects.
    /// </summary>
    [Serializable]
    public class WebServicesUserCredentialBackup
    {

		#region Attributes

		public string UniqueAccountName {get; set;}
        public string Meter {get; set;}
        public string Key {get; set;}
        public string Password {get; set;}
        public string Account {get; set;}
        public string AdditionalKey1 {get; set;}
        public string AdditionalKey2 {get; set;}
        public string AdditionalKey3 {get; set;}
        public string AdditionalKey4 {get; set;}
        public string AdditionalKey5 {get; set;}
        public string AdditionalKey6 {get; set;}
        public string PriraVikLocationID { get; set; }
        
        public ServerType Server {get; set;}
        public Address Address {get; set;}
        public Telephone PhoneNumber { get; set; }
        public string Gateway { get; set; }
        public EmailAddress Email { get; set; }
		#endregion

		#region Constructors

		/// <summary>
		/// Sets every string except UniqueAccountName to an empty string, and creates new Address,
		/// Telephone and EmailAddress objects. UniqueAccountName stays null until it is assigned.
		/// </summary>
		public WebServicesUserCredentialBackup()
		{
            AdditionalKey1 = "";
            AdditionalKey2 = "";
            AdditionalKey3 = "";
            AdditionalKey4 = "";
            AdditionalKey5 = "";
            AdditionalKey6 = "";
			Meter = "";
			Key = "";
			Password = "";
			Account = "";
            // A new object starts on ServerType.US until the caller sets another server.
            Server = ServerType.US;
            PriraVikLocationID = "";
            Address = new Address();
            PhoneNumber = new Telephone();
            Email = new EmailAddress();
            Gateway = "";
		}
		#endregion
    }
}
