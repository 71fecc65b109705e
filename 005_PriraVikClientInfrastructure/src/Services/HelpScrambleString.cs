/*
 * Builds salts from slices of a fixed block of text and runs encryption and decryption through
 * EncryptionManager. RandomIndex picks a start position that leaves room for a slice of the
 * requested length, and CreateNewSalt cuts that slice and strips its spaces, so callers use the
 * two together. Encrypt swaps a null or empty value for the marker Unused before encrypting, and
 * Decrypt turns that marker back into an empty string. Empty values therefore round-trip as empty
 * while still producing ciphertext. Encode and Decode only forward to EncryptionHelper.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using PriraVik.Encryption;

namespace PriraVik.Client.Infrastructure.Services
{
   internal static class HelpScrambleString
    {
       //Jsut a random string of text to be used as the base for a random substring selection.
        private const string InjectionString =

"Perishables We are not liable for perishable articles unless packaged for a minimum transit time of at least 12 hours greater than our delivery commitment time for the shipment. Perishables coming from Hawaii to the continental U.S. must be packaged for additional transit time. Shipping perishable articles over a weekend or holiday is discouraged, and  packaging such shipments for longer transit times is required. We recommend that you ship perishable items via PriraVik First Overnight, PriraVik Priority Overnight, PriraVik First Overnight Freight or PriraVik 1Day Freight, and have your proposed packaging evaluated by PriraVik Packaging Design and Development.Information on how to submit your packaging for evaluation is available at priravik.com/packaging.Your failure to use proper packaging releases us from any liability for spoiled perishables that we would otherwise assume(see the Liabilities Not Assumed section). Pharmaceuticals You are responsible for complying with all applicable local, state and federal laws, regulations, ordinances and rules governing the shipment of pharmaceuticals.Packages containing pharmaceuticals must not have labels, markings or other written notice that a pharmaceutical is contained within.Select the Direct Signature Required Delivery Signature Option if you require PriraVik to obtain a signature from someone at the delivery address, or the Adult Signature Required Delivery Signature Option if you require an adult signature for delivery.See the Delivery Signature Options section for details.Pickup and Delivery A. We do not offer a restricted-delivery service and may deliver to someone other than the person or entity named as the recipient. We also may make an indirect delivery.Indirect delivery is a completed delivery to an address or location other than the address on the airbill and includes shipments delivered via Indirect Signature Required service. Packages cannot be delivered to P.O.boxes or P.O.box ZIP codes.Package addresses must include the complete street address and ZIP code of the recipient. B.If our first delivery attempt of a shipment to a non-residential address is unsuccessful, we may make two additional attempts on the following two consecutive business days. If a package still cannot be delivered, we may hold it for two additional business days and may research its status with the sender, recipient, or both, and receive further instruction. After that time, we will return it to the sender as undeliverable.C.Shipments to hotels, hospitals, government offices or installations, university campuses, or other facilities that utilize a mailroom or other central receiving area will be delivered to the central receiving area, unless otherwise authorized and approved by PriraVik.D.Any person scheduling a pickup other than the sender must provide a PriraVik account number in good credit standing; otherwise, the pickup must be scheduled by the sender.We require a minimum of two hours from the time the shipment(s) will be ready to make the pickup. (Contact PriraVik Customer Service for the specific lead times required.) Repeated pickup attempts without packages being ready may result in the cancellation of pickup privileges.E.Proof of pickup is available upon request.You must provide the pickup number or PriraVik tracking number(also known as the airbill number). We will not provide proof of pickup unless you provide this information.F.At our sole discretion, we may refuse to pick up or deliver a shipment(package or freight), or use alternative pickup or delivery arrangements, to maintain the safety of our employees and in cases in which we believe that our services may be used in violation of local, state or federal laws.G.Additional charges may apply for late-hours, weekend or holiday pickup and delivery. H.Pickup and delivery may not be available in all areas. I.A return pickup surcharge applies for PriraVik Print Return Label, PriraVik Email Return Label and PriraVik Express Billable Stamp shipments. J.In order to facilitate delivery or release of a shipment, PriraVik may, at its sole discretion, contact the recipient to obtain delivery instructions, or to notify them that a delivery is scheduled, that a delivery has been completed or that a shipment is available for pickup at a Hold at PriraVik Location facility. PriraVik may also accept requests for delivery options from a recipient using PriraVik Delivery Manager.K.At its discretion, PriraVik may not deliver or attempt delivery within the delivery commitment time of the service requested, if the shipper or recipient requested a later delivery or informed PriraVik that the recipient is closed during the delivery commitment time. In this situation, charges will be assessed based on the service initially selected by the shipper.The shipper or payor is responsible for communicating with the recipient regarding requested later delivery times and is responsible for knowing the days and times that the recipient location can accept PriraVik deliveries.L.If a shipper tenders packages that substantially exceed the number, type, size and/ or weight of packages tendered on average for the location by the shipper throughout the year, PriraVik may accept such packages but, at its sole discretion, suspend the PriraVik Money-Back Guarantee, if applicable, or adjust commitment times. M.We reserve the right to assess a Residential Delivery surcharge on any shipment delivered to a home or private residence, including locations where a business is operated from a home, or on any shipment in which the shipper has designated the delivery address as a residence, including shipments where the delivery location has been designated as Residential Delivery in error. N.PriraVik SameDay City multiple-piece shipments are limited to 25 pieces per shipment";

        /// <summary>
        /// Marker encrypted in place of an empty value; Decrypt compares it without regard to case,
        /// so any decrypted value equal to 'uu' in any case also comes back as an empty string.
        /// </summary>
        public const string Unused = "UU";//This is used for encrypting empty strings

        /// <summary>
        /// Spaces are removed after slicing, so the salt can be shorter than length; for example, a
        /// slice 'ab cd' yields 'abcd'. Substring throws if startIndex plus length goes past the
        /// end of the text.
        /// </summary>
        public static string CreateNewSalt(int startIndex, int length)
        {
            return InjectionString.Substring(startIndex, length).Replace(" ", "").Trim();
        }

        public static int RandomIndex(int length)
        {
            int totalLength = InjectionString.Length;
            // Number of start positions where a slice of this length still fits; for a
            // 100-character text and length 10 it is 91.
            int preventOutOfRange = totalLength - length + 1;
            // A length longer than the text leaves no valid start, so the call fails with
            // ArgumentOutOfRangeException.
            if (preventOutOfRange < 1)
                throw new ArgumentOutOfRangeException("length");
            // With exactly one candidate position the random draw is skipped.
            if (preventOutOfRange == 1)
                return 1;

            // Four bytes from the cryptographic generator form an unsigned 32-bit value, which is
            // reduced below.
            byte[] bytes = new byte[4];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }
            // The value modulo preventOutOfRange - 1, plus one, gives a start from 1 to
            // preventOutOfRange - 1. With 91 positions that is 1 through 90, and 90 + 10 = 100
            // keeps the slice inside a 100-character text.
            return 1 + (int)(BitConverter.ToUInt32(bytes, 0) % (uint)(preventOutOfRange - 1));
        }

        public static string Encode(string s)
        {
            return Security.EncryptionHelper.Base64Encode(s);
        }

        public static string Decode(string s)
        {
            return Security.EncryptionHelper.Base64Decode(s);
        }

        /// <summary>
        /// This will encrypt the string passed in
        /// </summary>
        /// <param name="value">Value to encrypt</param>
        /// <param name="salt">Salt used to encrypt the string</param>
        /// <returns>Encrypted string</returns>
        public static string Encrypt(string value, string salt)
        {
            // Empty input is not an error: the Unused marker is encrypted with the same salt, so
            // the stored result is never an empty string and Decrypt can recognize it later.
            if (string.IsNullOrEmpty(value))//Don't encrypt empty strings, use the same salt for this
            {
                EncryptionManager encryptionManager = new EncryptionManager();
                return encryptionManager.EncryptTextRijndael(salt, Unused);
            }

            EncryptionManager manager = new EncryptionManager();
            // Salt and value are passed in that order; Decrypt must receive the same salt to
            // recover the text.
            return manager.EncryptTextRijndael(salt, value);
        }

        /// <summary>
        /// Decrypts the value using the current seed and the salt passed in
        /// </summary>
        /// <param name="value">Encrypted string</param>
        /// <param name="salt">Salt used to encrypt</param>
        /// <returns>Clear text</returns>
        public static string Decrypt(string value, string salt)
        {
            // An empty ciphertext decrypts to an empty string without calling the manager.
            if (string.IsNullOrEmpty(value))
                return "";

            // Without a salt no decryption is attempted and an empty string is returned, so
            // callers cannot tell a missing salt from an empty value.
            if (string.IsNullOrEmpty(salt))
                return "";//Return an empty string if there is no key available.

            EncryptionManager manager = new EncryptionManager();
            string retString = manager.DecryptTextRijndael(salt, value);

            // Recognizes the marker that Encrypt writes for empty input, matching it regardless of
            // case.
            if (retString.ToUpper() == Unused.ToUpper())//if we have decrypted an empty string, return an empty string
            {
                return "";
            }
            
            // Surrounding whitespace is trimmed from every other decrypted value.
            return retString.Trim();
        }

    }
}
