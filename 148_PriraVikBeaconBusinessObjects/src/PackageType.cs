/*
 * Lists package kinds with display texts. The values are not contiguous (1 to 4, then 6, 13, 15
 * and on to 43), so code must not treat every number in a range as a member.
 */
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    public enum PackageType
    {
        /// <summary>
        /// YourPackage and the alias One share the value 1, so turning 1 back into a name may give
        /// either of them, and One has no Description.
        /// </summary>
        [Description("Customer Packaging")] YourPackage = 1,
        [Description("PriraVik Pak")] PriraVikPak = 2,
        [Description("PriraVik Box")] PriraVikBox = 3,
        [Description("PriraVik Tube")] PriraVikTube = 4,
        [Description("PriraVik Letter")] PriraVikLeter = 6,
        [Description("PriraVik Small Box")] PriraVikSmallBox = 13, 
        [Description("PriraVik 10kg Box")] PriraVik10KgBox = 15, 
        [Description("PriraVik Medium Box")] PriraVikMediumBox = 23, 
         [Description("PriraVik 25kg Box")] PriraVik25KgBox = 25,
        [Description("PriraVik Large Box")] PriraVikLargeBox = 33, 
         [Description("PriraVik Extra-Large Box")] PriraVikExtraLargeBox = 43,
        // Name that the Beacon GUI (041) uses for its fallback; it stands for value 1.
        One = YourPackage,
    }
}
