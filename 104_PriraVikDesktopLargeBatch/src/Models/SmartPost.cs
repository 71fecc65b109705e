/*
 * Holds SmartPost options and converts them to and from one separator-joined string.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Desktop.LargeBatch.Models
{
    public class SmartPost
    {
        public SmartPost()
        {
            HubID = "";
            EndorsementType = PriraVik.BusinessObjects.Shipping.SmartPostEndorsementTypes.NONE;
        }

        [Description("Endorsement Type")]
        public PriraVik.BusinessObjects.Shipping.SmartPostEndorsementTypes EndorsementType { get; set; }
        [Description("Hub ID")]
        public string HubID { get; set; }
        /// <summary>
        /// Writes each field followed by the separator, so HubID "H1" with NONE becomes
        /// "H1⊄⊅NONE⊄⊅".
        /// </summary>
        public string Parse()
        {
            string s = "";
            s += HubID + "⊄⊅";
            s += EndorsementType.ToString() + "⊄⊅";
            return s;
        }
        /// <summary>
        /// Reading that string gives three segments: HubID takes the first, and EndorsementType
        /// changes only when the second names a valid member.
        /// </summary>
        public void Parse(string s)
        {
            string[] sa = s.Split(new string[] { "⊄⊅" }, StringSplitOptions.None);
            // Split always returns at least one element, so HubID is always set, to an empty
            // string for empty input.
            if (sa.Length >= 1) HubID = sa[0];
            if (sa.Length > 1)
            {
                PriraVik.BusinessObjects.Shipping.SmartPostEndorsementTypes pst = PriraVik.BusinessObjects.Shipping.SmartPostEndorsementTypes.NONE;
                if (Enum.TryParse<PriraVik.BusinessObjects.Shipping.SmartPostEndorsementTypes>(sa[1], out pst))
                {
                    EndorsementType = pst;
                }
            }
        }
    }
}
