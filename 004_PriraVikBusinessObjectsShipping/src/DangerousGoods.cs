/*
 * Describes the dangerous goods details of a shipment as a special service built on
 * SpecialServicesBaseObject: a DangerousGoodsType, identification and packing data, signatory and
 * emergency contact details, and several flags. Most properties carry an FSMSTaggedFieldID and are
 * plain get/set wrappers over their backing fields. DGFlag is the exception: it hides the base
 * member of that name and also switches the inherited IsEnabled on or off. The constructor passes
 * "DangerousGoods" to the base and empties every text and numeric field, CloneObject rebuilds an
 * instance property by property, and ToString prefixes the base description with the DG type.
 */
using System;
using System.ComponentModel;
using PriraVik.BusinessObjects;

namespace PriraVik.BusinessObjects.Shipping
{
    [Serializable()]
    public class DangerousGoods : SpecialServicesBaseObject , ICloneable
    {
        #region private
        /// <summary>
        /// DGType's property is the only one in this class without an FSMSTaggedFieldID.
        /// </summary>
        private DangerousGoodsType _DGType;
        private bool _DGFlag;
        private string _DGTechnicalName;
        private string _UNNumber;
        /// <summary>
        /// Int32 and int are the same type, so these fields back the int properties below directly.
        /// </summary>
        private Int32 _NumberOfUnits;
        private string _PackingType;
        private Int32 _Quantity;
        private string _UnitOfMeasure;
        private string _PackingInstructions;
        private string _DGAuthorization;
        private string _EmergencyPhoneNumber;
        private string _TitleOfSignatory;
        private string _AdditionalHandlingInformation;
        private bool _CargoAircraftOnlyFlag;
        private string _PackingGroup;
        private string _DGClass;
        private bool _FormPrintFlag;
        private string _ProperShippingName;
        private string _NameOfSignatory;
        private string _PlaceOfSignatory;
        private Int32 _CommodityCount;
        #endregion

        [Description("Dangerous Good Type")]
        public DangerousGoodsType DGType
        {
            get { return _DGType; }
            set { _DGType = value; }
        }

        /// <summary>
        /// Declared with new, so it hides a DGFlag member of SpecialServicesBaseObject. Code that
        /// holds the object through a base-class reference reaches the base member instead of this
        /// property, and the IsEnabled update in this setter then does not happen.
        /// </summary>
        [FSMSTaggedFieldID("1331")]
        //DG flag for any piece in package
        [Description("DG Flag")]
        public new bool DGFlag
        {
            get { return _DGFlag; }
            // Setting the flag also sets IsEnabled to the same value, so DGFlag = true enables the
            // service and DGFlag = false disables it. Setting IsEnabled directly leaves _DGFlag
            // unchanged.
            set { _DGFlag = value; IsEnabled=value; }
        }

        [FSMSTaggedFieldID("446")]
        [Description("DG Technical Name")]
        public string DGTechnicalName
        {
            get { return _DGTechnicalName; }
            set { _DGTechnicalName = value; }
        }
        [FSMSTaggedFieldID("451")]
        [Description("UN Number")]
        public string UNNumber
        {
            get { return _UNNumber; }
            set { _UNNumber = value; }
        }
        /// <summary>
        /// NumberOfUnits and Quantity have no range check; any int, including zero or a negative
        /// value, is stored as given.
        /// </summary>
        [FSMSTaggedFieldID("456")]
        [Description("Number Of Units")]
        public int NumberOfUnits
        {
            get { return _NumberOfUnits; }
            set { _NumberOfUnits = value; }
        }
        [FSMSTaggedFieldID("461")]
        [Description("Packing Type")]
        public string PackingType
        {
            get { return _PackingType; }
            set { _PackingType = value; }
        }
        [FSMSTaggedFieldID("466")]
        [Description("Quantity")]
        public int Quantity
        {
            get { return _Quantity; }
            set { _Quantity = value; }
        }
        [FSMSTaggedFieldID("471")]
        [Description("Unit Of Measure")]
        public string UnitOfMeasure
        {
            get { return _UnitOfMeasure; }
            set { _UnitOfMeasure = value; }
        }
        [FSMSTaggedFieldID("476")]
        [Description("Packing Instructions")]
        public string PackingInstructions
        {
            get { return _PackingInstructions; }
            set { _PackingInstructions = value; }
        }
        [FSMSTaggedFieldID("483")]
        [Description("DG Authorization")]
        public string DGAuthorization
        {
            get { return _DGAuthorization; }
            set { _DGAuthorization = value; }
        }
        [FSMSTaggedFieldID("484")]
        [Description("Emergency Phone Number")]
        public string EmergencyPhoneNumber
        {
            get { return _EmergencyPhoneNumber; }
            set { _EmergencyPhoneNumber = value; }
        }
        [FSMSTaggedFieldID("485")]
        [Description("Title Of Signatory")]
        public string TitleOfSignatory
        {
            get { return _TitleOfSignatory; }
            set { _TitleOfSignatory = value; }
        }
        [FSMSTaggedFieldID("486")]
        [Description("Additional Handling Information")]
        public string AdditionalHandlingInformation
        {
            get { return _AdditionalHandlingInformation; }
            set { _AdditionalHandlingInformation = value; }
        }
        [FSMSTaggedFieldID("488")]
        [Description("Cargo Aircraft Only Flag")]
        public bool CargoAircraftOnlyFlag
        {
            get { return _CargoAircraftOnlyFlag; }
            set { _CargoAircraftOnlyFlag = value; }
        }
        [FSMSTaggedFieldID("489")]
        [Description("Packing Group")]
        public string PackingGroup
        {
            get { return _PackingGroup; }
            set { _PackingGroup = value; }
        }
        /// <summary>
        /// DGClass is a free string; nothing here limits it to the classes listed below.
        /// </summary>
        [FSMSTaggedFieldID("492")]
        [Description("DG Class")]
        //DANGEROUS_GOODS_CLASSES[" 1.4","1.5","1.6","2.1","2.2V","2.2F","2.3T","3","4.1","4.2","4.3","5.1","5.2","6.1T","6.1I","6.1PG-I","6.1PG-II","7","8","9"]
        public string DGClass
        {
            get { return _DGClass; }
            set { _DGClass = value; }
        }
        [FSMSTaggedFieldID("1493")]//"true||false" DANGEROUS_GOODS_FORM_PRINT_FLAG
        [Description("DG Form Print Flag")]
        public bool FormPrintFlag
        {
            get { return _FormPrintFlag; }
            set { _FormPrintFlag = value; }
        }
        [FSMSTaggedFieldID("1903")]
        [Description("Proper Shipping Name")]
        public string ProperShippingName
        {
            get { return _ProperShippingName; }
            set { _ProperShippingName = value; }
        }
        [FSMSTaggedFieldID("1918")]
        [Description("Name Of Signatory")]
        public string NameOfSignatory
        {
            get { return _NameOfSignatory; }
            set { _NameOfSignatory = value; }
        }
        [FSMSTaggedFieldID("1922")]
        [Description("Place Of Signatory")]
        public string PlaceOfSignatory
        {
            get { return _PlaceOfSignatory; }
            set { _PlaceOfSignatory = value; }
        }
        [FSMSTaggedFieldID("1932")]
        //COMMODITY_DETAILS_COUNT “0”
        [Description("Commodity Count")]
        public int CommodityCount
        {
            get { return _CommodityCount; }
            set { _CommodityCount = value; }
        }

