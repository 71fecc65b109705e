/*
 * Turns a text into a self-describing Base64 string and back again. CreateEncodedText picks a
 * random length and start offset, cuts a salt from InjectionString with CreateNewSalt, encrypts
 * the text with that salt, and puts both numbers in front, written as letters by IntAsString.
 * DecodeEncodedText takes the reverse path: it Base64-decodes, splits on the same two separators,
 * turns the letters back into numbers with StringAsint, rebuilds the same salt and decrypts.
 * Nothing else records the salt, so InjectionString, the digit-letter tables and the separators
 * must stay unchanged for stored values to decode. Failures in either direction give an empty
 * string, not an exception.
 */
using System;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Encryption;

namespace PriraVik.Client.Infrastructure.Services
{
    public static class StringEncryptionHelper
    {
        /// <summary>
        /// Every salt is cut from this text, so any change to it changes the salts of values
        /// already stored, and those values no longer decrypt.
        /// </summary>
        private const string InjectionString = "Perishables We are not liable for perishable articles unless packaged for a minimum transit time of at least 12 hours greater than our delivery commitment time for the shipment. Perishables coming from Hawaii to the continental U.S. must be packaged for additional transit time. Shipping perishable articles over a weekend or holiday is discouraged, and  packaging such shipments for longer transit times is required. We recommend that you ship perishable items via PriraVik First Overnight, PriraVik Priority Overnight, PriraVik First Overnight Freight or PriraVik 1Day Freight, and have your proposed packaging evaluated by PriraVik Packaging Design and Development."
            + "Information on how to submit your packaging for evaluation is available at priravik.com/packaging.Your failure to use proper packaging releases us from any liability for spoiled perishables that we would otherwise assume(see the Liabilities Not Assumed section). Pharmaceuticals You are responsible for complying with all applicable local, state and federal laws, regulations, ordinances and rules governing the shipment of pharmaceuticals."
            + "Packages containing pharmaceuticals must not have labels, markings or other written notice that a pharmaceutical is contained within."
            + "Select the Direct Signature Required Delivery Signature Option if you require PriraVik to obtain a signature from someone at the delivery address, or the Adult Signature Required Delivery Signature Option if you require an adult signature for delivery."
            + "See the Delivery Signature Options section for details."
            + "Pickup and Delivery A. We do not offer a restricted-delivery service and may deliver to someone other than the person or entity named as the recipient. We also may make an indirect delivery."
            + "Indirect delivery is a completed delivery to an address or location other than the address on the airbill and includes shipments delivered via Indirect Signature Required service. Packages cannot be delivered to P.O.boxes or P.O.box ZIP codes."
            + "Package addresses must include the complete street address and ZIP code of the recipient. B.If our first delivery attempt of a shipment to a non-residential address is unsuccessful, we may make two additional attempts on the following two consecutive business days. If a package still cannot be delivered, we may hold it for two additional business days and may research its status with the sender, recipient, or both, and receive further instruction. After that time, we will return it to the sender as undeliverable.C.Shipments to hotels, hospitals, government offices or installations, university campuses, or other facilities that utilize a mailroom or other central receiving area will be delivered to the central receiving area, unless otherwise authorized and approved by PriraVik.D.Any person scheduling a pickup other than the sender must provide a PriraVik account number in good credit standing; otherwise, the pickup must be scheduled by the sender.We require a minimum of two hours from the time the shipment(s) will be ready to make the pickup. (Contact PriraVik Customer Service for the specific lead times required.) Repeated pickup attempts without packages being ready may result in the cancellation of pickup privileges.E.Proof of pickup is available upon request.You must provide the pickup number or PriraVik tracking number(also known as the airbill number). We will not provide proof of pickup unless you provide this information.F.At our sole discretion, we may refuse to pick up or deliver a shipment(package or freight), or use alternative pickup or delivery arrangements, to maintain the safety of our employees and in cases in which we believe that our services may be used in violation of local, state or federal laws.G.Additional charges may apply for late-hours, weekend or holiday pickup and delivery. H.Pickup and delivery may not be available in all areas. I.A return pickup surcharge applies for PriraVik Print Return Label, PriraVik Email Return Label and PriraVik Express Billable Stamp shipments. J.In order to facilitate delivery or release of a shipment, PriraVik may, at its sole discretion, contact the recipient to obtain delivery instructions, or to notify them that a delivery is scheduled, that a delivery has been completed or that a shipment is available for pickup at a Hold at PriraVik Location facility. PriraVik may also accept requests for delivery options from a recipient using PriraVik Delivery Manager."
            + "K.At its discretion, PriraVik may not deliver or attempt delivery within the delivery commitment time of the service requested, if the shipper or recipient requested a later delivery or informed PriraVik that the recipient is closed during the delivery commitment time. In this situation, charges will be assessed based on the service initially selected by the shipper.The shipper or payor is responsible for communicating with the recipient regarding requested later delivery times and is responsible for knowing the days and times that the recipient location can accept PriraVik deliveries."
            + "L.If a shipper tenders packages that substantially exceed the number, type, size and/ or weight of packages tendered on average for the location by the shipper throughout the year, PriraVik may accept such packages but, at its sole discretion, suspend the PriraVik Money-Back Guarantee, if applicable, or adjust commitment times. M.We reserve the right to assess a Residential Delivery surcharge on any shipment delivered to a home or private residence, including locations where a business is operated from a home, or on any shipment in which the shipper has designated the delivery address as a residence, including shipments where the delivery location has been designated as Residential Delivery in error. N.PriraVik SameDay City multiple-piece shipments are limited to 25 pieces per shipment";


