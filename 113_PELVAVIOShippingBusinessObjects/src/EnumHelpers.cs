/*
 * Converts between this assembly's account-type and address-type enums and the same-named enums in
 * PriraVik.BusinessObjects.Enums by member name. Each method takes the source value's MemberName()
 * string and parses it into the target enum.
 */
using System;
using PriraVik.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects
{

    public static class EnumHelpers
    {

        #region Public Methods


        public static PriraVik.BusinessObjects.Enums.PELVAVIOAccountType ConvertPELVAVIOAccountType(PELVAVIOAccountType t)
        {
            PriraVik.BusinessObjects.Enums.PELVAVIOAccountType res = default(PriraVik.BusinessObjects.Enums.PELVAVIOAccountType);
            // This Enum.TryParse overload is case-sensitive; when no target member has that name
            // it sets res to the target's zero value and returns false, which is ignored here.
            Enum.TryParse(t.MemberName(), out res);
            return res;
        }
        public static PELVAVIOAccountType ConvertBackPELVAVIOAccountType(PriraVik.BusinessObjects.Enums.PELVAVIOAccountType t)
        {
            // The result is whatever TryParse leaves in res: the matching member, or the enum's
            // zero value when the name has no match.
            PELVAVIOAccountType res = PELVAVIOAccountType.NONE;
            Enum.TryParse(t.MemberName(), out res);
            return res;
        }


        /// <summary>
        /// Maps address types by the member's own name (Receiver, not Recipient); an unmatched name
        /// yields the target enum's default value.
        /// </summary>
        public static PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes ConvertPELVAVIOAddressType(PELVAVIOAddressTypes t)
        {
            PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes res = default(PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes);
            Enum.TryParse(t.MemberName(), out res);
            return res;
        }
        public static PELVAVIOAddressTypes ConvertBackPELVAVIOAddressType(PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes t)
        {
            PELVAVIOAddressTypes res = PELVAVIOAddressTypes.NONE;
            Enum.TryParse(t.MemberName(), out res);
            return res;
        }
        #endregion

    }

}
