/*
 * Two extension methods translate carriers between the CarrierType and CarrierCodeType enums,
 * covering the same six carriers in each direction. Any of those six survives a round trip
 * unchanged. The two methods differ only in how they report a value that has no counterpart.
 */
using PriraVik.BusinessObjects.Pickup;

namespace PriraVik.Desktop.Pickups
{
    public static class Extensions
    {
        
        /// <summary>
        /// Any CarrierType outside the six listed, such as CarrierTypetNotFound, falls out of the
        /// switch and yields null rather than a code.
        /// </summary>
        public static CarrierCodeType? ToCarrierCodeType(this CarrierType carrierType) 
        {
            {
                switch (carrierType) 
                {
                    case CarrierType.Express:   return CarrierCodeType.Express;
                    case CarrierType.Ground:    return CarrierCodeType.Ground;
                    case CarrierType.FreightLTL: return CarrierCodeType.FreightLTL;
                    case CarrierType.CustomerTransport: return CarrierCodeType.CustomerTransport;
                    case CarrierType.PriraVikFreightCanada: return CarrierCodeType.PriraVikFreightCanada;
                    case CarrierType.SmartPost: return CarrierCodeType.SmartPost;
                }
                return null; // default
            }
        }
        
        /// <summary>
        /// Unlike the reverse mapping, an unmatched code returns the CarrierTypetNotFound member
        /// instead of null, since the return type here is not nullable.
        /// </summary>
        public static CarrierType ToCarrierType(this CarrierCodeType carrierCodeType) 
        {
            {
                switch (carrierCodeType) {
                    case CarrierCodeType.Express: return CarrierType.Express;
                    case CarrierCodeType.Ground: return CarrierType.Ground;
                    case CarrierCodeType.FreightLTL: return CarrierType.FreightLTL;
                    case CarrierCodeType.PriraVikFreightCanada: return CarrierType.PriraVikFreightCanada;
                    case CarrierCodeType.CustomerTransport: return CarrierType.CustomerTransport;                        
                    case CarrierCodeType.SmartPost: return CarrierType.SmartPost;
                }
                return CarrierType.CarrierTypetNotFound; // default
            }
        }

    }
}
