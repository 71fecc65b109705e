// This module's copy of the secured database keys that the rates
// screen checks (the other screen modules hold their own DatabaseSecurity).
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.Rating.Models
{
    /// <summary>
    /// Secured items of the databases that the rates screen reads.
    /// </summary>
    public static class DatabaseSecurity
    {
        /// <summary>
        /// The commodity database. The key is the one the Databases module (092) registers for its
        /// Commodity Database menu, so both read the same permission.
        /// </summary>
        public static SecuredKeyDescription CommodityDatabase
        {
            get
            {
                var result = new SecuredKeyDescription();
                result.Key = "Commodity_CEC02BF4-C235-4C1E-84B5-990F8D06EF30";
                result.Name = "Commodity Database";
                return result;
            }
        }
    }
}
