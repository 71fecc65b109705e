using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.Pickups.Models
{
    /// <summary>
    /// Security settings for the Pickups module: the menu, and the import and export rights.
    /// </summary>
    public class Security
    {
        public static SecuredKeyDescription Menu
        {
            get { return new SecuredKeyDescription() { Key = @"PriraVik.Desktop.Pickups_d4229764-867d-4933-a012-618e6daa5704", Name = @"Pickups" }; }
        }

        public static SecuredKeyDescription Import
        {
            get { return new SecuredKeyDescription() { Key = @"PriraVik.Desktop.Pickups.Import_d4229764-867d-4933-a012-618e6daa5704", Name = @"Pickups Import" }; }
        }

        public static SecuredKeyDescription Export
        {
            get { return new SecuredKeyDescription() { Key = @"PriraVik.Desktop.Pickups.Export_d4229764-867d-4933-a012-618e6daa5704", Name = @"Pickups Export" }; }
        }
    }
}
