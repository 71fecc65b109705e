/*
 * Payload naming who asked for an address reload and which address type to reload; defaults are an
 * empty requestor and NONE.
 */
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Events
{
    public class PELVAVIOAddressesReloadRequestedPayload
    {
        public string Requestor { get; set; }
        public PELVAVIOAddressTypes Type { get; set; }

        public PELVAVIOAddressesReloadRequestedPayload()
        {
            Requestor = "";
            Type = PELVAVIOAddressTypes.NONE;
        }
    }
}
