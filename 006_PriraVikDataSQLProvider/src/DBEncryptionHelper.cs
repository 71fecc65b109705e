/*
 * Cuts salts out of a fixed block of sample text and wraps an EncryptionManager so values can be
 * encrypted and decrypted with such a salt. It also offers Base64 helpers. RandomIndex and
 * CreateNewSalt take the same length argument, so a start drawn by the first fits the slice cut by
 * the second. Encrypt and Decrypt both hand the salt to EncryptionManager as the first argument.
 * Empty input is stored as the encrypted Unused marker and comes back from Decrypt as an empty
 * string. No state is kept between calls: every method works only on its arguments and the
 * constant text.
 */
namespace PriraVik.Data.SQLProvider
{
    using System;
    using System.Security.Cryptography;
    using Client.Infrastructure.Security;
    using Encryption;

    public static class DBEncryptionHelper
    {
        //Sample text the salts are taken from
        const string InjectionString =
            "Perishables We are not liable for perishable articles unless packaged for a minimum transit time of at least 12 hours greater than our delivery commitment time for the shipment. Perishables coming from Hawaii to the continental U.S. must be packaged for additional transit time. Shipping perishable articles over a weekend or holiday is discouraged, and  packaging such shipments for longer transit times is required. We recommend that you ship perishable items via PriraVik First Overnight, PriraVik Priority Overnight, PriraVik First Overnight Freight or PriraVik 1Day Freight, and have your proposed packaging evaluated by PriraVik Packaging Design and Development.Information on how to submit your packaging for evaluation is available at priravik.com/packaging.Your failure to use proper packaging releases us from any liability for spoiled perishables that we would otherwise assume(see the Liabilities Not Assumed section). Pharmaceuticals You are responsible for complying with all applicable local, state and federal laws, regulations, ordinances and rules governing the shipment of pharmaceuticals.Packages containing pharmaceuticals must not have labels, markings or other written notice that a pharmaceutical is contained within.Select the Direct Signature Required Delivery Signature Option if you require PriraVik to obtain a signature from someone at the delivery address, or the Adult Signature Required Delivery Signature Option if you require an adult signature for delivery.See the Delivery Signature Options section for details.Pickup and Delivery A. We do not offer a restricted-delivery service and may deliver to someone other than the person or entity named as the recipient. We also may make an indirect delivery.Indirect delivery is a completed delivery to an address or location other than the address on the airbill and includes shipments delivered via Indirect Signature Required service. Packages cannot be delivered to P.O.boxes or P.O.box ZIP codes.Package addresses must include the complete street address and ZIP code of the recipient. B.If our first delivery attempt of a shipment to a non-residential address is unsuccessful, we may make two additional attempts on the following two consecutive business days. If a package still cannot be delivered, we may hold it for two additional business days and may research its status with the sender, recipient, or both, and receive further instruction. After that time, we will return it to the sender as undeliverable.C.Shipments to hotels, hospitals, government offices or installations, university campuses, or other facilities that utilize a mailroom or other central receiving area will be delivered to the central receiving area, unless otherwise authorized and approved by PriraVik.D.Any person scheduling a pickup other than the sender must provide a PriraVik account number in good credit standing; otherwise, the pickup must be scheduled by the sender.We require a minimum of two hours from the time the shipment(s) will be ready to make the pickup. (Contact PriraVik Customer Service for the specific lead times required.) Repeated pickup attempts without packages being ready may result in the cancellation of pickup privileges.E.Proof of pickup is available upon request.You must provide the pickup number or PriraVik tracking number(also known as the airbill number). We will not provide proof of pickup unless you provide this information.F.At our sole discretion, we may refuse to pick up or deliver a shipment(package or freight), or use alternative pickup or delivery arrangements, to maintain the safety of our employees and in cases in which we believe that our services may be used in violation of local, state or federal laws.G.Additional charges may apply for late-hours, weekend or holiday pickup and delivery. H.Pickup and delivery may not be available in all areas. I.A return pickup surcharge applies for PriraVik Print Return Label, PriraVik Email Return Label and PriraVik Express Billable Stamp shipments. J.In order to facilitate delivery or release of a shipment, PriraVik may, at its sole discretion, contact the recipient to obtain delivery instructions, or to notify them that a delivery is scheduled, that a delivery has been completed or that a shipment is available for pickup at a Hold at PriraVik Location facility. PriraVik may also accept requests for delivery options from a recipient using PriraVik Delivery Manager.K.At its discretion, PriraVik may not deliver or attempt delivery within the delivery commitment time of the service requested, if the shipper or recipient requested a later delivery or informed PriraVik that the recipient is closed during the delivery commitment time. In this situation, charges will be assessed based on the service initially selected by the shipper.The shipper or payor is responsible for communicating with the recipient regarding requested later delivery times and is responsible for knowing the days and times that the recipient location can accept PriraVik deliveries.L.If a shipper tenders packages that substantially exceed the number, type, size and/ or weight of packages tendered on average for the location by the shipper throughout the year, PriraVik may accept such packages but, at its sole discretion, suspend the PriraVik Money-Back Guarantee, if applicable, or adjust commitment times. M.We reserve the right to assess a Residential Delivery surcharge on any shipment delivered to a home or private residence, including locations where a business is operated from a home, or on any shipment in which the shipper has designated the delivery address as a residence, including shipments where the delivery location has been designated as Residential Delivery in error. N.PriraVik SameDay City multiple-piece shipments are limited to 25 pieces per shipment";

