/*
 * Supplies the reporting service's security identifiers: a constant GUID string and a Menu
 * property that builds a new SecuredKeyDescription, with a fixed key and display name, on each
 * read.
 */
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Reporting.Service.BusinessObjects;

namespace PriraVik.Reporting.Service.Models
{
   public class Security
   {
      public const string GUID = "3268D818-3BAC-48DB-ACA1-48569844BEB6";

        public static SecuredKeyDescription Menu
        {
            get
            {
                var item = new SecuredKeyDescription();
                item.Key = "PriraVik.Reporting.Service_6DB40B3A-9D70-4E19-9BDE-5AC520DAE2DD";
                item.Name = "PriraVik Reporting Service";

                return item;
            }
        }
    }
}