        /// <summary>
        /// Sentinel that Encrypt uses in place of a null or empty text, so there is always
        /// something to encrypt; Decrypt turns it back into an empty string.
        /// </summary>
        public const string Unused = "UU";

        /// <summary>
        /// Takes length characters starting at startIndex, then removes every space, so the salt is
        /// often shorter than length. The same arguments always give the same salt, which is what
        /// lets DecodeEncodedText rebuild it. Substring throws when the range runs past the end of
        /// the text.
        /// </summary>
        public static string CreateNewSalt(int startIndex, int length)
        {
            return InjectionString.Substring(startIndex, length).Replace(" ", "").Trim();
        }

        /// <summary>
        /// Random.Next excludes its upper bound, so the result runs from 1 to
        /// InjectionString.Length - length, and startIndex + length never passes the end. For
        /// example, a 500-character text and a length of 10 give stringMax 491 and an offset from 1
        /// to 490. Offset 0 is never picked.
        /// </summary>
        public static int RandomIndex(int length)
        {
            int stringMax = InjectionString.Length - length + 1;

            var rand = new Random();
            return rand.Next(1, stringMax);
        }

        /// <summary>
        /// Writes each decimal digit as a fixed letter, so 12 becomes "yd" and 123 becomes "ydF". A
        /// minus sign has no case in the switch and is dropped. StringAsint must keep the inverse
        /// table.
        /// </summary>
        private static string IntAsString(int j)
        {
            var retStr = "";
            string jStr = j.ToString();

            foreach (var ch in jStr)
            {
                switch (ch)
                {
                    case '0':
                        retStr += "A";
                        break;
                    case '2':
                        retStr += "d";
                        break;
                    case '3':
                        retStr += "F";
                        break;
                    case '4':
                        retStr += "I";
                        break;
                    case '5':
                        retStr += "k";
                        break;
                    case '6':
                        retStr += "M";
                        break;
                    case '7':
                        retStr += "l";
                        break;
                    case '8':
                        retStr += "Q";
                        break;
                    case '9':
                        retStr += "w";
                        break;
                    case '1':
                        retStr += "y";
                        break;
                }
            }

            return retStr;
        }

        /// <summary>
        /// Reverses IntAsString. The input is upper-cased first, which is why the cases test
        /// capitals even for letters IntAsString writes in lower case: "yd" is read as "YD" and
        /// gives 12. Characters outside the table are skipped, and when no digits remain TryParse
        /// fails and 0 is returned.
        /// </summary>
        private static int StringAsint(string noString)
        {
            var retStr = "";
            string upStr = noString.ToUpper().ToString();

            foreach (var ch in upStr)
            {
                switch (ch)
                {
                    case 'A':
                        retStr += "0";
                        break;
                    case 'D':
                        retStr += "2";
                        break;
                    case 'F':
                        retStr += "3";
                        break;
                    case 'I':
                        retStr += "4";
                        break;
                    case 'K':
                        retStr += "5";
                        break;
                    case 'M':
                        retStr += "6";
                        break;
                    case 'L':
                        retStr += "7";
                        break;
                    case 'Q':
                        retStr += "8";
                        break;
                    case 'W':
                        retStr += "9";
                        break;
                    case 'Y':
                        retStr += "1";
                        break;
                }
            }

            int i = 0;
            int.TryParse(retStr, out i);
            return i;
        }

