/*
 * Holds fixed names for the subgroups of rating profile settings. As const fields, their text is
 * compiled into every caller.
 */
namespace PriraVik.Rating.BusinessObjects.Profiles
{
    public class Constants    
    {
        public const string ProfilePackageSubGroup = "Package";
        public const string ProfileExpFreightSubGroup = "Express Freight";
        public const string ProfileLTLFreightSubGroup = "LTL Freight";
        public const string ProfileHandlingSubGroup = "Handling Charges";
        public const string ProfileSpecialServicesSubGroup = "Special Services";
    }
}
