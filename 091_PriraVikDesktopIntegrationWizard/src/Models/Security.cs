/*
 * Holds a GUID string constant and a Menu property. Each read of Menu builds a new
 * SecuredKeyDescription. Its Name matches this namespace's name, and its Key is that name, an
 * underscore and a fixed identifier.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models
{
    public class Security
    {
        public const string GUID = "adbcb001-12d9-4930-af0e-1e900da62f56";

        public static SecuredKeyDescription Menu
        {
            get
            {
                SecuredKeyDescription kyDescript = new SecuredKeyDescription();
                kyDescript.Key = "PriraVik.Desktop.IntegrationWizard.FieldActionEvent_" + "93037220-6905-4850-9e38-7203636aac8d";
                kyDescript.Name = "PriraVik.Desktop.IntegrationWizard.FieldActionEvent";
                return kyDescript;

            }
        }
    }
}
