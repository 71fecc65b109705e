/*
 * Supplies the module's fixed GUID and the secured-key description for its menu; Menu returns a
 * new object on each access.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.Export.GUI.Models
{
    public class Security
    {
        public const string GUID = "234fe559-ec83-4cda-ab65-15cf7bfb076c";

        public static SecuredKeyDescription Menu
        {
            get
            {
                return new SecuredKeyDescription()
                {
                    Key = "TemplateExample_10803df1-97af-4fd0-8e51-96eb4457b670",
                    Name = "TemplateExample"
                };
            }
        }
    }
}
