/*
 * Supplies fixed security identifiers for this module; each read of Menu builds a new
 * SecuredKeyDescription with a fixed key and name.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PELVAVIO.Shipping.GUI.Models
{
    public class Security
    {
        public const string GUID = "30adaa8d-28fc-494a-bb1d-7f8e090d5534";


        public static SecuredKeyDescription Menu
        {
            get
            {
                var f = new SecuredKeyDescription();
                f.Key = "PELVAVIO.Shipping.GUI_a2aeaeed-218d-4c80-a869-5f5d45b9205f";
                f.Name = "PELVAVIO.Shipping.GUI";
                return f;
            }
        }
    }
}
