/*
 * Defines string keys shared by the shipping code: three screen identifiers, then outbound and
 * return additional-information keys, plus one return mailer key. Each key is a compile-time
 * constant, so its text is copied into every assembly that references it, and those callers must
 * be rebuilt if a value changes.
 */
namespace PriraVik.Desktop.Shipping.Models
{
    public static class Constants
    {
        //Screen Guids
        public const string SHIP_SCREEN_GUID = "82C11CA2-4CAA-4D4B-8E89-6B9DF92D42AD";
        public const string RETURN_SCREEN_GUID = "14EAF1EB-3859-4C50-B272-E6F79354F918";
        public const string ALTERNATE_RETURN_GUID = "85816D92-DF41-4068-8EEC-7F0EF4F10C1E";

        public const string CUSTOMER_REFERENCE_ADDITIONAL_INFORMATION_KEY = "Reference1_730FB490-3839-4AAB-8AD6-C10758F844C6";
        public const string PO_NUMBER_ADDITIONAL_INFORMATION_KEY = "Reference2_A25DB639-4687-49C6-A9D0-D776ADE33BC7";
        /// <summary>
        /// The concatenation is folded at compile time, so this field is still a const and acts
        /// exactly like a single literal.
        /// </summary>
        public const string INVOICE_NUMBER_ADDITIONAL_INFORMATION_KEY = "Reference1_" + "07CDC731-B264-42F2-B4E7-3D97C8385F62";

        public const string EXPRESS_PACKAGE_TYPE_ADDITIONAL_INFORMATION_KEY = "EXPkgType_D7F668A6-A1AD-4012-B8B9-482B3CFF4A3A";
        public const string SERVICE_TYPE_ADDITIONAL_INFORMATION_KEY = "ServiceType_AA9F5F7C-7780-45E6-8E33-6F106052FEE5";
        public const string GROUND_PAYMENT_TYPE_ADDITIONAL_INFORMATION_KEY = "GroundPaymentType_68F57D97-52F6-4950-9CD7-1EC7F720A4B3";
        public const string EXPRESS_PAYMENT_TYPE_ADDITIONAL_INFORMATION_KEY = "ExpressPaymentType_BBCC4B60-32BE-4BF7-BE7E-9262506FCA1E";
        /// <summary>
        /// The department number, weight and express payment type keys end in the same text, so
        /// only their prefixes keep them distinct; the prefixes must stay different.
        /// </summary>
        public const string DEPARTMENT_NUMBER_ADDITIONAL_INFORMATION_KEY = "DeptNo_BBCC4B60-32BE-4BF7-BE7E-9262506FCA1E";
        public const string WEIGHT_ADDITIONAL_INFORMATION_KEY = "Weight_BBCC4B60-32BE-4BF7-BE7E-9262506FCA1E";

        //Return Additional Information Keys
        public const string RETURN_TYPE_ADDITIONAL_INFORMATION_KEY = "ReturnType_AA9F5F7C-7780-45E6-8E33-6F106052FEE5";
        /// <summary>
        /// Has its own value, distinct from the outbound SERVICE_TYPE key.
        /// </summary>
        public const string RETURN_SERVICE_TYPE_ADDITIONAL_INFORMATION_KEY = "ServiceType_RETURN-7780-45E6-8E33-6F106052FEE5";
        public const string EXPRESS_RETURN_PACKAGE_TYPE_ADDITIONAL_INFORMATION_KEY = "EXPkgType_Return-A1AD-4012-B8B9-482CFF4A3A";
        public const string WEIGHT_RETURN_ADDITIONAL_INFORMATION_KEY = "Weight_Return-32BE-4BF7-BE7E-9262506A1E";
        public const string EXPRESS_RETURN_PAYMENT_TYPE_ADDITIONAL_INFORMATION_KEY = "EXPayType_Return-A1AD-4012-B8B9-482BF4A3A";
        public const string GROUND_RETURN_PAYMENT_TYPE_ADDITIONAL_INFORMATION_KEY = "GroundPaymentType_Return-52F6-4950-9CD7-1EC70A4B3";
        //Additional Return Information
        public const string SMARTPOST_RETURN_MAILER_ID_KEY = "SpMailerID_Return-52F6-4950-9CD7-1EC70A4B3";
    }
}
