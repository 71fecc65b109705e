/*
 * Defines a chargeable code for special handling, plus a static catalog of known codes. The
 * catalog property builds new SpecialHandlingCode objects on every read and returns them sorted by
 * number, so callers get independent objects they may change. Clone copies an existing code field
 * by field.
 */
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Beacon.BusinessObjects
{
    public class SpecialHandlingCode : ChargeableCode
    {
        public SpecialHandlingCode()
        {
        }

        /// <summary>
        /// Stores the name in the inherited Description member. DatabaseID and Selected keep their
        /// defaults.
        /// </summary>
        public SpecialHandlingCode(int number, string name)
        {
            Number = number;
            Description = name;
        }

        /// <summary>
        /// Copies the four inherited values into a new object, so setting Selected on the copy
        /// leaves the original untouched.
        /// </summary>
        public SpecialHandlingCode Clone()
        {
            var code = new SpecialHandlingCode();
            code.Description = Description;
            code.Number = Number;
            code.DatabaseID = DatabaseID;
            code.Selected = Selected;

            return code;
        }
    }

    public static class SpecialHanldingCodes
    {
        /// <summary>
        /// Each read allocates a fresh list, so a selection made on one returned list is not seen
        /// on the next read.
        /// </summary>
        public static List<SpecialHandlingCode> Codes
        {
            get
            {
                var codes = new List<SpecialHandlingCode>();

                codes.Add(new SpecialHandlingCode(1, "Hold At Location"));
                codes.Add(new SpecialHandlingCode(2, "Deliver Weekday"));
                codes.Add(new SpecialHandlingCode(31, "Saturday Hold At Location"));
                codes.Add(new SpecialHandlingCode(4, "Inaccessible Dangerous Goods"));
                codes.Add(new SpecialHandlingCode(5, "Electronic Signature Service"));
                codes.Add(new SpecialHandlingCode(6, "Dry Ice"));
                codes.Add(new SpecialHandlingCode(7, "Other Special Service"));
                codes.Add(new SpecialHandlingCode(10, "Direct Signature Required"));
                codes.Add(new SpecialHandlingCode(11, "Chargeable Code"));
                codes.Add(new SpecialHandlingCode(14, "Accessible Dangerous Goods"));
                codes.Add(new SpecialHandlingCode(25, "PriraVik Returns"));
                codes.Add(new SpecialHandlingCode(28, "Residential Delivery"));
                codes.Add(new SpecialHandlingCode(34, "InDirect Signature Required"));
                codes.Add(new SpecialHandlingCode(39, "Cut Flowers"));
                codes.Add(new SpecialHandlingCode(40, "Broker Select Option (BSO)"));
                codes.Add(new SpecialHandlingCode(61, "Lift Gate"));
                codes.Add(new SpecialHandlingCode(98, "Declared Value"));
                codes.Add(new SpecialHandlingCode(99, "Shipper Reference Number"));

                // Entries are added out of order; sorting ascending places 31 between 28 and 34,
                // so the result runs 1, 2, 4, 5 and on up to 99.
                return codes.OrderBy(k => k.Number).ToList();
            }
        }
    }
}
