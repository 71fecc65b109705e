#region using statements

using PriraVik.Client.Infrastructure.Security;
#endregion

namespace PriraVik.Transaction.ReturnsTechnology.Models
{
    /// <summary>
    /// Module Security Registry Items.
    /// </summary>
    public  class Security
    {


        /// <summary>
        /// Module GUID.  Used in secured item scanning to collect module data.
        /// **NEVER** Update this guid, it is what is stored in the database to determine what modules the user has access to
        /// </summary>
        public const string GUID = "c77033f5-5d5d-4b12-8e22-8066594309f5";
        /// <summary>
        /// Gets the menu description.
        /// </summary>
        /// <value>
        /// The menu description.
        /// </value>
        public static SecuredKeyDescription Menu
        {
            // A new description is built on every get. RegisterModuleSecurity registers this Key
            // and Name, so changing either changes the module's secured item.
            get
            {
                return new SecuredKeyDescription
                {
                    Key = "PriraVik.Transaction.ReturnsTechnology_311bc8a9-c66b-4bda-bacd-fcacbeb591ac",
                    Name = "PriraVik.Transaction.ReturnsTechnology"
                };
            }
        }
    }
}
