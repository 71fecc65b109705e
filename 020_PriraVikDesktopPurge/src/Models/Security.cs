/*
 * Holds fixed identifiers for this module's security registration: a GUID constant, and a Menu
 * property that builds a new SecuredKeyDescription with a fixed key and name on each read.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.Purge.Models
{
    public class Security
    {
        public const string GUID = "e0061718-287b-4ee3-b9c6-c6170f7db407";
        public static SecuredKeyDescription Menu
        {
            get
            {
                return new SecuredKeyDescription()
                {
                    Key = "PriraVik.Desktop.Purge_6764d68c-dc76-4200-a2a8-f186d9117a50", 
                    Name = "PriraVik.Desktop.Purge"
                };
            }
        }


    }
}
