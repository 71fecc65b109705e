using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.ImportWizard.GUI.Models
{
    // Used in module to create / modify security items
    public class Security
    {
        // Module GUID shown in security console
        public const string GUID = "700EDB-B63B-4726-8B74-5D0D4B911ECB";

        /// <summary>
        /// Returns a new description on every read; its Key and Name are fixed literals.
        /// </summary>
        public static SecuredKeyDescription Menu
        {
            get
            { return new SecuredKeyDescription() { Key = "ImportWizard_763a5658e271821", Name = "Import Wizard" }; }
        }


    }
}
