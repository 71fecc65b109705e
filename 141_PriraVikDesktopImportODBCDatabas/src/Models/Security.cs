/*
 * Holds this module's identifier constant and the Menu key description, which is built as a new
 * SecuredKeyDescription on every read.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.Import.ODBCDatabase.Models
{
    public class Security
    {
        public const string GUID = "d3527c5b-2777-4f27-b201-ea659048852a";
        /// <summary>
        /// Main User Interface`
        /// </summary>
        public static SecuredKeyDescription Menu
        {
            get
            {
                return new SecuredKeyDescription() { Key = "TemplateExample_fb65fa84-f00c-4df4-bc47-0d9fad762022", Name = "TemplateExample" };
            }
        }

    }
}
