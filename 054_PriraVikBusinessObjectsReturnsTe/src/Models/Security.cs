/*
 * Holds the module GUID and builds the menu's secured key description. Menu returns a new instance
 * on each read, keyed by the module name joined to a fixed GUID.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.BusinessObjects.ReturnsTechnology.Models
{
    public class Security
    {
        public const string GUID = "bce076cf-5c65-4d7e-bf3b-b47e0149e8d9";
        public static SecuredKeyDescription Menu
        {
            get 
            { 
                return new SecuredKeyDescription() { Key = $"PriraVik.BusinessObjects.ReturnsTechnology_b179c5ab-d2f1-4892-91a7-36d3062d5b7e", Name = "PriraVik.BusinessObjects.ReturnsTechnology" }; 
            }
        }
    }
}