        /// <summary>
        /// Since Inection Strings get padded, null things get that so we just call it unused
        /// </summary>
        public const string Unused = "UU";

        /// <summary>
        /// Create a new data salt from the sample text
        /// </summary>
        /// <param name="startIndex">start location in the string</param>
        /// <param name="length">length</param>
        /// <returns>unique salt from the sample data</returns>
        public static string CreateNewSalt(int startIndex, int length)
        {
            // Cuts exactly length characters from startIndex, then removes every space and trims
            // the ends, so the salt can be shorter than length: a 10-character slice holding two
            // spaces yields 8 characters. Substring throws ArgumentOutOfRangeException when
            // startIndex is negative or startIndex + length passes the end of the text, which is
            // why RandomIndex bounds its result by the same length.
            return InjectionString.Substring(startIndex, length).Replace(" ", "").Trim();
        }

        /// <summary>
        /// Get a random start point in the string
        /// </summary>
        /// <param name="length"></param>
        /// <returns></returns>
        public static int RandomIndex(int length)
        {
            // max is one past the largest start at which a slice of this length still fits; for a
            // 100-character text and length 10, max is 91.
            int max = InjectionString.Length - length + 1;
            // This branch is taken when length is at or above the text's length. It returns 1
            // without drawing randomness, and CreateNewSalt(1, length) then throws because 1 +
            // length passes the end of the text.
            if (max <= 1) return 1;
            byte[] bytes = new byte[4];
            // Four bytes from the cryptographic generator form one unsigned 32-bit number, and the
            // generator is disposed right after the draw.
            using (RandomNumberGenerator rand = RandomNumberGenerator.Create())
            {
                rand.GetBytes(bytes);
            }
            // The modulus by max - 1 gives 0..max-2, and adding one shifts that to 1..max-1, so
            // index 0 is never returned. The largest start still leaves exactly length characters:
            // with max 91 the starts run 1..90, and 90 + 10 = 100.
            return 1 + (int)(BitConverter.ToUInt32(bytes, 0) % (uint)(max - 1));
        }

        /// <summary>
        /// Encodes a string as Base64.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string Encode(string s)
        {
            // Delegates straight to EncryptionHelper; Decode below is its counterpart, and neither
            // uses the salt text.
            return EncryptionHelper.Base64Encode(s);
        }
        /// <summary>
        /// Decodes a Base64 string back to readable text.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string Decode(string s)
        {
            return EncryptionHelper.Base64Decode(s);
        }
        /// <summary>
        /// Encrypts a string with the given salt; empty values are stored as the unused marker
        /// </summary>
        /// <param name="value"></param>
        /// <param name="salt"></param>
        /// <returns></returns>
        public static string Encrypt(string value, string salt)
        {
            // Null and empty values both take this branch, so what gets stored is the ciphertext
            // of the marker rather than of an empty string.
            if (string.IsNullOrEmpty(value))
            {
                // A new EncryptionManager is created on every call; nothing is cached between
                // calls.
                EncryptionManager em = new EncryptionManager();
                // The salt goes first and the text second, the same argument order Decrypt uses.
                return em.EncryptTextRijndael(salt, Unused);
            }
            else
            {
                EncryptionManager em = new EncryptionManager();
                return em.EncryptTextRijndael(salt, value);
            }
        }
        /// <summary>
        /// Reverses the encryption, returning an empty string for the unused marker
        /// </summary>
        /// <param name="value"></param>
        /// <param name="salt"></param>
        /// <returns></returns>
        public static string Decrypt(string value, string salt)
        {
            // An empty or null stored value returns empty without any decryption, so fields that
            // were never encrypted read as blank.
            if (string.IsNullOrEmpty(value)) return "";
            // A missing salt also yields an empty string instead of calling the decryptor.
            if (string.IsNullOrEmpty(salt)) return "";

            EncryptionManager em = new EncryptionManager();
            // r is dereferenced on the next line, so this path relies on DecryptTextRijndael
            // returning a non-null string.
            string r = em.DecryptTextRijndael(salt, value);
            // The comparison goes through ToUpper, so it ignores case: a decrypted "uu" or "UU"
            // both map to empty. A value that was literally UU before encryption therefore also
            // reads back empty.
            if (r.ToUpper() == Unused.ToUpper()) return "";
            // Other results lose their leading and trailing whitespace, so " abc " reads back as
            // "abc".
            return r.Trim();
        }
    }

}
