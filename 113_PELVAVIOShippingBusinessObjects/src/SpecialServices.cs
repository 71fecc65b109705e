/*
 * Holds one object for each optional shipping service a shipment can carry, fifty slots in all,
 * each behind a property whose setter stores the value and then calls OnPropertyChanged with that
 * property's name. The constructor fills every slot with a fresh instance. CloneObject copies
 * every slot and puts a fresh default in place of any null before cloning, so copies have no null
 * slots either. AppliedSpecialServices reads which slots are switched on and maps each to a
 * SpecialServiceTypes value, and AppliedSpecialServiceCodes turns that list into unique code
 * strings through ReflectionCopy. DisableNotAllowedOptions works the other way: it switches off
 * checked slots whose type is missing from a caller's allowed list, and it never switches anything
 * on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Models;
namespace PELVAVIO.Shipping.BusinessObjects
{
    /// <summary>
    /// Serializable marks the type for runtime serialization. XmlType places the type's XML name in
    /// the given namespace when XmlSerializer writes or reads it. XmlSerializer creates instances
    /// through the public parameterless constructor further down.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "BOSpecialServices")]
    public class SpecialServices : BaseModel, ICloneable
    {

        #region Special Service

        /// <summary>
        /// There are fifty backing fields, fifty clone lines and fifty constructor lines. A new
        /// service needs a field, a property, a clone line and a constructor line. If it should be
        /// reported or restricted, it also needs a branch in AppliedSpecialServices and a call in
        /// DisableNotAllowedOptions.
        /// </summary>
        private COD _COD;
        /// <summary>
        /// HazMat is handled apart from the other slots in both AppliedSpecialServices and
        /// DisableNotAllowedOptions. It contributes its own list of applied types, and it is
        /// checked by its HazardousType rather than through CheckBaseSpecial.
        /// </summary>
        private HazardousMaterials _HazMat;
        private Insurance _Insurance;
        private PrioritySpecialService _Priority;
        private EmailNotification _EmailAlerts;
        /// <summary>
        /// CheckBaseSpecial compares its argument with the object held in this field to pick the
        /// DELIVERY_BY rule. The DeliveryTime property must therefore keep reading and writing this
        /// exact field, or that rule stops firing.
        /// </summary>
        private DeliveryTime _DeliveryTime;
        private SaturdayDelivery _SaturdayDelivery;
        private SystemDelivery _SystemDelivery;
        private SystemNetworkDelivery _SystemNetworkDelivery;
        private EnhancedSecurityProgramme _EnhancedSecurityProgram;
        private ConsolidatedClearance _ConsolidatedClearance;
        private ATRDocumentation _ATRDocumentation;
        private ReplacementT1Document _ReplacementT1;
        private TemporaryExport _TemporaryExport;
        private EnhancedLiability _EnhancedLiability;
        private ReturnShipmentSpecialService _ReturnShipment;
        private PrearrangedSpecialService _Prearranged;
        private SaturdayPickupSpecialService _SaturdayPickup;
        private BusinessToCustomerSpecialService _BusinessToCustomer;
        private PersonalDeliverySpecialService _PersonalDelivery;
        private CollectionByCustomerSpecialService _CollectionByCustomer;
        private SelfBroughtToDepotSpecialService _SelfBroughtToDepot;
        private LatePickupSpecialService _LatePickup;
        private HospitalExpressSpecialService _HospitalExpress;
        private TemperatureControlledSpecialService _TemperatureControlled;
        private PreferentialDeliverySpecialService _PreferentialDelivery;
        private PackingListSpecialService _PackingList;
        private NoNeighborDeliverySpecialService _NoDeliveryNeighbor;
        private HeldToPickupSpecialService _HeldToPickup;
        private PrePaidSpecialService _PrePaid;
        private OP2SpecialService _OP2;
        private ProofOfDelivery _ProofOfDelivery;
        private PELVAVIO.Shipping.BusinessObjects.Models.DTASpecialService _DTA;
        private PELVAVIO.Shipping.BusinessObjects.Models.CGNSpecialService _CGN;
        private PELVAVIO.Shipping.BusinessObjects.Models.LGGSpecialService _LGG;
        private PELVAVIO.Shipping.BusinessObjects.Models.LHRSpecialService _LHR;
        private PELVAVIO.Shipping.BusinessObjects.Models.QARSpecialService _QAR;
        private PELVAVIO.Shipping.BusinessObjects.Models.SYDSpecialService _SYD;
        private PELVAVIO.Shipping.BusinessObjects.Models.AMSSpecialService _AMS;
        private PELVAVIO.Shipping.BusinessObjects.Models.SpecialHandlingSpecialService _SpecialHandling;
        private PELVAVIO.Shipping.BusinessObjects.Models.ClinicalTrialsNetworkSpecialService _ClinicalTrialsNetwork;
        private PELVAVIO.Shipping.BusinessObjects.Models.FormalClearanceSpecialService _FormalClearance;
        private PELVAVIO.Shipping.BusinessObjects.Models.FiscalRepLGGSpecialService _FiscalRepLGG;
        private PELVAVIO.Shipping.BusinessObjects.Models.CAMSpecialService _CAM;
        private PELVAVIO.Shipping.BusinessObjects.Models.CHDSpecialService _CHD;
        private PELVAVIO.Shipping.BusinessObjects.Models.SametimeSwapLeg1SpecialService _SametimeSwapLeg1;
        private PELVAVIO.Shipping.BusinessObjects.Models.ReusableVICPackaging _ReusableVICPackaging;
        private PELVAVIO.Shipping.BusinessObjects.Models.DZ3SpecialService _DZ3;
        private PELVAVIO.Shipping.BusinessObjects.Models.KG2SpecialService _KG2;
        private PELVAVIO.Shipping.BusinessObjects.Models.QKLSpecialService _QKL;


        /// <summary>
        /// The Description attribute supplies display text that can be read through reflection or
        /// TypeDescriptor. The setter stores the value without comparing it with the old one, so
        /// even assigning the same instance again calls OnPropertyChanged.
        /// </summary>
        [System.ComponentModel.Description("Proof of Delivery")]
        public ProofOfDelivery ProofOfDelivery
        {
            get { return _ProofOfDelivery; }
            set
            {
                _ProofOfDelivery = value;
                OnPropertyChanged("ProofOfDelivery");
            }
        }
        /// <summary>
        /// Like every setter here, this one accepts and stores null. AppliedSpecialServices then
        /// treats a null slot as switched off through ValidAndEnabled, and CheckBaseSpecial skips
        /// it when options are restricted.
        /// </summary>
        [System.ComponentModel.Description("OP2")]
      public OP2SpecialService OP2
        {
            get { return _OP2; }
            set
            {
                _OP2 = value;
                OnPropertyChanged("OP2");
            }
        }
        [System.ComponentModel.Description("Pre Paid")]
        public PrePaidSpecialService PrePaid
        {
            get { return _PrePaid; }
            set
            {
                _PrePaid = value;
                OnPropertyChanged("PrePaid");
            }
        }
        [System.ComponentModel.Description("Held To Pickup")]
        public HeldToPickupSpecialService HeldToPickup
        {
            get { return _HeldToPickup; }
            set
            {
                _HeldToPickup = value;
                OnPropertyChanged("HeldToPickup");
            }
        }
        [System.ComponentModel.Description("No Delivery Neighbor")]
        public NoNeighborDeliverySpecialService NoDeliveryNeighbor
        {
            get { return _NoDeliveryNeighbor; }
            set
            {
                _NoDeliveryNeighbor = value;
                OnPropertyChanged("NoDeliveryNeighbor");
            }
        }
        [System.ComponentModel.Description("Packing List")]
        public PackingListSpecialService PackingList
        {
            get { return _PackingList; }
            set
            {
                _PackingList = value;
                OnPropertyChanged("PackingList");
            }
        }
        [System.ComponentModel.Description("Preferential Delivery")]
        public PreferentialDeliverySpecialService PreferentialDelivery
        {
            get { return _PreferentialDelivery; }
            set
            {
                _PreferentialDelivery = value;
                OnPropertyChanged("PreferentialDelivery");
            }
        }
        /// <summary>
        /// The setter only stores and notifies. Whether this service counts as applied depends
        /// solely on its own Enabled flag, read later by ValidAndEnabled.
        /// </summary>
        [System.ComponentModel.Description("Temperature Controlled")]
        public TemperatureControlledSpecialService TemperatureControlled
        {
            get { return _TemperatureControlled; }
            set
            {
                _TemperatureControlled = value;
                OnPropertyChanged("TemperatureControlled");
            }
        }
        [System.ComponentModel.Description("Hospital Express")]
        public HospitalExpressSpecialService HospitalExpress
        {
            get { return _HospitalExpress; }
            set
            {
                _HospitalExpress = value;
                OnPropertyChanged("HospitalExpress");
            }
        }
        [System.ComponentModel.Description("Late Pickup")]
        public LatePickupSpecialService LatePickup
        {
            get { return _LatePickup; }
            set
            {
                _LatePickup = value;
                OnPropertyChanged("LatePickup");
            }
        }
        [System.ComponentModel.Description("Self Brought To Depot")]
        public SelfBroughtToDepotSpecialService SelfBroughtToDepot
        {
            get { return _SelfBroughtToDepot; }
            set
            {
                _SelfBroughtToDepot = value;
                OnPropertyChanged("SelfBroughtToDepot");
            }
        }
        [System.ComponentModel.Description("Collection By Customer")]
        public CollectionByCustomerSpecialService CollectionByCustomer
        {
            get { return _CollectionByCustomer; }
            set
            {
                _CollectionByCustomer = value;
                OnPropertyChanged("CollectionByCustomer");
            }
        }
        [System.ComponentModel.Description("Personal Delivery")]
        public PersonalDeliverySpecialService PersonalDelivery
        {
            get { return _PersonalDelivery; }
            set
            {
                _PersonalDelivery = value;
                OnPropertyChanged("PersonalDelivery");
            }
        }
        [System.ComponentModel.Description("Business To Customer")]
        public BusinessToCustomerSpecialService BusinessToCustomer
        {
            get { return _BusinessToCustomer; }
            set
            {
                _BusinessToCustomer = value;
                OnPropertyChanged("BusinessToCustomer");
            }
        }
        [System.ComponentModel.Description("Saturday Pickup")]
        public SaturdayPickupSpecialService SaturdayPickup
        {
            get { return _SaturdayPickup; }
            set
            {
                _SaturdayPickup = value;
                OnPropertyChanged("SaturdayPickup");
            }
        }
        [System.ComponentModel.Description("Prearranged")]
        public PrearrangedSpecialService Prearranged
        {
            get { return _Prearranged; }
            set
            {
                _Prearranged = value;
                OnPropertyChanged("Prearranged");
            }
        }
        /// <summary>
        /// This slot is reported and restricted through the shared helpers ValidAndEnabled and
        /// CheckBaseSpecial, so its type must derive from BaseSpecialService.
        /// </summary>
        [System.ComponentModel.Description("Return Shipment")]
        public ReturnShipmentSpecialService ReturnShipment
        {
            get { return _ReturnShipment; }
            set
            {
                _ReturnShipment = value;
                OnPropertyChanged("ReturnShipment");
            }
        }
        [System.ComponentModel.Description("Enhanced Liability")]
        public EnhancedLiability EnhancedLiability
        {
            get { return _EnhancedLiability; }
            set
            {
                _EnhancedLiability = value;
                OnPropertyChanged("EnhancedLiability");
            }
        }
        [System.ComponentModel.Description("Temporary Export")]
        public TemporaryExport TemporaryExport
        {
            get { return _TemporaryExport; }
            set
            {
                _TemporaryExport = value;
                OnPropertyChanged("TemporaryExport");
            }
        }
        [System.ComponentModel.Description("Replacement T1")]
        public ReplacementT1Document ReplacementT1
        {
            get { return _ReplacementT1; }
            set
            {
                _ReplacementT1 = value;
                OnPropertyChanged("ReplacementT1");
            }
        }
        /// <summary>
        /// The Description text here is Satellite Clearance, so text read from the attribute
        /// differs from the property name ATRDocumentation.
        /// </summary>
        [System.ComponentModel.Description("Satellite Clearance")]
        public ATRDocumentation ATRDocumentation
        {
            get { return _ATRDocumentation; }
            set
            {
                _ATRDocumentation = value;
                OnPropertyChanged("ATRDocumentation");
            }
        }
        [System.ComponentModel.Description("Consolidated Clearance")]
        public ConsolidatedClearance ConsolidatedClearance
        {
            get { return _ConsolidatedClearance; }
            set
            {
                _ConsolidatedClearance = value;
                OnPropertyChanged("ConsolidatedClearance");
            }
        }
        /// <summary>
        /// The property name ends in Program and its type ends in Programme. Code that creates this
        /// slot, as the constructor and CloneObject do, must use the type name
        /// EnhancedSecurityProgramme.
        /// </summary>
        [System.ComponentModel.Description("Enhanced Secuirty Program")]
        public EnhancedSecurityProgramme EnhancedSecurityProgram
        {
            get { return _EnhancedSecurityProgram; }
            set
            {
                _EnhancedSecurityProgram = value;
                OnPropertyChanged("EnhancedSecurityProgram");
            }
        }
        [System.ComponentModel.Description("System Network Delivery")]
        public SystemNetworkDelivery SystemNetworkDelivery
        {
            get { return _SystemNetworkDelivery; }
            set
            {
                _SystemNetworkDelivery = value;
                OnPropertyChanged("SystemNetworkDelivery");
            }
        }
        [System.ComponentModel.Description("System Delivery")]
        public SystemDelivery SystemDelivery
        {
            get { return _SystemDelivery; }
            set
            {
                _SystemDelivery = value;
                OnPropertyChanged("SystemDelivery");
            }
        }
        /// <summary>
        /// This setter is written on one line but behaves exactly like the multi-line setters
        /// above: it stores the value, then notifies.
        /// </summary>
        [System.ComponentModel.Description("Saturday Delivery")]
        public SaturdayDelivery SaturdayDelivery
        {
            get { return _SaturdayDelivery; }
            set { _SaturdayDelivery = value; OnPropertyChanged("SaturdayDelivery"); }
        }

        /// <summary>
        /// Two rules set this slot apart. Its reported value comes from its
        /// SpecialServiceDeliveryTime, not from a fixed enum member. The allowed-options check
        /// looks for any DELIVERY_BY name instead of the slot's OptionType.
        /// </summary>
        [System.ComponentModel.Description("Delivery Time")]
        public DeliveryTime DeliveryTime
        {
            get { return _DeliveryTime; }
            set { _DeliveryTime = value; OnPropertyChanged("DeliveryTime"); }
        }
        /// <summary>
        /// DTA and CGN carry no Description attribute. Both AppliedSpecialServices and
        /// DisableNotAllowedOptions handle these two slots last.
        /// </summary>
        public PELVAVIO.Shipping.BusinessObjects.Models.DTASpecialService DTA
        {
            get { return _DTA; }
            set { _DTA = value; OnPropertyChanged("DTA"); }
        }
        public PELVAVIO.Shipping.BusinessObjects.Models.CGNSpecialService CGN
        {
            get { return _CGN; }
            set { _CGN = value; OnPropertyChanged("CGN"); }
        }
        /// <summary>
        /// LGG and FiscalRepLGG further down are separate slots with separate types and separate
        /// reported values. In this class, switching one on does not affect the other.
        /// </summary>
        [System.ComponentModel.Description("LGG")]
        public PELVAVIO.Shipping.BusinessObjects.Models.LGGSpecialService LGG
        {
            get { return _LGG; }
            set { _LGG = value; OnPropertyChanged("LGG"); }
        }
        [System.ComponentModel.Description("LHR")]
        public PELVAVIO.Shipping.BusinessObjects.Models.LHRSpecialService LHR
        {
            get { return _LHR; }
            set { _LHR = value; OnPropertyChanged("LHR"); }
        }
        [System.ComponentModel.Description("QAR")]
        public PELVAVIO.Shipping.BusinessObjects.Models.QARSpecialService QAR
        {
            get { return _QAR; }
            set { _QAR = value; OnPropertyChanged("QAR"); }
        }
        [System.ComponentModel.Description("SYD")]
        public PELVAVIO.Shipping.BusinessObjects.Models.SYDSpecialService SYD
        {
            get { return _SYD; }
            set { _SYD = value; OnPropertyChanged("SYD"); }
        }
        [System.ComponentModel.Description("AMS")]
        public PELVAVIO.Shipping.BusinessObjects.Models.AMSSpecialService AMS
        {
            get { return _AMS; }
            set { _AMS = value; OnPropertyChanged("AMS"); }
        }
        [System.ComponentModel.Description("Special Handling")]
        public PELVAVIO.Shipping.BusinessObjects.Models.SpecialHandlingSpecialService SpecialHandling
        {
            get { return _SpecialHandling; }
            set { _SpecialHandling = value; OnPropertyChanged("SpecialHandling"); }
        }
        [System.ComponentModel.Description("Clinical Trials Network")]
        public PELVAVIO.Shipping.BusinessObjects.Models.ClinicalTrialsNetworkSpecialService ClinicalTrialsNetwork
        {
            get { return _ClinicalTrialsNetwork; }
            set { _ClinicalTrialsNetwork = value; OnPropertyChanged("ClinicalTrialsNetwork"); }
        }
        [System.ComponentModel.Description("Formal Clearance")]
        public PELVAVIO.Shipping.BusinessObjects.Models.FormalClearanceSpecialService FormalClearance
        {
            get { return _FormalClearance; }
            set { _FormalClearance = value; OnPropertyChanged("FormalClearance"); }
        }
        [System.ComponentModel.Description("Fiscal Rep LGG")]
        public PELVAVIO.Shipping.BusinessObjects.Models.FiscalRepLGGSpecialService FiscalRepLGG
        {
            get { return _FiscalRepLGG; }
            set { _FiscalRepLGG = value; OnPropertyChanged("FiscalRepLGG"); }
        }
        /// <summary>
        /// The Description here reads Controlled, and the one on CHD below reads Chilled. The
        /// property names themselves carry only the codes.
        /// </summary>
        [System.ComponentModel.Description("Controlled")]
        public PELVAVIO.Shipping.BusinessObjects.Models.CAMSpecialService CAM
        {
            get { return _CAM; }
            set { _CAM = value; OnPropertyChanged("CAM"); }
        }
        [System.ComponentModel.Description("Chilled")]
        public PELVAVIO.Shipping.BusinessObjects.Models.CHDSpecialService CHD
        {
            get { return _CHD; }
            set { _CHD = value; OnPropertyChanged("CHD"); }
        }
        [System.ComponentModel.Description("Sametime Swap Leg1")]
        public PELVAVIO.Shipping.BusinessObjects.Models.SametimeSwapLeg1SpecialService SametimeSwapLeg1
        {
            get { return _SametimeSwapLeg1; }
            set { _SametimeSwapLeg1 = value; OnPropertyChanged("SametimeSwapLeg1"); }
        }
        /// <summary>
        /// This type lacks the SpecialService suffix that its neighbours use. It is still passed to
        /// ValidAndEnabled and CheckBaseSpecial like them, so it derives from BaseSpecialService.
        /// </summary>
        [System.ComponentModel.Description("Reusable VIC Packaging")]
        public PELVAVIO.Shipping.BusinessObjects.Models.ReusableVICPackaging ReusableVICPackaging
        {
            get { return _ReusableVICPackaging; }
            set { _ReusableVICPackaging = value; OnPropertyChanged("ReusableVICPackaging"); }
        }
        /// <summary>
        /// DZ3, KG2 and QKL are reported by AppliedSpecialServices but are not passed to
        /// CheckBaseSpecial. An allowed-options list therefore leaves their Enabled flags as they
        /// are.
        /// </summary>
        public PELVAVIO.Shipping.BusinessObjects.Models.DZ3SpecialService DZ3
        {
            get { return _DZ3; }
            set { _DZ3 = value; OnPropertyChanged("DZ3"); }
        }
       public PELVAVIO.Shipping.BusinessObjects.Models.KG2SpecialService KG2
        {
            get { return _KG2; }
            set { _KG2 = value; OnPropertyChanged("KG2"); }
        }
       public PELVAVIO.Shipping.BusinessObjects.Models.QKLSpecialService QKL
        {
            get { return _QKL; }
            set { _QKL = value; OnPropertyChanged("QKL"); }
        }
       #endregion
        
        /// <summary>
        /// Satisfies ICloneable by returning the typed copy as object. Callers that want a
        /// SpecialServices can call CloneObject directly and avoid a cast.
        /// </summary>
        public object Clone()
        {
            return CloneObject();
        }
        /// <summary>
        /// Copies this instance by passing itself to the one-argument overload.
        /// </summary>
        public SpecialServices CloneObject()
        {
            return CloneObject(this);
        }

        /// <summary>
        /// The copy is built from k, not from this, so any instance can clone another. A null k is
        /// replaced by a newly constructed SpecialServices, so the result is a copy of the defaults
        /// rather than an exception.
        /// </summary>
        public SpecialServices CloneObject(SpecialServices k)
        {
            if (k == null) k = new SpecialServices();
            // The constructor already fills ret's slots with fresh defaults, and the fifty
            // assignments below replace them. Each assignment calls OnPropertyChanged on ret,
            // never on k.
            var ret = new SpecialServices();

            // Because of the ?? substitution, a null slot in k comes out as a clone of a new
            // default object, never as null. For example, if k.COD is null, ret.COD becomes new
            // COD().CloneObject(). How deep each copy goes is decided by that type's CloneObject.
            ret.COD = (k.COD ?? new COD()).CloneObject();
            ret.HazMat = (k.HazMat ?? new HazardousMaterials()).CloneObject();
            ret.DeliveryTime = (k.DeliveryTime ?? new DeliveryTime()).CloneObject();
            ret.EmailAlerts = (k.EmailAlerts ?? new EmailNotification()).CloneObject();
            ret.Insurance = (k.Insurance ?? new Insurance()).CloneObject();
            ret.Priority = (k.Priority ?? new PrioritySpecialService()).CloneObject();
            ret.SaturdayDelivery = (k.SaturdayDelivery ?? new SaturdayDelivery()).CloneObject();
            ret.SystemDelivery = (k.SystemDelivery ?? new SystemDelivery()).CloneObject();
            ret.SystemNetworkDelivery = (k.SystemNetworkDelivery ?? new SystemNetworkDelivery()).CloneObject();
            ret.EnhancedSecurityProgram = (k.EnhancedSecurityProgram ?? new EnhancedSecurityProgramme()).CloneObject();
            ret.ConsolidatedClearance = (k.ConsolidatedClearance ?? new ConsolidatedClearance()).CloneObject();
            ret.ATRDocumentation = (k.ATRDocumentation ?? new ATRDocumentation()).CloneObject();
            ret.ReplacementT1 = (k.ReplacementT1 ?? new ReplacementT1Document()).CloneObject();
            ret.TemporaryExport = (k.TemporaryExport ?? new TemporaryExport()).CloneObject();
            ret.EnhancedLiability = (k.EnhancedLiability ?? new EnhancedLiability()).CloneObject();
            ret.ReturnShipment = (k.ReturnShipment ?? new ReturnShipmentSpecialService()).CloneObject();
            ret.Prearranged = (k.Prearranged ?? new PrearrangedSpecialService()).CloneObject();
            ret.SaturdayPickup = (k.SaturdayPickup ?? new SaturdayPickupSpecialService()).CloneObject();
            ret.BusinessToCustomer = (k.BusinessToCustomer ?? new BusinessToCustomerSpecialService()).CloneObject();
            ret.PersonalDelivery = (k.PersonalDelivery ?? new PersonalDeliverySpecialService()).CloneObject();
            ret.CollectionByCustomer = (k.CollectionByCustomer ?? new CollectionByCustomerSpecialService()).CloneObject();
            ret.SelfBroughtToDepot = (k.SelfBroughtToDepot ?? new SelfBroughtToDepotSpecialService()).CloneObject();
            ret.LatePickup = (k.LatePickup ?? new LatePickupSpecialService()).CloneObject();
            ret.HospitalExpress = (k.HospitalExpress ?? new HospitalExpressSpecialService()).CloneObject();
            ret.TemperatureControlled = (k.TemperatureControlled ?? new TemperatureControlledSpecialService()).CloneObject();
            ret.PreferentialDelivery = (k.PreferentialDelivery ?? new PreferentialDeliverySpecialService()).CloneObject();
            ret.PackingList = (k.PackingList ?? new PackingListSpecialService()).CloneObject();
            ret.NoDeliveryNeighbor = (k.NoDeliveryNeighbor ?? new NoNeighborDeliverySpecialService()).CloneObject();
            ret.HeldToPickup = (k.HeldToPickup ?? new HeldToPickupSpecialService()).CloneObject();
            ret.PrePaid = (k.PrePaid ?? new PrePaidSpecialService()).CloneObject();
            ret.OP2 = (k.OP2 ?? new OP2SpecialService()).CloneObject();
            ret.ProofOfDelivery = (k.ProofOfDelivery ?? new ProofOfDelivery()).CloneObject();
            // Each slot is set only from its own source slot, so the order of these assignments
            // has no effect on the result.
            ret.LGG = (k.LGG ?? new PELVAVIO.Shipping.BusinessObjects.Models.LGGSpecialService()).CloneObject();
            ret.LHR = (k.LHR ?? new PELVAVIO.Shipping.BusinessObjects.Models.LHRSpecialService()).CloneObject();
            ret.QAR = (k.QAR ?? new PELVAVIO.Shipping.BusinessObjects.Models.QARSpecialService()).CloneObject();
            ret.SYD = (k.SYD ?? new PELVAVIO.Shipping.BusinessObjects.Models.SYDSpecialService()).CloneObject();
            ret.AMS = (k.AMS ?? new PELVAVIO.Shipping.BusinessObjects.Models.AMSSpecialService()).CloneObject();
            ret.SpecialHandling = (k.SpecialHandling ?? new PELVAVIO.Shipping.BusinessObjects.Models.SpecialHandlingSpecialService()).CloneObject();
            ret.ClinicalTrialsNetwork = (k.ClinicalTrialsNetwork ?? new PELVAVIO.Shipping.BusinessObjects.Models.ClinicalTrialsNetworkSpecialService()).CloneObject();
            ret.FormalClearance = (k.FormalClearance ?? new PELVAVIO.Shipping.BusinessObjects.Models.FormalClearanceSpecialService()).CloneObject();
            ret.FiscalRepLGG = (k.FiscalRepLGG ?? new PELVAVIO.Shipping.BusinessObjects.Models.FiscalRepLGGSpecialService()).CloneObject();
            ret.CAM = (k.CAM ?? new PELVAVIO.Shipping.BusinessObjects.Models.CAMSpecialService()).CloneObject();
            ret.CHD = (k.CHD ?? new PELVAVIO.Shipping.BusinessObjects.Models.CHDSpecialService()).CloneObject();
            ret.ReusableVICPackaging = (k.ReusableVICPackaging ?? new PELVAVIO.Shipping.BusinessObjects.Models.ReusableVICPackaging()).CloneObject();
            ret.SametimeSwapLeg1 = (k.SametimeSwapLeg1 ?? new PELVAVIO.Shipping.BusinessObjects.Models.SametimeSwapLeg1SpecialService()).CloneObject();
            ret.DZ3 = (k.DZ3 ?? new PELVAVIO.Shipping.BusinessObjects.Models.DZ3SpecialService()).CloneObject();
            ret.KG2 = (k.KG2 ?? new PELVAVIO.Shipping.BusinessObjects.Models.KG2SpecialService()).CloneObject();
            ret.QKL = (k.QKL ?? new PELVAVIO.Shipping.BusinessObjects.Models.QKLSpecialService()).CloneObject();
            ret.DTA = (k.DTA ?? new PELVAVIO.Shipping.BusinessObjects.Models.DTASpecialService()).CloneObject();
            ret.CGN = (k.CGN ?? new PELVAVIO.Shipping.BusinessObjects.Models.CGNSpecialService()).CloneObject();
            return ret;
        }

        /// <summary>
        /// The list is built anew on every get. Changes to the returned list do not touch this
        /// object, and each read rescans the slots. Entries appear in the order of the checks
        /// below, not in enum order, and no step removes repeats.
        /// </summary>
        public List<SpecialServiceTypes> AppliedSpecialServices
        {
            get
            {
                List<SpecialServiceTypes> ret = new List<SpecialServiceTypes>();
                // The early checks test null and Enabled inline, which is the same test that
                // ValidAndEnabled performs for the later slots.
                if (this.COD != null && this.COD.Enabled) ret.Add(SpecialServiceTypes.PELVAVIO_COD);
                // DeliveryTime maps by name: the ToString of SpecialServiceDeliveryTime must equal
                // a SpecialServiceTypes member name. Otherwise Enum.Parse throws ArgumentException
                // and the whole getter fails, which also breaks AppliedSpecialServiceCodes.
                if (this.DeliveryTime != null && this.DeliveryTime.Enabled) ret.Add((SpecialServiceTypes)Enum.Parse(typeof(SpecialServiceTypes), this.DeliveryTime.SpecialServiceDeliveryTime.ToString()));
                if (this.Insurance != null && this.Insurance.Enabled) ret.Add(SpecialServiceTypes.PELVAVIO_INSURANCE);
                if (Priority != null && Priority.Enabled) ret.Add(SpecialServiceTypes.PELVAVIO_Priority);
                
                // Dry ice is reported from HazMat.DryIce alone, without checking HazMat.Enabled,
                // so it can appear while HazMat itself is off. It is added here, ahead of the
                // HazMat list appended further down.
                if (HazMat != null && HazMat.DryIce != null && HazMat.DryIce.Enabled) ret.Add(SpecialServiceTypes.PELVAVIO_DRY_ICE);
                if (this.SaturdayDelivery != null && this.SaturdayDelivery.Enabled) ret.Add(SpecialServiceTypes.PELVAVIO_SATURDAY_DELIVERY);
                if (this.SystemDelivery != null && this.SystemDelivery.Enabled) ret.Add(SpecialServiceTypes.PELVAVIO_SYSTEM);
                if (this.SystemNetworkDelivery != null && this.SystemNetworkDelivery.Enabled) ret.Add(SpecialServiceTypes.PELVAVIO_SYSTEM_NETWORK_DELIVERY);
                if (EnhancedSecurityProgram != null && EnhancedSecurityProgram.Enabled) ret.Add(SpecialServiceTypes.PELVAVIO_ENHANCED_SECURITY_PROGRAM);
                if (this.ConsolidatedClearance != null && this.ConsolidatedClearance.Enabled) ret.Add(SpecialServiceTypes.PELVAVIO_CONSOLIDATED_CLEARANCE);
                if (this.ATRDocumentation != null && this.ATRDocumentation.Enabled) ret.Add(SpecialServiceTypes.PELVAVIO_ATR_DOCUMENTATION);
                if (ReplacementT1 != null && ReplacementT1.Enabled) ret.Add(SpecialServiceTypes.PELVAVIO_REPLACEMENT_T1_DOCUMENT);
                if (this.TemporaryExport != null && this.TemporaryExport.Enabled) ret.Add(SpecialServiceTypes.PELVAVIO_TEMPORARY_EXPORT);
                if (this.EnhancedLiability != null && this.EnhancedLiability.Enabled) ret.Add(SpecialServiceTypes.PELVAVIO_ENHANCED_LIABILITY);

                // From here on, each slot goes through ValidAndEnabled, so a null slot adds
                // nothing instead of throwing.
                if (ValidAndEnabled(ReturnShipment))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_RETURN_SHIPMENT);
                }

                if (ValidAndEnabled(Prearranged))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_PREARRANGED_DELIVERY);
                }

                if (ValidAndEnabled(SaturdayPickup))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_SATURDAY_PICKUP);
                }

                if (ValidAndEnabled(BusinessToCustomer))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_BUSINESS_TO_CUSTOMER);
                }

                if (ValidAndEnabled(PersonalDelivery))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_PERSONAL_DELIVERY);
                }

                if (ValidAndEnabled(CollectionByCustomer))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_COLLECTION_BY_CUSTOMER);
                }

                if (ValidAndEnabled(SelfBroughtToDepot))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_SELF_BROUGHT_TO_DEPOT);
                }

                if (ValidAndEnabled(LatePickup))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_LATE_PICKUP);
                }


                if (ValidAndEnabled(HospitalExpress))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_HOSPITAL_EXPRESS);
                }

                if (ValidAndEnabled(TemperatureControlled))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_TEMPERATURE_CONTROLLED);
                }

                if (ValidAndEnabled(PreferentialDelivery))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_PREFERENTIAL_DELIVERY);
                }

                if (ValidAndEnabled(PackingList))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_PACKING_LIST);
                }

                if (ValidAndEnabled(NoDeliveryNeighbor))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_NO_DELIVERY_NEIGHBOR);
                }

                if (ValidAndEnabled(HeldToPickup))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_HELD_TO_PICKUP);
                }

                if (ValidAndEnabled(PrePaid))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_PRE_PAID);
                }

                if (ValidAndEnabled(OP2))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_OP2);
                }

                if (ValidAndEnabled(this.ProofOfDelivery))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_POD);
                }


                if (ValidAndEnabled(LGG))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_LGG);
                }

                if (ValidAndEnabled(LHR))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_LHR);
                }

                if (ValidAndEnabled(QAR))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_QAR);
                }

                if (ValidAndEnabled(SYD))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_SYD);
                }

                if (ValidAndEnabled(AMS))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_AMS);
                }

                if (ValidAndEnabled(SpecialHandling))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_SPECIAL_HANDLING);
                }

                if (ValidAndEnabled(ClinicalTrialsNetwork))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_CLINICAL_TRIALS_NETWORK);
                }

                if (ValidAndEnabled(FormalClearance))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_FORMAL_CLEARANCE);
                }

                if (ValidAndEnabled(FiscalRepLGG))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_FISCAL_REP_LGG);
                }
                if (ValidAndEnabled(CAM))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_CAM);
                }
                if (ValidAndEnabled(CHD))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_CHD);
                }

                if (ValidAndEnabled(SametimeSwapLeg1))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_SAMETIME_SWAP_LEG1);
                }
                if (ValidAndEnabled(ReusableVICPackaging))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_RESUABLE_VIC_PACKAGING);
                }

                // When HazMat is on, its own AppliedSpecialServices list is appended whole, after
                // the slots above and before DZ3. Its entries are added unfiltered, and no step
                // here drops one that is already present.
                if (HazMat != null && HazMat.Enabled)
                {
                    ret.AddRange(HazMat.AppliedSpecialServices);
                }

                // DZ3, KG2, QKL, DTA and CGN are checked after the HazMat entries, so in the
                // result they come after any hazardous-material types.
                if (ValidAndEnabled(DZ3))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_DZ3);
                }
                if (ValidAndEnabled(KG2))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_KG2);
                }
                if (ValidAndEnabled(QKL))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_QKL);
                }
                if (ValidAndEnabled(DTA))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_DTA);
                }
                if (ValidAndEnabled(CGN))
                {
                    ret.Add(SpecialServiceTypes.PELVAVIO_CGN);
                }
                return ret;
            }
        }

        /// <summary>
        /// Null-safe Enabled test used by most checks in AppliedSpecialServices. A null slot counts
        /// as off, so unset services are left out of the list rather than causing an exception.
        /// </summary>
        private bool ValidAndEnabled(BaseSpecialService b)
        {
            if (b == null) return false;
            return b.Enabled;
        }

        /// <summary>
        /// Turns the applied types into code strings, keeping first-seen order and dropping blanks
        /// and repeats. Example: if applied types A, B and C convert to "X", null and "X", the
        /// result is just ["X"]. B's null becomes "" and is skipped, and C's "X" is already in the
        /// list.
        /// </summary>
        public List<string> AppliedSpecialServiceCodes
        {
            get
            {
                List<string> l = new List<string>();
                // foreach evaluates AppliedSpecialServices once, so the slot scan runs a single
                // time per read of this property.
                foreach (var a in AppliedSpecialServices)
                {
                    // A type with no conversion yields null, and ?? turns it into an empty string
                    // so the check below can drop it.
                    var sss = PELVAVIO.Shipping.BusinessObjects.ReflectionCopy.GetPELVAVIOConversion(a) ?? "";
                    // List.Contains is a linear search, so removing repeats costs time
                    // proportional to the square of the number of codes.
                    if (!string.IsNullOrEmpty(sss) && !l.Contains(sss))
                        l.Add(sss);
                }
                return l;
            }
        }
        
        /// <summary>
        /// COD, HazMat, Insurance, Priority and EmailAlerts carry no Description attribute, unlike
        /// most of the slots in the region above.
        /// </summary>
        public COD COD
        {
            get { return _COD; }
            set
            {
                _COD = value;
                OnPropertyChanged("COD");
            }
        }

        /// <summary>
        /// Besides its own Enabled flag, HazMat exposes DryIce, HazardousType and its own
        /// AppliedSpecialServices, and this class reads all of them.
        /// </summary>
        public HazardousMaterials HazMat
        {
            get { return _HazMat; }
            set
            {
                _HazMat = value;
                OnPropertyChanged("HazMat");
            }
        }

        /// <summary>
        /// Reported through its own inline null-and-Enabled test, and restricted by
        /// CheckBaseSpecial against its OptionType, the same way the ValidAndEnabled slots are
        /// restricted.
        /// </summary>
        public Insurance Insurance
        {
            get { return _Insurance; }
            set
            {
                _Insurance = value;
                OnPropertyChanged("Insurance");
            }
        }

        public PrioritySpecialService Priority
        {
            get { return _Priority; }
            set
            {
                _Priority = value;
                OnPropertyChanged("Priority");
            }
        }

        /// <summary>
        /// EmailAlerts is created and cloned like the other slots, but neither
        /// AppliedSpecialServices nor DisableNotAllowedOptions reads it. Its Enabled state
        /// therefore never shows up in the applied lists or codes.
        /// </summary>
        public EmailNotification EmailAlerts
        {
            get { return _EmailAlerts; }
            set
            {
                _EmailAlerts = value;
                OnPropertyChanged("EmailAlerts");
            }
        }
        /// <summary>
        /// This method only ever sets Enabled to false, so a second call with the same list changes
        /// nothing. A null list leaves everything untouched. An empty list switches off every slot
        /// it checks, including DeliveryTime, and HazMat too as long as its HazardousType parses.
        /// </summary>
        public void DisableNotAllowedOptions(List<SpecialServiceTypes> allowedOptions)
        {
            if (allowedOptions == null) return;
            // Fields and properties are mixed in these calls, but each getter just returns its
            // field, so both forms reach the same objects.
            CheckBaseSpecial(_COD, allowedOptions);
            CheckBaseSpecial(_Insurance, allowedOptions);
            // CheckBaseSpecial recognises _DeliveryTime and tests it against DELIVERY_BY names
            // instead of its OptionType.
            CheckBaseSpecial(_DeliveryTime, allowedOptions);
            CheckBaseSpecial(_Priority, allowedOptions);
            CheckBaseSpecial(this.SaturdayDelivery, allowedOptions);
            CheckBaseSpecial(this.SystemDelivery, allowedOptions);
            CheckBaseSpecial(this.SystemNetworkDelivery, allowedOptions);
            CheckBaseSpecial(EnhancedSecurityProgram, allowedOptions);
            CheckBaseSpecial(this.ConsolidatedClearance, allowedOptions);
            CheckBaseSpecial(this.ATRDocumentation, allowedOptions);
            CheckBaseSpecial(ReplacementT1, allowedOptions);
            CheckBaseSpecial(this.TemporaryExport, allowedOptions);
            CheckBaseSpecial(this.EnhancedLiability, allowedOptions);
            CheckBaseSpecial(ReturnShipment, allowedOptions);
            CheckBaseSpecial(Prearranged, allowedOptions);
            CheckBaseSpecial(SaturdayPickup, allowedOptions);
            CheckBaseSpecial(BusinessToCustomer, allowedOptions);
            CheckBaseSpecial(PersonalDelivery, allowedOptions);
            CheckBaseSpecial(CollectionByCustomer, allowedOptions);
            CheckBaseSpecial(SelfBroughtToDepot, allowedOptions);
            CheckBaseSpecial(LatePickup, allowedOptions);
            CheckBaseSpecial(HospitalExpress, allowedOptions);
            CheckBaseSpecial(TemperatureControlled, allowedOptions);
            CheckBaseSpecial(PreferentialDelivery, allowedOptions);
            CheckBaseSpecial(PackingList, allowedOptions);
            CheckBaseSpecial(NoDeliveryNeighbor, allowedOptions);
            CheckBaseSpecial(HeldToPickup, allowedOptions);
            CheckBaseSpecial(PrePaid, allowedOptions);
            CheckBaseSpecial(OP2, allowedOptions);
            CheckBaseSpecial(this.ProofOfDelivery, allowedOptions);

            //Hazardous Material Options
            if (_HazMat != null && _HazMat.Enabled)
            {

                // HazMat is checked against the SpecialServiceTypes member whose name equals
                // HazardousType's ToString. If no member has that name, Enum.Parse throws
                // ArgumentException. The slots checked before this point are then already changed,
                // and those after it stay unchecked.
                SpecialServiceTypes hazAllow = (SpecialServiceTypes)Enum.Parse(typeof(SpecialServiceTypes), _HazMat.HazardousType.ToString());
                if (allowedOptions.Contains(hazAllow))
                {

                }
                else
                {
                    // The whole HazMat slot is switched off, not just the type that is missing
                    // from the list.
                    _HazMat.Enabled = false;
                }


            }
            // These slots are checked after HazMat, so an exception from the HazMat parse above
            // leaves all of them as they were.
            CheckBaseSpecial(LGG, allowedOptions);
            CheckBaseSpecial(LHR, allowedOptions);
            CheckBaseSpecial(QAR, allowedOptions);
            CheckBaseSpecial(SYD, allowedOptions);
            CheckBaseSpecial(AMS, allowedOptions);
            CheckBaseSpecial(SpecialHandling, allowedOptions);
            CheckBaseSpecial(ClinicalTrialsNetwork, allowedOptions);
            CheckBaseSpecial(FormalClearance, allowedOptions);
            CheckBaseSpecial(FiscalRepLGG, allowedOptions);

            CheckBaseSpecial(CAM, allowedOptions);
            CheckBaseSpecial(CHD, allowedOptions);
            CheckBaseSpecial(SametimeSwapLeg1, allowedOptions);
            CheckBaseSpecial(ReusableVICPackaging, allowedOptions);
            CheckBaseSpecial(DTA, allowedOptions);
            CheckBaseSpecial(CGN, allowedOptions);
        }
        /// <summary>
        /// Applies one slot's rule. Null slots are ignored. The DeliveryTime slot stays on if any
        /// allowed value's name contains DELIVERY_BY. Every other slot stays on only if its own
        /// OptionType is in the list.
        /// </summary>
        private void CheckBaseSpecial(BaseSpecialService bs, List<SpecialServiceTypes> allowedOptions)
        {
            // A null allowed list is also tolerated here, although DisableNotAllowedOptions
            // already returns early on null.
            if (allowedOptions == null || bs == null) return;
            // The test is against the object currently held in _DeliveryTime, so this branch fires
            // only when the caller passes that slot.
            if (bs == _DeliveryTime)
            {
                // Example: if the allowed names are A_DELIVERY_BY_X and B, the count is one and
                // DeliveryTime keeps its state, whatever SpecialServiceDeliveryTime it holds. If
                // the only name is B, DeliveryTime is switched off. string.Contains is
                // case-sensitive, so a lower-case delivery_by would not match.
                if (allowedOptions.Count(k => k.ToString().Contains("DELIVERY_BY")) == 0) bs.Enabled = false;
            }
            else
            if (!allowedOptions.Contains(bs.OptionType))
            {
                // Switching off is the only change made here. A slot whose OptionType is in the
                // list keeps its state, even if it is already off.
                bs.Enabled = false;
            }
        }

        /// <summary>
        /// Every one of the fifty slots starts with a new instance, so code that reads a slot right
        /// after construction finds an object rather than null. The assignments go through the
        /// property setters, so OnPropertyChanged runs once per slot during construction.
        /// </summary>
        public SpecialServices()
        {
            this.COD = new COD();
            HazMat = new HazardousMaterials();
            this.Insurance = new Insurance();
            Priority = new PrioritySpecialService();
            EmailAlerts = new EmailNotification();
            this.DeliveryTime = new DeliveryTime();
            this.SaturdayDelivery = new SaturdayDelivery();
            this.SystemDelivery = new SystemDelivery();
            this.SystemNetworkDelivery = new SystemNetworkDelivery();
            EnhancedSecurityProgram = new EnhancedSecurityProgramme();
            this.ConsolidatedClearance = new ConsolidatedClearance();
            this.ATRDocumentation = new ATRDocumentation();
            ReplacementT1 = new ReplacementT1Document();
            this.TemporaryExport = new TemporaryExport();
            this.EnhancedLiability = new EnhancedLiability();
            ReturnShipment = new ReturnShipmentSpecialService();
            Prearranged = new PrearrangedSpecialService();
            SaturdayPickup = new SaturdayPickupSpecialService();
            BusinessToCustomer = new BusinessToCustomerSpecialService();
            PersonalDelivery = new PersonalDeliverySpecialService();
            CollectionByCustomer = new CollectionByCustomerSpecialService();
            SelfBroughtToDepot = new SelfBroughtToDepotSpecialService();
            LatePickup = new LatePickupSpecialService();
            HospitalExpress = new HospitalExpressSpecialService();
            TemperatureControlled = new TemperatureControlledSpecialService();
            PreferentialDelivery = new PreferentialDeliverySpecialService();
            PackingList = new PackingListSpecialService();
            NoDeliveryNeighbor = new NoNeighborDeliverySpecialService();
            HeldToPickup = new HeldToPickupSpecialService();
            PrePaid = new PrePaidSpecialService();
            OP2 = new OP2SpecialService();
            this.ProofOfDelivery = new ProofOfDelivery();
            LGG = new PELVAVIO.Shipping.BusinessObjects.Models.LGGSpecialService();
            LHR = new PELVAVIO.Shipping.BusinessObjects.Models.LHRSpecialService();
            QAR = new PELVAVIO.Shipping.BusinessObjects.Models.QARSpecialService();
            SYD = new PELVAVIO.Shipping.BusinessObjects.Models.SYDSpecialService();
            AMS = new PELVAVIO.Shipping.BusinessObjects.Models.AMSSpecialService();
            SpecialHandling = new PELVAVIO.Shipping.BusinessObjects.Models.SpecialHandlingSpecialService();
            ClinicalTrialsNetwork = new PELVAVIO.Shipping.BusinessObjects.Models.ClinicalTrialsNetworkSpecialService();
            FormalClearance = new PELVAVIO.Shipping.BusinessObjects.Models.FormalClearanceSpecialService();
            FiscalRepLGG = new PELVAVIO.Shipping.BusinessObjects.Models.FiscalRepLGGSpecialService();
            CAM = new PELVAVIO.Shipping.BusinessObjects.Models.CAMSpecialService();
            CHD = new PELVAVIO.Shipping.BusinessObjects.Models.CHDSpecialService();
            ReusableVICPackaging = new PELVAVIO.Shipping.BusinessObjects.Models.ReusableVICPackaging();
            SametimeSwapLeg1 = new PELVAVIO.Shipping.BusinessObjects.Models.SametimeSwapLeg1SpecialService();
            DZ3 = new PELVAVIO.Shipping.BusinessObjects.Models.DZ3SpecialService();
            KG2 = new PELVAVIO.Shipping.BusinessObjects.Models.KG2SpecialService();
            QKL = new PELVAVIO.Shipping.BusinessObjects.Models.QKLSpecialService();
            DTA = new PELVAVIO.Shipping.BusinessObjects.Models.DTASpecialService();
            CGN = new PELVAVIO.Shipping.BusinessObjects.Models.CGNSpecialService();
        }

    }

}
