/*
 * Return language choices with only drop-down and description texts and no FSMSEnumValue, so the
 * short forms exist only as member names, numbered DE (0) through ZHTW (10).
 */
using System.ComponentModel;

using PriraVik.BusinessObjects.UserProfile;

namespace PriraVik.BusinessObjects.Shipping
{
    public enum InternationalReturnLanguageCode
    {
        [DropDownDisplay("German")]
        [Description("German")]
        DE,
        [DropDownDisplay("English")]
        [Description("English")]
        EN,
        [DropDownDisplay("Spanish (Latin America)")]
        [Description("Spanish (Latin America)")]
        ES,
        [DropDownDisplay("French (Europe)")]
        [Description("French (Europe)")]
        FR,
        /// <summary>
        /// FC is French (Canada), listed after FR for French (Europe); in the same way, ZHTW marks
        /// Chinese (Taiwan) apart from ZH.
        /// </summary>
        [DropDownDisplay("French (Canada)")]
        [Description("French (Canada)")]
        FC,
        [DropDownDisplay("Italian")]
        [Description("Italian")]
        IT,
        [DropDownDisplay("Kanji (Japan)")]
        [Description("Kanji (Japan)")]
        JA,
        [DropDownDisplay("Korean")]
        [Description("Korean")]
        KO,
        /// <summary>
        /// TH (8), Thai, has no counterpart in EmailLanguage, while Danish, Dutch, Portuguese and
        /// Swedish from that enum are absent here.
        /// </summary>
        [DropDownDisplay("Thai")]
        [Description("Thai")]
        TH,
        [DropDownDisplay("Chinese (Simplified)")]
        [Description("Chinese (Simplified)")]
        ZH,
        [DropDownDisplay("Chinese (Taiwan)")]
        [Description("Chinese (Taiwan)")]
        ZHTW
    }
}
