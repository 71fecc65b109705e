/*
 * Gives this desktop module's security registration: Menu builds a new SecuredKeyDescription with
 * a fixed key and name on each access, and GUID is a constant identifier.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.RateValidation.Models
{
    public class Security
	{
        public static SecuredKeyDescription Menu
        {
            get
            {
                return new SecuredKeyDescription
                {
                    Key = "PriraVik.Desktop.RateValidation_13c59b24-1b51-4546-9a8e-2b6a4da6dec6",
                    Name = "PriraVik.Desktop.RateValidation"
                };
            }
        }

        public const string GUID = "2ccb75a8-3186-4eb9-ac70-645712be157f";
        
    }
}