        /// <summary>
        /// Creates a copy of this object
        /// </summary>
        /// <returns>The newly created DangerousGoods object</returns>
        public DangerousGoods CloneObject()
        {
            // Of the inherited members, only IsEnabled is copied; anything else the base holds
            // comes from a fresh base("DangerousGoods") construction.
            DangerousGoods R = new DangerousGoods();
            R.DGType = this.DGType;
            R.FormPrintFlag = this.FormPrintFlag;
            R.NameOfSignatory = this.NameOfSignatory;
            R.PlaceOfSignatory = this.PlaceOfSignatory;
            R.EmergencyPhoneNumber = this.EmergencyPhoneNumber;
            R.TitleOfSignatory = this.TitleOfSignatory;
            R.CommodityCount = this.CommodityCount;
            R.UNNumber = this.UNNumber;
            R.NumberOfUnits = this.NumberOfUnits;
            R.PackingType = this.PackingType;
            R.Quantity = this.Quantity;
            R.UnitOfMeasure = this.UnitOfMeasure;
            R.PackingInstructions = this.PackingInstructions;
            R.CargoAircraftOnlyFlag = this.CargoAircraftOnlyFlag;
            R.PackingGroup = this.PackingGroup;
            R.ProperShippingName = this.ProperShippingName;
            R.DGTechnicalName = this.DGTechnicalName;
            R.DGAuthorization = this.DGAuthorization;
            R.DGClass = this.DGClass;
            R.AdditionalHandlingInformation = this.AdditionalHandlingInformation;
            // This order matters: the DGFlag setter overwrites IsEnabled, and the next line
            // restores the source's own value. A source with DGFlag false but IsEnabled true
            // therefore clones with both values intact; reversing the two lines would clone it as
            // disabled.
            R.DGFlag = this.DGFlag;
            R.IsEnabled = this.IsEnabled;
            return R;
        }

        /// <summary>
        /// ICloneable form of CloneObject; callers cast the object result back to DangerousGoods.
        /// </summary>
        public object Clone()
        {
            return (this.CloneObject());
        }
        /// <summary>
        /// Passes "DangerousGoods" to the base constructor, then empties every string and zeroes
        /// every number. DGFlag and IsEnabled are not assigned here, so DGFlag starts false while
        /// IsEnabled keeps whatever the base constructor leaves.
        /// </summary>
        public DangerousGoods() : base("DangerousGoods")
        {
            DGType = DangerousGoodsType.NONE;
            FormPrintFlag = false;
            NameOfSignatory = "";
            PlaceOfSignatory = "";
            EmergencyPhoneNumber = "";
            TitleOfSignatory = "";
            CommodityCount = 0;
            UNNumber = "";
            NumberOfUnits = 0;
            PackingType = "";
            Quantity = 0;
            UnitOfMeasure = "";
            PackingInstructions = "";
            CargoAircraftOnlyFlag = false;
            PackingGroup = "";
            ProperShippingName = "";
            DGTechnicalName = "";
            DGAuthorization = "";
            DGClass = "";
            AdditionalHandlingInformation = "";
        }
        /// <summary>
        /// Only DGType is written directly; the rest comes from base.ToString(), so the other
        /// properties here appear only if the base includes them.
        /// </summary>
        public override string ToString()
        {
            return ("**** DangerousGoods Object *****\nDG Type: " + DGType.ToString() + "\n" + base.ToString());
        }

    }
}
