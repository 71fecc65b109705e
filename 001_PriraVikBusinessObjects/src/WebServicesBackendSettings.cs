/*
 * Provides string and number validation helpers, plus the settings and credential objects used to
 * reach a web service. Strings.ValidateString and ValidateNumber append readable messages to a
 * shared ref string instead of throwing. WebServicesUserCredentials.Validate chains several of
 * those calls and then adds the address's own messages, so an empty result means no check added a
 * message. WebServiceSettings pairs one credentials object with an optional proxy.
 * WebServicesUserCredentials also packs a FAME credential set into AdditionalKey1 to
 * AdditionalKey4 and unpacks it on read, prints itself with the password masked, and clones its
 * fields into a new instance.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace PriraVik.BusinessObjects
{
    [Serializable()]
    public static class Strings 
    {
        #region [ String Helper Methods ]
        /// <summary>
        /// Takes the string passed and validates allowing a min and max length
        /// </summary>
        /// <param name="sValidate">The string to be validated</param>
        /// <param name="MinLength">The minimum length acceptable</param> 
        /// <param name="MaxLength">The maximum length acceptable</param>
        /// <param name="strMessage">The message being returned.</param>
        public static string ValidateString(string sValidate, int MinLength, int MaxLength, ref string strMessage, string strField)
        {
            // A null input counts as empty, and surrounding spaces are not counted toward the
            // length.
            if (sValidate == null) sValidate = "";
            sValidate = sValidate.Trim();
            // Messages are appended, not assigned, so one string can collect errors for many
            // fields. The same text is also returned, so callers can use either the ref parameter
            // or the return value.
            if (sValidate.Length < MinLength)
            {
                // Below the minimum, an empty value reads as missing rather than short. With
                // MinLength 9 and field "Account No.", "" gives "Account No. is required." while
                // "12345678" gives "Account No. must be at least 9 characters."
                if (sValidate.Length == 0)
                {
                    strMessage += strField + " is required.\n";
                }
                else
                {
                    strMessage += strField + " must be at least " + MinLength.ToString() + " characters.\n";
                }
            }
            else if (sValidate.Length > MaxLength)
            {
                // This is reached only when MaxLength is below six, the length of SELECT. In that
                // case the value SELECT, in any letter case, is reported as required rather than
                // as too long.
                if (sValidate.ToUpper() == "SELECT")
                {
                    strMessage += strField + " is required.\n";
                }
                else
                {
                    strMessage += strField + " cannot exceed " + MaxLength.ToString() + " characters.\n";
                }                
            }
            else
            {
                //received is valid, so do nothing        
            }
            return strMessage;
        }

        /// <summary>
        /// Takes the string passed and validates that it is a number greater than the given value
        /// </summary>
        /// <param name="sValidate">The string to be validated</param>
        /// <param name="dblNumber">The value the number must exceed</param> 
        /// <param name="strMessage">The message being returned.</param>
        public static string ValidateNumber(string sValidate, double dblNumber, ref string strMessage, string strField)
        {
            // Trim runs before the try, so a null input throws instead of being reported.
            sValidate = sValidate.Trim();
            try
            {
                double d = Convert.ToDouble(sValidate);
                // The bound is exclusive. With dblNumber 0, "0" adds the must-be-greater message
                // while "0.5" passes.
                if (d <= dblNumber)
                {
                    strMessage += strField + " must be greater than " + dblNumber.ToString() + ".\n";
                }
            }
            catch (Exception e){
                strMessage += strField + " is an invalid number.\n";
            }
            return strMessage;
        }
        #endregion
    }

    public class WebServiceSettings
    {
        #region [ Properties ]
        public WebServicesUserCredentials Credentials { get; set; }
        public System.Net.WebProxy Proxy { get; set; } 
        #endregion

        #region [ Constructors ]
        public WebServiceSettings()
        {
            Credentials = new WebServicesUserCredentials();
            Proxy = null;
        }

        /// <summary>
        /// Proxy is not assigned, so it keeps its default of null. Credentials is whatever is
        /// passed, including null.
        /// </summary>
        public WebServiceSettings(WebServicesUserCredentials c)
        {
            Credentials = c;
        }
        #endregion
    }

    public class WebServicesUserCredentials : ICloneable
    {
        #region [ Properties ]
        [Description("Meter Number"),RequiredField]
        public string Meter { get; set; }
        [Description("User Key"),RequiredField]
        public string Key { get; set; }
        [Description("User Password"),RequiredField]
        public string Password { get; set; }
        [Description("Account Number"),RequiredField]
        public string Account { get; set; }

        [Description("NOTIMPORTABLE")]
        public int? DatabaseID;

        [Description("NOTIMPORTABLE")]
        public int? UserID;

        [Description("NOTIMPORTABLE")]
        public int? GroupID;

        [Description("NOTIMPORTABLE")]
        public string AdditionalKey1 { get; set; }
        [Description("NOTIMPORTABLE")]
        public string AdditionalKey2 { get; set; }
        [Description("Additional Key 3")]
        public string AdditionalKey3 { get; set; }
        [Description("Additional Key 4")]
        public string AdditionalKey4 { get; set; }
        [Description("Additional Key 5")]
        public string AdditionalKey5 { get; set; }
        [Description("Additional Key 6")]
        public string AdditionalKey6 { get; set; }
        /// <summary>
        /// Builds a new Credentials object on every read, so changes made to the returned object
        /// are kept only if it is assigned back through the setter.
        /// </summary>
        public PriraVik.BusinessObjects.FAME.Credentials FAMECredentials
        {
            get
            {
                PriraVik.BusinessObjects.FAME.ServerLevels e = PriraVik.BusinessObjects.FAME.ServerLevels.Production;
                PriraVik.BusinessObjects.FAME.Credentials c = new FAME.Credentials();
                c.ClientID = AdditionalKey1 ?? "";
                c.ClientSecret = AdditionalKey2 ?? "";
                c.EnviromentUniqueID = AdditionalKey3 ?? "";
                // With no environment ID, the level stored in AdditionalKey4 is ignored and the
                // level follows Server. Custom gives Custom, Test gives Production, and any other
                // value, including Production, gives L6.
                if (String.IsNullOrEmpty(AdditionalKey3))
                {
                    if (this.Server == ServerType.Test) e = PriraVik.BusinessObjects.FAME.ServerLevels.Production;
                    else if (this.Server == ServerType.Custom) e = PriraVik.BusinessObjects.FAME.ServerLevels.Custom;
                    else e = PriraVik.BusinessObjects.FAME.ServerLevels.L6;
                }
                else
                {
                    // If AdditionalKey4 is null or not a member name, TryParse sets e to the
                    // enum's default value rather than leaving Production.
                    Enum.TryParse(AdditionalKey4, out e);
                }

                c.EnviromentLevel = e;
                return c;
            }
            set
            {
                if (value == null)
                {
                    AdditionalKey1 = "";
                    AdditionalKey2 = "";
                    AdditionalKey3 = "";
                    AdditionalKey4 = "";
                }
                else
                {
                    AdditionalKey1 = value.ClientID ?? "";
                    AdditionalKey2 = value.ClientSecret ?? "";
                    AdditionalKey3 = value.EnviromentUniqueID ?? "";
                    // The level is stored as its member name, so it survives the round trip only
                    // when EnviromentUniqueID is non-empty. With an empty ID, the getter derives
                    // the level from Server instead.
                    AdditionalKey4 = value.EnviromentLevel.ToString();
                }
            }
        }
        public string PriraVikLocationID { get; set; }
        /// <summary>
        /// Weather or not the Production or Test Link should be hit
        /// </summary>
        [RequiredField]
        public ServerType Server { get; set; }

        /// <summary>
        /// The Shipper Location Data
        /// </summary>
        [Description("Shipping Address")]
        public Address Address { get; set; }

        /// <summary>
        /// The Shipper Phone Number
        /// </summary>
        [Description("Phone Number")]
        public Telephone PhoneNumber { get; set; }

        [Description("Web Services Gateway")]
        public string Gateway { get; set; }
        [Description("Email")]
        public EmailAddress Email { get; set; }
        #endregion
        #region [ Constructors ]
        /// <summary>
        /// Every string starts empty and every nested object is new, so Validate and Clone find
        /// Address, PhoneNumber and Email non-null on a fresh instance.
        /// </summary>
        public WebServicesUserCredentials()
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
            Server = ServerType.Production;
            PriraVikLocationID = "";
            this.Address = new Address();
            PhoneNumber = new Telephone();
            this.Email = new EmailAddress();
            Gateway = "";
        }
        /// <summary>
        /// Returns all messages joined. Passing false skips the four account checks and leaves only
        /// the address's messages. Required lengths are meter 1 to 12, account 9 to 12, and key and
        /// password 9 to 55.
        /// </summary>
        public string Validate(bool meter = true)
        {
            string sMessage = "";
            if (meter)
            {
                Strings.ValidateString(Meter, 1, 12, ref sMessage, "Meter No.");
                Strings.ValidateString(Account, 9, 12, ref sMessage, "Account No.");
                Strings.ValidateString(Key, 9, 55, ref sMessage, "User Key");
                Strings.ValidateString(Password, 9, 55, ref sMessage, "User Password");
            }            
            sMessage += this.Address.Validate("");
            return sMessage;
        }
        /// <summary>
        /// PriraVikLocationID is not assigned here, so it stays null, unlike the parameterless
        /// constructor, which sets it empty.
        /// </summary>
        public WebServicesUserCredentials(string Meter, string Key, string Password, string Account, ServerType server)
        {
            this.Meter = Meter;
            this.Key = Key;
            this.Password = Password;
            this.Account = Account;
            Server = server;
            AdditionalKey1 = ""; 
            AdditionalKey2 = ""; 
            AdditionalKey3 = ""; 
            AdditionalKey4 = ""; 
            AdditionalKey5 = "";
            AdditionalKey6 = "";
            this.Address = new Address();
            PhoneNumber = new Telephone();
            this.Email = new EmailAddress();
            Gateway = "";
        }

        #endregion
        #region [ Properties ]
        public string Description
        {
            get
            {
                string s = "";

                return s;
            }
        }
        #endregion
        #region [ Interface Methods ]
        /// <summary>
        /// The output masks Password.
        /// </summary>
        public override string ToString()
        {
            string s = "";
            s += "Meter: " + Meter + "\n";
            s += "Key: " + Key + "\n";
            // An empty or null password prints as empty, and any other password prints as eight
            // asterisks, so the output never shows its length.
            s += "Password: " + (String.IsNullOrEmpty(Password) ? "" : "********") + "\n";
            s += "Account: " + Account + "\n";
            s += "Station ID: " + PriraVikLocationID + "\n";
            s += "Server: " + Server.ToString() + "\n";
            return s;
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Starts from a default instance, so fields not copied below, such as DatabaseID, UserID
        /// and GroupID, keep their defaults. Address, PhoneNumber and Email are copied through
        /// their own Clone methods and must not be null.
        /// </summary>
        public object Clone()
        {
            WebServicesUserCredentials c = new WebServicesUserCredentials();
            c.AdditionalKey1 = this.AdditionalKey1;
            c.AdditionalKey2 = this.AdditionalKey2;
            c.AdditionalKey3 = this.AdditionalKey3;
            c.AdditionalKey4 = this.AdditionalKey4;
            c.AdditionalKey5 = this.AdditionalKey5;
            c.AdditionalKey6 = this.AdditionalKey6;
            c.Meter = this.Meter;
            c.Key = this.Key;
            c.Password = this.Password;
            c.Account = this.Account;
            c.Server = this.Server;
            c.PriraVikLocationID = this.PriraVikLocationID;
            c.Address = (Address)this.Address.Clone();
            
            c.PhoneNumber = (Telephone)this.PhoneNumber.Clone();
            c.Email = (EmailAddress)this.Email.Clone();
            c.Gateway = this.Gateway;
            return c;
        }

        #endregion
    }
}
