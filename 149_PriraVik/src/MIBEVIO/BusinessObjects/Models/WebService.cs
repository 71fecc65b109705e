/*
 * Wraps a WebServicesUserCredentials filled in the constructor with empty strings, new Address,
 * EmailAddress and Telephone objects, and a server choice.
 */
using PriraVik.BusinessObjects;


namespace PriraVik.MIBEVIO.BusinessObjects.Models
{
    public class WebService : BaseModel
    {
        private WebServicesUserCredentials _dbCred;

        public WebService()
        {
            dbCred = new WebServicesUserCredentials();
            dbCred.Account = string.Empty;
            dbCred.Address = new Address();
            dbCred.AdditionalKey6 = string.Empty;
            dbCred.Email = new EmailAddress { Address = string.Empty };
            dbCred.PriraVikLocationID = string.Empty;
            dbCred.Gateway = string.Empty;
            dbCred.Key = string.Empty;
            dbCred.Meter = string.Empty;
            dbCred.Password = string.Empty;
            dbCred.PhoneNumber = new Telephone();
            // New credentials point at ServerType.Stage until a caller sets Server to another
            // value.
            dbCred.Server =  ServerType.Stage;
        }
            

        /// <summary>
        /// The setter accepts any instance, including null, replacing these defaults.
        /// </summary>
        public WebServicesUserCredentials dbCred
        {
            get
            {
                return _dbCred;
            }
            set
            {
                _dbCred = value;
            }
        }
    }
}
