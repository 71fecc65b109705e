/*
 * Supplies the secured key and display name for the designer's menu entry, plus a GUID constant;
 * Menu builds a new SecuredKeyDescription on each read, named after ModuleNamez.Name.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Label.PaperLabelDesigner.Models
{
    public static class Security
    {
        public static SecuredKeyDescription Menu
        {
            get
            {
                return new SecuredKeyDescription
                {
                    Key = "PickTicketLabel_129E83AE-E326-4270-BCE9-EFA9EB462F9A",
                    Name = ModuleNamez.Name
                };
            }
        }

        public const string GUID = "3E51EB9B-4F90-4D31-90FC-C1E9D23B452F";
    }
}
