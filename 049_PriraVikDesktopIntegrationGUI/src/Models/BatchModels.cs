/*
 * Supplies fixed string identifiers for batch, writeback, grouping, pickup, shipping and import
 * profiles. It also defines a bindable combo-box item that marks whether a field is required. The
 * identifiers are plain strings compared by value wherever they are used, so changing one breaks
 * any lookup or stored data that holds the old text. ComboBoxRequiredField keeps a single flag
 * behind two property names, Required and Mapped. It raises change notifications through BaseModel
 * so bound views refresh the check-mark text as well.
 */
using PriraVik.Client.Infrastructure;
using System.Windows;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    /// <summary>
    /// Identifier strings grouped by feature; treat each as an opaque key, since nothing in this
    /// code parses its text.
    /// </summary>
    public class BATCH_GUIDS
    {
        public const string SHIP_ALERT_BATCH_Writeback = "ShpAlrtWriteback-9FE4-AGHB46D";
        public const string SPOD_BATCH_Writeback = "SPODWriteback-9FE4-AGHB46D";
        public const string TRACKING_BATCH_Writeback = "TrackingWriteback-9FE4-AGHB46D";

        public const string TRACKING_BATCH = "Tracking43A3ECC8-088A-4425-9FE4-360163C3B46D";
        public const string TRACKING_REFERENCE_BATCH = "TrackReference-BA139CDD9E39";
        public const string SPOD_BATCH = "TrackSPOD-A1EF57AE3892";
        public const string ShipAlert_BATCH = "ShipAlert-EF57AE3892";

        public const string TRACKING_BATCH_GROUPING_ID = "TrackingGroup_1C9A937A-A850-454A-95EA-D37A4C991E2D";

        public const string AddressChecker_Writeback = "AddressCheckerWB-9FE4-AGHB46D";
        public const string AddressChecker_BATCH = "AddressChecker-9FE4-360163C3B46D";
        public const string ADDRESSCHECKER_BATCH_GROUPING_ID = "AddressCheckerGroup_C991E2D";

        public const string BATCH_RATING_GROUPING_ID = "BatchRate_Group_ID_20151104";
        public const string BATCH_RATING_ALL_SIMPLE_ID = "BatchRate_All_ID_20151104";
        public const string BATCH_RATING_SIMPLE_ID = "BatchRate_Simple_ID_20151104";
        public const string BATCH_TRANSITTIMES_SIMPLE_ID = "BatchTransitTimes_ID_20151104"; 

        public const string BATCH_RATING_SMALLPKG_LTL_SIMPLE_ID = "BatchRate_PkgLTL_ID_20170329"; 
        
        /// <summary>
        /// Declared static rather than const, so unlike most of its neighbours it is read at run
        /// time and can be reassigned; callers see whatever value it holds then.
        /// </summary>
        public static string PickupsDeleteGUID = "PickupDelete-48A8-A019-2CF13C618B2D";
        public const string PickupsGUID = "PickupCreate-AD2B-8CB749C2D46D";
        public const string PickupsGroupingGUID = "PickupGroup-4238-89A3-4741DCE37043";
        public const string PickupsBatchGUID = "PickBatch-4311-AD2B-8CB749C2D46D";
        public const string PickupsBatchWriteBackGUID = "PickBatchWrite-AD2B-8CB749C2D46D";
        public static string PickupsWritebackID = "PickupWriteBack-943C-9D31C3128F6B";


        public const string ShippingSecondaryImportOverwrite = "Ship2ndImportOverwrite_041516_Batch";

        public const string ReturnsGUID = "RETURNS-4E8D-8F1F-4AF9AF969664";
        public const string ShippingPackagesGUID = "Packages-A00D-4166-B52F-1E21331E5BC7";
        public const string ShippingCommodityGUID = "Commodity-A00D-4166-B52F-1E21331E5BC7";
        public const string ShippingGUID = "7F4764B2-A00D-4166-B52F-1E21331E5BC7";

        public const string HazMatGUID = "7F4764B2-A00D-4166-B52-HazMat";


        public const string ReturnsBatchGUID = "RETURNS-4AF9AF969664_batch";
        public const string ShippingBatchGUID = "7F4764B2A00D4166B52F_batch";

        public const string ShippingGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A";
        public const string ShippingWritebackID = "8CB628-01B4-4359-8B4A-9FB7A210C19";
        public const string ShippingDeleteID = "Delete-01B4-4359-8B4A-9FB7A210C19";

        public const string PackageGUID = "66B0A017-3046-4D10-BF0E-9CCC257D2159";
       
        public const string ShippingThreadedGUID = "Threaded_7F45BC7_SHIP";
        public const string ReturnsThreadedGuid = "Threaded_RET-4E8F969664";

        public const string ShippingBatchHoldGUID = "7F4764B2A00_batch_holdFile";
        public const string ShippingConfirmGUID = "ShpCfrm_06302016_NZ";
        public const string ShippingDeleteGUID = "ShpDlt_06302016_NZ";
        public const string ShippingDeleteExportGUID = "ShipDelt_Exp_07012016_NZ";

        // Batch Shipping with Commodities and Packages Import preloaded mappings
        public const string ShippingBatchLANNEVELImport = "20150723_batch_shipping_lannevel";
        public const string ShippingBatchCommoditiesImport = "20150723_batch_shipping_COMs";
    }

    /// <summary>
    /// Combo-box item naming a field, with a flag shown as a check mark when set; both constructors
    /// start with the flag cleared.
    /// </summary>
    public class ComboBoxRequiredField : BaseModel
    {
        string _FieldName = "";
        bool _Required = false;

        public ComboBoxRequiredField(string name)
        {
            this.FieldName = name;
            this.Required = false;
        }

        public ComboBoxRequiredField()
        {
            this.FieldName = "";
            this.Required = false;
        }

        /// <summary>
        /// Shares its backing field with Mapped, so setting either one changes both; the setter
        /// also notifies Text because that display string is derived from this flag.
        /// </summary>
        public bool Required
        {
            get
            {
                return _Required;
            }

            set
            {
                _Required = value;
                OnPropertyChanged("Required");
                OnPropertyChanged("Required");
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Alias for the same flag as Required; its setter notifies Required, Mapped and Text so
        /// bindings on any of the three update together.
        /// </summary>
        public bool Mapped
        {
            get
            {
                return _Required;
            }

            set
            {
                _Required = value;
                OnPropertyChanged("Required");
                OnPropertyChanged("Mapped");
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Read-only display value: a check mark when the flag is true, otherwise an empty string.
        /// It has no setter and relies on the Required and Mapped setters to announce its change.
        /// </summary>
        public string Text
        {
            get
            {
                if (this.Required)
                {
                    return "✔";
                }
                else
                    return "";
            }
        }
        



        public string FieldName
        {
            get
            {
                return _FieldName;
            }

            set
            {
                _FieldName = value;
                OnPropertyChanged("FieldName");
            }
        }

        /// <summary>
        /// Returns the field name, so a control that renders items by their string form shows the
        /// name rather than the type name.
        /// </summary>
        public override string ToString()
        {
            return this.FieldName;
        }
    }
}
