/*
 * Cuts salts out of one fixed text and wraps an EncryptionManager's Rijndael text routines for
 * values stored in the database, with plain Encode and Decode helpers beside them. A caller picks
 * a start index with RandomIndex, cuts a salt of a chosen length from that index with
 * CreateNewSalt and passes it to Encrypt; Decrypt later needs the same salt, rebuilt from the same
 * index and length. Null or empty plaintext is encrypted as the Unused marker, and that marker
 * decrypts back to an empty string, so such values come back as an empty string. The class keeps
 * no state beyond its two constants.
 */
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Encryption;

namespace PELVAVIO.Shipping.DataProvider
{
    using System;
    using PriraVik.Data.SQLProvider;
    using PriraVik.Client.Infrastructure.Security;
    /// <summary>
    /// Class DBEncryptionHelper.
    /// </summary>
    public static class DBEncryptionHelper
    {

        /// <summary>
        /// Source text for every salt: CreateNewSalt slices it and RandomIndex bounds its indices
        /// by its Length, so any edit to it changes the salt rebuilt from a stored index, and
        /// values encrypted with the old salt no longer decrypt to their original text.
        /// </summary>
        private const string InjectionString = "Perishables We are not liable for perishable articles unless packaged for a minimum transit time of at least 12 hours greater than our delivery commitment time for the shipment. Perishables coming from Hawaii to the continental U.S. must be packaged for additional transit time. Shipping perishable articles over a weekend or holiday is discouraged, and  packaging such shipments for longer transit times is required. We recommend that you ship perishable items via PriraVik First Overnight, PriraVik Priority Overnight, PriraVik First Overnight Freight or PriraVik 1Day Freight, and have your proposed packaging evaluated by PriraVik Packaging Design and Development.Information on how to submit your packaging for evaluation is available at priravik.com/packaging.Your failure to use proper packaging releases us from any liability for spoiled perishables that we would otherwise assume(see the Liabilities Not Assumed section). Pharmaceuticals You are responsible for complying with all applicable local, state and federal laws, regulations, ordinances and rules governing the shipment of pharmaceuticals.Packages containing pharmaceuticals must not have labels, markings or other written notice that a pharmaceutical is contained within.Select the Direct Signature Required Delivery Signature Option if you require PriraVik to obtain a signature from someone at the delivery address, or the Adult Signature Required Delivery Signature Option if you require an adult signature for delivery.See the Delivery Signature Options section for details.Pickup and Delivery A. We do not offer a restricted-delivery service and may deliver to someone other than the person or entity named as the recipient. We also may make an indirect delivery.Indirect delivery is a completed delivery to an address or location other than the address on the airbill and includes shipments delivered via Indirect Signature Required service. Packages cannot be delivered to P.O.boxes or P.O.box ZIP codes.Package addresses must include the complete street address and ZIP code of the recipient. B.If our first delivery attempt of a shipment to a non-residential address is unsuccessful, we may make two additional attempts on the following two consecutive business days. If a package still cannot be delivered, we may hold it for two additional business days and may research its status with the sender, recipient, or both, and receive further instruction. After that time, we will return it to the sender as undeliverable.C.Shipments to hotels, hospitals, government offices or installations, university campuses, or other facilities that utilize a mailroom or other central receiving area will be delivered to the central receiving area, unless otherwise authorized and approved by PriraVik.D.Any person scheduling a pickup other than the sender must provide a PriraVik account number in good credit standing; otherwise, the pickup must be scheduled by the sender.We require a minimum of two hours from the time the shipment(s) will be ready to make the pickup. (Contact PriraVik Customer Service for the specific lead times required.) Repeated pickup attempts without packages being ready may result in the cancellation of pickup privileges.E.Proof of pickup is available upon request.You must provide the pickup number or PriraVik tracking number(also known as the airbill number). We will not provide proof of pickup unless you provide this information.F.At our sole discretion, we may refuse to pick up or deliver a shipment(package or freight), or use alternative pickup or delivery arrangements, to maintain the safety of our employees and in cases in which we believe that our services may be used in violation of local, state or federal laws.G.Additional charges may apply for late-hours, weekend or holiday pickup and delivery. H.Pickup and delivery may not be available in all areas. I.A return pickup surcharge applies for PriraVik Print Return Label, PriraVik Email Return Label and PriraVik Express Billable Stamp shipments. J.In order to facilitate delivery or release of a shipment, PriraVik may, at its sole discretion, contact the recipient to obtain delivery instructions, or to notify them that a delivery is scheduled, that a delivery has been completed or that a shipment is available for pickup at a Hold at PriraVik Location facility. PriraVik may also accept requests for delivery options from a recipient using PriraVik Delivery Manager.K.At its discretion, PriraVik may not deliver or attempt delivery within the delivery commitment time of the service requested, if the shipper or recipient requested a later delivery or informed PriraVik that the recipient is closed during the delivery commitment time. In this situation, charges will be assessed based on the service initially selected by the shipper.The shipper or payor is responsible for communicating with the recipient regarding requested later delivery times and is responsible for knowing the days and times that the recipient location can accept PriraVik deliveries.L.If a shipper tenders packages that substantially exceed the number, type, size and/ or weight of packages tendered on average for the location by the shipper throughout the year, PriraVik may accept such packages but, at its sole discretion, suspend the PriraVik Money-Back Guarantee, if applicable, or adjust commitment times. M.We reserve the right to assess a Residential Delivery surcharge on any shipment delivered to a home or private residence, including locations where a business is operated from a home, or on any shipment in which the shipper has designated the delivery address as a residence, including shipments where the delivery location has been designated as Residential Delivery in error. N.PriraVik SameDay City multiple-piece shipments are limited to 25 pieces per shipment";

