/*
 * Packs a set of shipping special-service yes/no flags into a fixed-width text code, and reads
 * some of them back from such a code. WritebackString writes one "Y" or "N" for each of the
 * thirty-four flags in declaration order, then pads the result with "x". Load reads single
 * characters at fixed zero-based positions into thirteen of the flags. On reading, only an
 * uppercase or lowercase "y" counts as set, and a position past the end of the input counts as
 * clear.
 */
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PriraVik.Languages;
using System;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects;
using System.Windows;
using Unity;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable]
    public class SpecialServicesWritebackFlag
    {
        public bool DeliveryInstructions { get; set; }
        public bool SaturdayDelivery { get; set; }
        public bool NonStandardPackage { get; set; }
        public bool Alcohol { get; set; }
        public bool BrokerSelect { get; set; }
        public bool COD { get; set; }
        public bool DeliveryMessage { get; set; }
        public bool DryIce { get; set; }
        public bool EmailAlerts { get; set; }
        public bool HazardousMaterials { get; set; }
        public bool HoldAtLocation { get; set; }
        public bool ImporterOfRecord { get; set; }
        public bool PriorityAlert { get; set; }
        public bool PrintReturn { get; set; }
        public bool SQE { get; set; }
        public bool LithiumBattery { get; set; }
        public bool ORMD { get; set; }
        public bool HandlingCharges { get; set; }
        public bool DeclaredValue { get; set; }
        public bool SmartpostNonMachinable { get; set; }
        public bool PreassignedTrackingNumber { get; set; }
        public bool ElectronicTradeDocuments { get; set; }
        public bool IPD { get; set; }
        public bool PrintCommercialInvoice { get; set; }
        public bool PrintProformaInvoice { get; set; }
        public bool PrintCertificateOfOrigin { get; set; }
        public bool PrintShipmentDetail { get; set; }
        public bool PrintNaftaCOO { get; set; }
        public bool International { get; set; }
        public bool EmailLabels { get; set; }
        public bool CallTags { get; set; }
        public bool LTLPickup { get; set; }
        public bool FIMS { get; set; }
        public bool OneRate { get; set; }

        /// <summary>
        /// Each flag listed here is set from the character at the given zero-based index. For
        /// example, "NNY" makes DeliveryInstructions true, and because it is only three characters
        /// long, every later position reads as false. Flags not assigned here, such as BrokerSelect
        /// or OneRate, keep the value they had before the call.
        /// </summary>
        public void Load(string s) 
        {
            DeliveryInstructions = GetValue(s, 2); 
            SaturdayDelivery = GetValue(s, 3);
            NonStandardPackage = GetValue(s, 4);
            Alcohol = GetValue(s, 5);
            COD = GetValue(s, 7);
            DeliveryMessage = GetValue(s, 9);
            DryIce = GetValue(s, 10);
            HazardousMaterials = GetValue(s, 12);
            LithiumBattery = GetValue(s, 19);
            DeclaredValue = GetValue(s, 23);
            PrintCommercialInvoice = GetValue(s, 28);
            PrintShipmentDetail = GetValue(s, 31);
            International = GetValue(s, 33);
        } 
        private string GetString(string s, int index)
        {
            if(s.Length <= index) return "";
            else return s.Substring(index, 1).ToUpper();
        }
        /// <summary>
        /// Returns true only for "Y" or "y" at the index. An index at or past the end gives false,
        /// so a short or empty input clears the flag instead of throwing.
        /// </summary>
        private bool GetValue(string s, int index)
        {
            if(s.Length <= index) return false;
            else
            {
                string val = s.Substring(index, 1).ToUpper();
                if (val == "Y") return true;
                else return false;
            }
        }
        /// <summary>
        /// The string is passed by ref because appending creates a new string instance. The
        /// caller's variable must point to that new instance so the next flag is appended to the
        /// accumulated result.
        /// </summary>
        private void write(bool value, ref string s)
        {
            if (value) s = s + "Y";
            else s = s + "N";
        }
        /// <summary>
        /// Builds the code by appending one character per flag in property declaration order, so
        /// DeliveryInstructions lands at index 0 and OneRate at index 33.
        /// </summary>
        public string WritebackString()
        {
            string s = "";
           write (this.DeliveryInstructions ,ref s );
           write (this.SaturdayDelivery ,ref s );
           write (this.NonStandardPackage ,ref s );
           write (this.Alcohol ,ref s );
           write (this.BrokerSelect, ref s );
           write (this.COD ,ref s );
           write (this.DeliveryMessage ,ref s );
           write (this.DryIce ,ref s );
           write (this.EmailAlerts ,ref s );
           write (this.HazardousMaterials ,ref s );
           write (this.HoldAtLocation ,ref s );
           write (this.ImporterOfRecord ,ref s );
           write (this.PriorityAlert ,ref s );
           write (this.PrintReturn ,ref s );
           write (this.SQE ,ref s );
            write(this.LithiumBattery ,ref s );
            write(this.ORMD, ref s );
            write( this.HandlingCharges ,ref s );
            write( this.DeclaredValue ,ref s );
            write( this.SmartpostNonMachinable ,ref s );
            write(this.PreassignedTrackingNumber ,ref s);
           write (this.ElectronicTradeDocuments ,ref s );
            write(this.IPD ,ref s );
            write( this.PrintCommercialInvoice ,ref s );
            write( this.PrintProformaInvoice ,ref s );
            write( this.PrintCertificateOfOrigin ,ref s );
            write( this.PrintShipmentDetail ,ref s );
            write( this.PrintNaftaCOO ,ref s );
            write( this.International ,ref s );
            write( this.EmailLabels ,ref s );
            write( this.CallTags ,ref s);
            write( this.LTLPickup ,ref s );
            write( this.FIMS ,ref s );
            write(this.OneRate, ref s);
            while (s.Length < 50 ) s += "x";
            return s;
        }
    }
}
