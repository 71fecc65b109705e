/*
 * Wraps the business-object SpecialServices so the GUI holds its own instance. The copy
 * constructor takes each listed service property from a clone of the given object.
 * ForcePropertyNotification raises a change notification for each of those same property names, so
 * bindings re-read them after a bulk update. The two lists must stay in step: a property added to
 * one but not the other is either not copied or not refreshed.
 */
using System;
using System.Windows.Controls;

namespace PELVAVIO.Shipping.GUI.Models
{
    [Serializable]
    public class SpecialServices : PELVAVIO.Shipping.BusinessObjects.SpecialServices, ICloneable
    {
        /// <summary>
        /// Leaves every service at the base class's defaults.
        /// </summary>
        public SpecialServices()
        { }

        
        /// <summary>
        /// A null ss gives the same result as the parameterless constructor. Otherwise each value
        /// is read from ss.CloneObject() rather than from ss itself, and assigned through the
        /// inherited setters one by one.
        /// </summary>
        public SpecialServices(PELVAVIO.Shipping.BusinessObjects.SpecialServices ss)
        {
            if (ss != null)
            {
                // Reading from the clone means this instance never reads ss's properties directly;
                // whether nested objects end up shared depends on CloneObject.
                PELVAVIO.Shipping.BusinessObjects.SpecialServices newSS = ss.CloneObject();

                ATRDocumentation = newSS.ATRDocumentation;
                COD = newSS.COD;
                ConsolidatedClearance = newSS.ConsolidatedClearance;
                DeliveryTime = newSS.DeliveryTime;
                EmailAlerts = newSS.EmailAlerts;
                EnhancedSecurityProgram = newSS.EnhancedSecurityProgram;
                HazMat = newSS.HazMat;
                Insurance = newSS.Insurance;
                Priority = newSS.Priority;
                ReplacementT1 = newSS.ReplacementT1;
                SaturdayDelivery = newSS.SaturdayDelivery;
                SystemDelivery = newSS.SystemDelivery;
                SystemNetworkDelivery = newSS.SystemNetworkDelivery;
                TemporaryExport = newSS.TemporaryExport;
                EnhancedLiability = newSS.EnhancedLiability;
                ReturnShipment = newSS.ReturnShipment;
                Prearranged = newSS.Prearranged;
                SaturdayPickup = newSS.SaturdayPickup;
                BusinessToCustomer = newSS.BusinessToCustomer;
                PersonalDelivery = newSS.PersonalDelivery;
                CollectionByCustomer = newSS.CollectionByCustomer;
                SelfBroughtToDepot = newSS.SelfBroughtToDepot;
                LatePickup = newSS.LatePickup;
                HospitalExpress = newSS.HospitalExpress;
                TemperatureControlled = newSS.TemperatureControlled;
                PreferentialDelivery = newSS.PreferentialDelivery;
                PackingList = newSS.PackingList;
                NoDeliveryNeighbor = newSS.NoDeliveryNeighbor;
                HeldToPickup = newSS.HeldToPickup;
                PrePaid = newSS.PrePaid;
                OP2 = newSS.OP2;
                ProofOfDelivery = newSS.ProofOfDelivery;
                LGG = newSS.LGG;
                LHR = newSS.LHR;
                QAR = newSS.QAR;
                SYD = newSS.SYD;
                AMS = newSS.AMS;
                SpecialHandling = newSS.SpecialHandling;
                ClinicalTrialsNetwork = newSS.ClinicalTrialsNetwork;
                FormalClearance = newSS.FormalClearance;
                FiscalRepLGG = newSS.FiscalRepLGG;
                CAM = newSS.CAM;
                CHD = newSS.CHD;
                ReusableVICPackaging = newSS.ReusableVICPackaging;
                SametimeSwapLeg1 = newSS.SametimeSwapLeg1;
                DZ3 = newSS.DZ3;
                KG2 = newSS.KG2;
                QKL = newSS.QKL;
                DTA = newSS.DTA;
                CGN = newSS.CGN;
            }

        }

        /// <summary>
        /// Raises a change notification for each service property by name, in the same order as the
        /// copy constructor assigns them. The names are plain strings, so a misspelt or renamed
        /// property still compiles, but its bindings are not refreshed.
        /// </summary>
        public void ForcePropertyNotification()
        {
            OnPropertyChanged("ATRDocumentation");
            OnPropertyChanged("COD");
            OnPropertyChanged("ConsolidatedClearance");
            OnPropertyChanged("DeliveryTime");
            OnPropertyChanged("EmailAlerts");
            OnPropertyChanged("EnhancedSecurityProgram");
            OnPropertyChanged("HazMat");
            // HazMat carries its own notifications, so after announcing the property itself, the
            // method asks HazMat to raise its own, skipping this when HazMat is null.
            if(HazMat!=null)
                HazMat.PropertyNotification();
            OnPropertyChanged("Insurance");
            OnPropertyChanged("Priority");
            OnPropertyChanged("ReplacementT1");
            OnPropertyChanged("SaturdayDelivery");
            OnPropertyChanged("SystemDelivery");
            OnPropertyChanged("SystemNetworkDelivery");
            OnPropertyChanged("TemporaryExport");
            OnPropertyChanged("EnhancedLiability");
            OnPropertyChanged("ReturnShipment");
            OnPropertyChanged("Prearranged");
            OnPropertyChanged("SaturdayPickup");
            OnPropertyChanged("BusinessToCustomer");
            OnPropertyChanged("PersonalDelivery");
            OnPropertyChanged("CollectionByCustomer");
            OnPropertyChanged("SelfBroughtToDepot");
            OnPropertyChanged("LatePickup");
            OnPropertyChanged("HospitalExpress");
            OnPropertyChanged("TemperatureControlled");
            OnPropertyChanged("PreferentialDelivery");
            OnPropertyChanged("PackingList");
            OnPropertyChanged("NoDeliveryNeighbor");
            OnPropertyChanged("HeldToPickup");
            OnPropertyChanged("PrePaid");
            OnPropertyChanged("OP2");
            OnPropertyChanged("ProofOfDelivery");
            OnPropertyChanged("LGG");
            OnPropertyChanged("LHR");
            OnPropertyChanged("QAR");
            OnPropertyChanged("SYD");
            OnPropertyChanged("AMS");
            OnPropertyChanged("SpecialHandling");
            OnPropertyChanged("ClinicalTrialsNetwork");
            OnPropertyChanged("FormalClearance");
            OnPropertyChanged("FiscalRepLGG");
            OnPropertyChanged("CAM");
            OnPropertyChanged("CHD");
            OnPropertyChanged("ReusableVICPackaging");
            OnPropertyChanged("SametimeSwapLeg1");
            OnPropertyChanged("DZ3");
            OnPropertyChanged("KG2");
            OnPropertyChanged("QKL");
            OnPropertyChanged("DTA");
            OnPropertyChanged("CGN");
        }
    }
}