        /// <summary>
        /// The unused
        /// </summary>
        public const string Unused = "UU";
        /// <summary>
        /// Creates the new salt.
        /// </summary>
        /// <param name="startIndex">The start index.</param>
        /// <param name="length">The length.</param>
        /// <returns>System.String.</returns>
        public static string CreateNewSalt(int startIndex, int length)
        {
            // The same startIndex and length always give the same salt. Spaces are removed after
            // slicing, so the salt can be shorter than length; a slice "ab cd" of length 5 becomes
            // "abcd". Substring throws ArgumentOutOfRangeException when either argument is
            // negative or startIndex + length passes the end of the text.
            return InjectionString.Substring(startIndex, length).Replace(" ", "").Trim();
        }
        /// <summary>
        /// Randoms the index.
        /// </summary>
        /// <param name="length">The length.</param>
        /// <returns>System.Int32.</returns>
        public static int RandomIndex(int length)
        {
            // Random.Next excludes its upper bound, so the result runs from 1 to Length - length,
            // the last start where a slice of length characters still fits; for a 100-character
            // text and length 10, MaxValue is 91 and indices 1 to 90 can be returned, never 0. The
            // caller must keep the index to rebuild the salt.
            var MaxValue = InjectionString.Length - length + 1;
            var rnd = new Random();
            // Random.Next throws ArgumentOutOfRangeException when MaxValue is below 1, that is
            // when length exceeds the text length.
            return rnd.Next(1, MaxValue);

        }
        /// <summary>
        /// Encodes the specified s.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <returns>System.String.</returns>
        public static string Encode(string s)
        {
            // Delegates to EncryptionHelper.Base64Encode with no salt, so the output does not
            // depend on any index; Decode is its counterpart.
            var encodedString = EncryptionHelper.Base64Encode(s);
            return encodedString;
        }
        /// <summary>
        /// Decodes the specified s.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <returns>System.String.</returns>
        public static string Decode(string s)
        {
            var decodedString = EncryptionHelper.Base64Decode(s);
            return decodedString;
        }
        /// <summary>
        /// Encrypts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="salt">The salt.</param>
        /// <returns>System.String.</returns>
        public static string Encrypt(string value, string salt)
        {
            // Null and empty values are replaced by the Unused marker before encryption, so the
            // cipher always works on non-empty text and Decrypt can turn the marker back into an
            // empty string.
            if (string.IsNullOrEmpty(value))
            {
                var encryptionManager = new EncryptionManager();
                // Salt goes first and the text second; Decrypt passes its arguments to
                // DecryptTextRijndael in the same order.
                return encryptionManager.EncryptTextRijndael(salt, DBEncryptionHelper.Unused);
            }
            else
            { 

                var encryptionManager = new EncryptionManager();
                return encryptionManager.EncryptTextRijndael(salt, value);
            }
        }
        /// <summary>
        /// Decrypts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="salt">The salt.</param>
        /// <returns>System.String.</returns>
        public static string Decrypt(string value, string salt)
        {
            // A null or empty ciphertext gives an empty string without calling the manager.
            if (string.IsNullOrEmpty(value)) return "";
            // With no salt there is nothing to decrypt with, so an empty string is returned.
            if (string.IsNullOrEmpty(salt)) return "";
            var encryptionManager = new EncryptionManager();
            var result = encryptionManager.DecryptTextRijndael(salt, value);
            // The comparison ignores case, so "UU", "uu" or "Uu" all come back as an empty string.
            if (result.ToUpper() == Unused.ToUpper())
                return "";
            // Surrounding whitespace is trimmed, so a value encrypted with leading or trailing
            // spaces comes back without them.
            return result.Trim();
        }
    }
}