        /// <summary>
        /// Expects the layout that CreateEncodedText builds: length letters, first separator,
        /// offset letters, second separator, then ciphertext, all Base64-encoded together.
        /// </summary>
        public static string DecodeEncodedText(string t)
        {
            try
            {
                if (String.IsNullOrEmpty(t))
                    return "";

                // The whole string must be decoded before the separators can be found, because the
                // encoder encoded header and ciphertext as one.
                string strValue = Decode(t);
                string sepSTR = @"![\😐\]!";
                string sepSTR2 = @"{}😹{}";

                int subStr = 0;
                int len = 0;

                // With fewer than two pieces here, or after the second split, no salt can be
                // rebuilt and the method falls through to the empty result.
                string[] splitStr = strValue.Split(new string[] { sepSTR }, StringSplitOptions.RemoveEmptyEntries);

                if (splitStr.Length > 1)
                {
                    len = StringAsint(splitStr[0]);
                    string[] splitStr2 = splitStr[1].Split(new string[] { sepSTR2 }, StringSplitOptions.RemoveEmptyEntries);
                    if (splitStr2.Length > 1)
                    {
                        subStr = StringAsint(splitStr2[0]);
                        // Uses the encoder's length and offset, so CreateNewSalt returns the same
                        // salt. A damaged offset makes Substring throw, and the catch turns that
                        // into an empty result.
                        string salt = CreateNewSalt(subStr, len);
                        return Decrypt(splitStr2[1], salt);
                    }
                }
            }
            catch (Exception)
            {
            }

            // Reached on malformed input or on any exception, so a failed decode and an empty
            // stored value both come back as an empty string.
            return "";
        }

        public static string CreateEncodedText(string text)
        {
            try
            {
                string sepSTR = @"![\😐\]!";
                string sepSTR2 = @"{}😹{}";

                var rand = new Random();

                // The length is drawn from 8 to 14, because the upper bound is exclusive.
                // RandomIndex then picks an offset that keeps the whole range inside
                // InjectionString.
                int len_rnd = rand.Next(8, 15);
                int subStr_rnd = RandomIndex(len_rnd);
                string encSTR = IntAsString(len_rnd);
                string encSTR2 = IntAsString(subStr_rnd);

                // Example: length 10 and offset 123 give "yA", the first separator, "ydF" and the
                // second separator; the ciphertext is appended next.
                string buildStr = encSTR + sepSTR + encSTR2 + sepSTR2;

                string salt = CreateNewSalt(subStr_rnd, len_rnd);

                string strEncText = Encrypt(text, salt);

                buildStr += strEncText;

                // Header and ciphertext are encoded as one string, which is the input
                // DecodeEncodedText decodes before it splits.
                return Encode(buildStr);
            }
            catch (Exception)
            {
                // Any failure while building or encrypting gives an empty string instead of
                // throwing.
                return "";
            }
        }

        public static string Encode(string s)
        {
            return EncryptionHelper.Base64Encode(s);
        }

        public static string Decode(string s)
        {
            return EncryptionHelper.Base64Decode(s);
        }

        /// <summary>
        /// The salt is passed to EncryptTextRijndael first and the text second, the same order
        /// Decrypt uses with DecryptTextRijndael.
        /// </summary>
        public static string Encrypt(string value, string salt)
        {
            // A null or empty value is encrypted as the Unused sentinel, so Decrypt can tell it
            // apart and return an empty string.
            if (String.IsNullOrEmpty(value))
            {
                var enc = new EncryptionManager();
                return enc.EncryptTextRijndael(salt, Unused);
            }
            else
            {
                var enc = new EncryptionManager();
                return enc.EncryptTextRijndael(salt, value);
            }
        }

        public static string Decrypt(string value, string salt)
        {
            // Null or empty ciphertext or salt returns an empty string without calling
            // EncryptionManager.
            if (String.IsNullOrEmpty(value))
                return "";
            if (String.IsNullOrEmpty(salt))
                return "";
            else
            {
                var enc = new EncryptionManager();
                string retString = enc.DecryptTextRijndael(salt, value);
                // The comparison ignores case, so the sentinel in any case reads as empty. Other
                // results are trimmed, so spaces at the start or end of the original text are not
                // kept.
                if (retString.ToUpper() == Unused.ToUpper())
                    return "";
                else
                    return retString.Trim();
            }
        }
    }
}
