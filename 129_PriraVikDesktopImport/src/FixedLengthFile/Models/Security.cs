/*
 * Holds security identifiers: a fixed GUID constant, and a Menu property that builds a new
 * SecuredKeyDescription with a fixed key and name on every read.
 */
using PriraVik.Client.Infrastructure.Security;


namespace PriraVik.Desktop.Import.FixedLengthFile.Models
{
    public class Security
    {
        #region Variables

        public const string GUID = "42d24294-a596-48c7-ba18-e66f6d20a5e7";

        #endregion
        #region Menu

        public static SecuredKeyDescription Menu
        {
            get
            {
                SecuredKeyDescription value = new SecuredKeyDescription();
                value.Key = "TemplateExample_6b6215fa-7e9a-4923-b35c-3dd933a96e7a";
                value.Name = "TemplateExample";
                return value;
            }
        }
        #endregion Menu

    }
}
