/*
 * Copies settings from the MIBEVIO settings models into a user profile, with one Apply method for
 * each settings group. Every write follows the same pattern. ProfileParser.ProfileItemIsValid is
 * first asked whether a named key is usable in the list. Only then is ProfileSetBool,
 * ProfileSetString or ProfileSetDecimal called with the list, the stored ProfileItem and a value,
 * and the list it returns replaces the working reference so the next check runs against it.
 * InitializeHandler must run before the Apply methods; otherwise the setters receive the default
 * ProfileItem built with the field. ProfileSetBool is only called for flags that are true, and
 * some choices write nothing unless the selected flags form one of the listed combinations.
 */
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Desktop.MIBEVIO.Models;
using PriraVik.MIBEVIO.BusinessObjects.Profiles;
using PriraVik.Rating.BusinessObjects.Enums;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Collections.Generic;

namespace PriraVik.Desktop.MIBEVIO.Utilities
{
    /// <summary>
    /// Apart from the setup in InitializeHandler, the Apply methods share no state and can run in
    /// any order, except where they write the same key. The package, express freight and
    /// functionality methods can all write the selected rating type key. The basic and advanced
    /// handling methods both write the handling application type key. In each case the method that
    /// runs last decides the stored value.
    /// </summary>
    public class ProfileSettingsHandler
    {
        #region Private Fields

        private IUnityContainer _Container;
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// One parser instance does every validity check and every write for this handler. It is
        /// created with the field, so it exists before InitializeHandler runs and needs no setup of
        /// its own.
        /// </summary>
        private ProfileParser _Parser = new ProfileParser();
        /// <summary>
        /// Starts as an empty list and is replaced by InitializeHandler. Each Apply method takes
        /// its own parameter with this same name, which hides this field inside those methods.
        /// Their reads and reassignments therefore work on the caller's argument, not on this
        /// field.
        /// </summary>
        private List<ProfileItem> _ProfileItems = new List<ProfileItem>();
        /// <summary>
        /// Passed as the second argument to every ProfileSet call in this class. Until
        /// InitializeHandler replaces it, it is the instance created here with the parameterless
        /// constructor, so an Apply call made first would hand the setters that default instance.
        /// </summary>
        private ProfileItem _ProfileItem = new ProfileItem();
        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// The parameters have the same names as the fields, so the this. qualifier is what makes
        /// each assignment reach the field. Without it, each parameter would be assigned to itself
        /// and both fields would keep their default null.
        /// </summary>
        public ProfileSettingsHandler(IUnityContainer _Container, IEventAggregator _EventAggregator)
        {
            this._Container = _Container;
            this._EventAggregator = _EventAggregator;
        }
        #endregion Constructor

        #region Methods

        /// <summary>
        /// Stores the caller's references as given, with no copy and no null check. The list field
        /// and the caller then refer to the same list object, so later changes to that object made
        /// through either reference are visible through the other.
        /// </summary>
        public void InitializeHandler(List<ProfileItem> profileItems, ProfileItem profileItem)
        {
            _ProfileItems   =    profileItems;
            _ProfileItem    =    profileItem;
        }

        /// <summary>
        /// Writes the package rating defaults. The list argument comes in through the parameter
        /// named like the field, so every validity check after the first runs against the list
        /// returned by the preceding setter. Checkbox keys are written only for true flags. Most
        /// dropdown keys are written whenever they are valid. The two keys at the end are written
        /// only when RateSmartPost is true.
        /// </summary>
        internal void ApplyPackageProfileSettings(List<ProfileItem> _ProfileItems, MIBEVIO_PackageSettings item)
        {
            //CheckBoxes
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Pkg-DefaultResidential-20160407")) && (item.RatePackage_DefaultResidential))
            {
                // ProfileSetBool gets no value argument, so it is called only when
                // RatePackage_DefaultResidential is true. A false flag leaves this key exactly as
                // the list already had it instead of writing false. Every ProfileSetBool call in
                // this class follows the same rule.
                _ProfileItems = _Parser.ProfileSetBool(_ProfileItems, this._ProfileItem, "Pkg-DefaultResidential-20160407");
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Pkg-RequireDimensions-20160407")) && (item.RateRequireDimensions))
            {
                // This check sees the list returned by the residential write above, because the
                // parameter was just reassigned. RateRequireDimensions gates it in the same
                // true-only way.
                _ProfileItems = _Parser.ProfileSetBool(_ProfileItems, this._ProfileItem, "Pkg-RequireDimensions-20160407");
            }

            //DropDowns
            if (((_Parser.ProfileItemIsValid(_ProfileItems, "General-SelectedRatingType-20150911")) && (item.RatePackage_DefaultLANNEVEL)) || ((_Parser.ProfileItemIsValid(_ProfileItems, "General-SelectedRatingType-20150911")) && (item.RatePackage_ServiceType != PriraVik.BusinessObjects.Shipping.ServiceType.NONE)))
            {
                // The text comes from the enum name: Detailed_Rate becomes Detailed Rate after the
                // underscore swap, then Detailed Rate Quote with the suffix. The key is written
                // when it is valid and either RatePackage_DefaultLANNEVEL is true or the service
                // type is anything but NONE. If neither holds, the stored rating type is kept.
                // Both sides of the OR repeat the same validity check, so they agree on it.
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "General-SelectedRatingType-20150911", RatingType.Detailed_Rate.ToString().Replace("_", " ") + " Quote");
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "General-DefaultServiceType-20150910")))
            {
                // Unlike the rating type, this key is written whenever it is valid, including when
                // the service type is NONE. The enum name goes in unchanged, underscores and all,
                // so code reading this key back sees the raw member name.
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "General-DefaultServiceType-20150910", item.RatePackage_ServiceType.ToString());
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "General-DefaultPackageType-20150914")))
            {
                // Package type is stored as its raw ToString text too, with no underscore
                // replacement and no dependency on any flag.
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "General-DefaultPackageType-20150914", item.RatePackage_PackageType.ToString());
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "SpecSvc-SignatureType-20170718")))
            {
                // The signature, returns and drop-off keys are independent of one another and of
                // every flag. Each one stores its model value's ToString text unchanged whenever
                // its key is valid.
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "SpecSvc-SignatureType-20170718", item.RatePackage_SpecialServices_SignatureOptions.ToString());
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "SpecSvc-ReturnsType-20170719")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "SpecSvc-ReturnsType-20170719", item.RatePackage_SpecialServices_ReturnOptions.ToString());
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "SpecSvc-DropOffType-20170721")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "SpecSvc-DropOffType-20170721", item.RatePackage_DropOffType.ToString());
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "General-DefaultCurrency-20150911")))
            {
                // Currency is stored the same way, as the raw ToString of DefaultCurrencyType.
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "General-DefaultCurrency-20150911", item.DefaultCurrencyType.ToString());
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Pkg-SelectBrokerType-20160426")))
            {
                // Apart from the rating type, this is the only dropdown in the method whose enum
                // name has underscores turned into spaces. The stored text for this key therefore
                // differs in form from its neighbours, and the side that parses it back has to
                // expect spaces.
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Pkg-SelectBrokerType-20160426", item.Rate_BrokerType.ToString().Replace("_", " "));
            }

            //SmartPost
            if (item.RateSmartPost)
            {
                // Both keys in this block are skipped entirely when RateSmartPost is false.
                // Switching that flag off therefore leaves the previously written endorsement and
                // hub values in the profile.
                if ((_Parser.ProfileItemIsValid(_ProfileItems, "Pkg-DefaultSmartPostEndorsementType-20150914")))
                {
                    _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Pkg-DefaultSmartPostEndorsementType-20150914", item.RateSmartPostEndoresement.ToString());
                }
                if ((_Parser.ProfileItemIsValid(_ProfileItems, "Pkg-DefaultSmartPostHubID-20150914")))
                {
                    // RateSmartPostHubIDs is passed without any conversion, unlike the endorsement
                    // above, which goes through ToString.
                    _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Pkg-DefaultSmartPostHubID-20150914", item.RateSmartPostHubIDs);
                }
            }
        }

        /// <summary>
        /// Express freight counterpart of the package method, limited to two keys: residential and
        /// rating type. Both keys are shared with the package method. Each is written only when its
        /// express freight flag is true, so a false flag here leaves whatever the package method or
        /// the stored profile held.
        /// </summary>
        internal void ApplyExpressFreightProfileSettings(List<ProfileItem> _ProfileItems, MIBEVIO_ExpressFreightSettings item)
        {
            //CheckBoxes
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Pkg-DefaultResidential-20160407")) && (item.RateExpressFreight_DefaultResidential))
            {
                // Gated on RateExpressFreight_DefaultResidential. As with every ProfileSetBool
                // call, a false flag writes nothing.
                _ProfileItems = _Parser.ProfileSetBool(_ProfileItems, this._ProfileItem, "Pkg-DefaultResidential-20160407");
            }

            //DropDown
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "General-SelectedRatingType-20150911")) && (item.RateExpressFreight_DefaultLANNEVEL))
            {
                // The text is the same Detailed Rate Quote as in the package method, but it
                // depends only on RateExpressFreight_DefaultLANNEVEL; there is no service-type
                // alternative here.
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "General-SelectedRatingType-20150911", RatingType.Detailed_Rate.ToString().Replace("_", " ") + " Quote");
            }
        }

        /// <summary>
        /// Writes the four LTL dropdown keys. None of them depends on a flag, so every valid key is
        /// overwritten on each call with the model's current value.
        /// </summary>
        internal void ApplyLTLFreightProfileSettings(List<ProfileItem> _ProfileItems, MIBEVIO_LTLFreightSettings item)
        {
            //DropDowns
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "LTLFreight-FreightClass-20150928")))
            {
                // RateLTLFreight_NMFCClass is handed over as is, without ToString. The three keys
                // below convert their values first.
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "LTLFreight-FreightClass-20150928", item.RateLTLFreight_NMFCClass);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "LTLFreight-PackageType-20150928")))
            {
                // The box type is stored as its raw ToString text, with underscores kept.
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "LTLFreight-PackageType-20150928", item.RateLTL_BoxType.ToString());
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "LTLFreight-PaymentType-20150929")))
            {
                // The payment type is stored as its raw ToString text in the same way.
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "LTLFreight-PaymentType-20150929", item.RateLTL_PaymentType.ToString());
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "LTLFreight-PaymentTerms-20150929")))
            {
                // The payment terms key takes its value from RateLTL_ShipperType, as raw ToString
                // text.
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "LTLFreight-PaymentTerms-20150929", item.RateLTL_ShipperType.ToString());
            }
        }

        /// <summary>
        /// Writes the default screen and the screen visibility settings. It has two independent
        /// blocks, and each one requires a pair of keys to be valid before it writes anything.
        /// Either block can write while the other does not.
        /// </summary>
        internal void ApplyFunctionalityProfileSettings(List<ProfileItem> _ProfileItems, MIBEVIO_FunctionalitySettings item)
        {
            //Section - General
                //DropDowns
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "General-SelectedRatingType-20150911")) && (_Parser.ProfileItemIsValid(_ProfileItems, "General-SelectedShipmentType-20150924")))
            {
                // Only three DefaultScreen strings are recognised, by exact ordinal comparison.
                // Any other text, including null, matches no branch and leaves both keys as they
                // were. The outer check requires the shipment type key to be valid even for the
                // transit branch, which writes only the rating type.
                if (item.DefaultScreen == "Rating - Transit Time")
                {
                    // Time_In_Transit becomes Time_in_Transit, because the case-sensitive Replace
                    // changes only the capitalised In. The underscore swap on the next line then
                    // gives Time in Transit. Transit contains no capital In, so it is not altered.
                    string s = (RatingType.Time_In_Transit).ToString().Replace("In", "in");
                    _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "General-SelectedRatingType-20150911", s.Replace("_", " "));
                }
                else if (item.DefaultScreen == "Rating - Express Freight")
                {
                    // The express freight screen writes Detailed Rate Quote and, from
                    // ShipmentType.Express_Freight, Express Freight. Both writes happen together
                    // because the enclosing check required both keys.
                    _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "General-SelectedRatingType-20150911", RatingType.Detailed_Rate.ToString().Replace("_", " ") + " Quote");
                    _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "General-SelectedShipmentType-20150924", ShipmentType.Express_Freight.ToString().Replace("_", " "));
                }
                else if (item.DefaultScreen == "Rating - PriraVik Freight")
                {
                    // The third recognised screen writes the same rating text, with LTL Freight,
                    // built from ShipmentType.LTL_Freight, as the shipment type.
                    _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "General-SelectedRatingType-20150911", RatingType.Detailed_Rate.ToString().Replace("_", " ") + " Quote");
                    _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "General-SelectedShipmentType-20150924", ShipmentType.LTL_Freight.ToString().Replace("_", " "));
                }
            }

                //CheckBox
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "General-DefaultRatingTypeVisibility-20160412")) && (_Parser.ProfileItemIsValid(_ProfileItems, "General-DefaultShipmentTypeVisibility-20160412")))
            {
                // Each of the seven ifs below requires screens_Rating and pins all four sub-screen
                // flags (package, express freight, the remaining freight flag and transit) to
                // exact values, so at most one of them fires per call. Unlisted combinations write
                // nothing and keep both visibility keys. These are: no sub-screen, three or more
                // sub-screens, transit together with any other sub-screen, or screens_Rating
                // false.
                if ((item.screens_Rating) && (item.screens_RatingTransitTime))
                {
                    if ((!item.screens_RatingExpressFreight) && (!item.screens_RatingPriraVikFreight) && (!item.screens_RatingPackage))
                    {
                        // Transit only is the one rule that writes the rating visibility key
                        // alone; the shipment visibility key is left untouched. The stored text is
                        // the raw enum name Time_In_TransitOnly.
                        _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "General-DefaultRatingTypeVisibility-20160412", RatingTypeVisibilityType.Time_In_TransitOnly.ToString());
                    }
                }
                if ((item.screens_Rating) && (item.screens_RatingPackage))
                {
                    if ((!item.screens_RatingExpressFreight) && (!item.screens_RatingPriraVikFreight) && (!item.screens_RatingTransitTime))
                    {
                        // Package alone gives Simple_And_Detailed for rating visibility and
                        // Small_Package_Only for shipment visibility. Both are written as raw enum
                        // names with their underscores, unlike the screen names above.
                        _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "General-DefaultRatingTypeVisibility-20160412", RatingTypeVisibilityType.Simple_And_Detailed.ToString());
                        _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "General-DefaultShipmentTypeVisibility-20160412", ShipmentTypeVisibilityType.Small_Package_Only.ToString());
                    }
                }
                if ((item.screens_Rating) && (item.screens_RatingExpressFreight))
                {
                    if ((!item.screens_RatingPackage) && (!item.screens_RatingPriraVikFreight) && (!item.screens_RatingTransitTime))
                    {
                        // Express freight alone gives Simple_And_Detailed and
                        // Express_Freight_Only.
                        _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "General-DefaultRatingTypeVisibility-20160412", RatingTypeVisibilityType.Simple_And_Detailed.ToString());
                        _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "General-DefaultShipmentTypeVisibility-20160412", ShipmentTypeVisibilityType.Express_Freight_Only.ToString());
                    }
                }
                if ((item.screens_Rating) && (item.screens_RatingPriraVikFreight))
                {
                    if ((!item.screens_RatingPackage) && (!item.screens_RatingExpressFreight) && (!item.screens_RatingTransitTime))
                    {
                        // The remaining freight flag alone gives Simple_And_Detailed and
                        // LTL_Freight_Only.
                        _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "General-DefaultRatingTypeVisibility-20160412", RatingTypeVisibilityType.Simple_And_Detailed.ToString());
                        _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "General-DefaultShipmentTypeVisibility-20160412", ShipmentTypeVisibilityType.LTL_Freight_Only.ToString());
                    }
                }
                // The pair rules start here. Each one needs exactly its two screens and neither of
                // the other two, so they cannot overlap the single-screen rules. For example,
                // package and express freight on, with the other two off, matches only this rule
                // and stores Small_Package_And_Express_Freight.
                if ((item.screens_Rating) && (item.screens_RatingPackage) && (item.screens_RatingExpressFreight))
                {
                    if ((!item.screens_RatingPriraVikFreight) && (!item.screens_RatingTransitTime))
                    {
                        _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "General-DefaultRatingTypeVisibility-20160412", RatingTypeVisibilityType.Simple_And_Detailed.ToString());
                        _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "General-DefaultShipmentTypeVisibility-20160412", ShipmentTypeVisibilityType.Small_Package_And_Express_Freight.ToString());
                    }
                }
                // Package with the remaining freight flag, express freight and transit both off,
                // stores Small_Package_And_LTL_Freight.
                if ((item.screens_Rating) && (item.screens_RatingPackage) && (item.screens_RatingPriraVikFreight))
                {
                    if ((!item.screens_RatingExpressFreight) && (!item.screens_RatingTransitTime))
                    {
                        _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "General-DefaultRatingTypeVisibility-20160412", RatingTypeVisibilityType.Simple_And_Detailed.ToString());
                        _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "General-DefaultShipmentTypeVisibility-20160412", ShipmentTypeVisibilityType.Small_Package_And_LTL_Freight.ToString());
                    }
                }
                // Express freight with the remaining freight flag, package and transit off, stores
                // Express_Freight_And_LTL_Freight. This is the last rule; no rule covers all three
                // freight screens.
                if ((item.screens_Rating) && (item.screens_RatingExpressFreight) && (item.screens_RatingPriraVikFreight))
                {
                    if ((!item.screens_RatingPackage) && (!item.screens_RatingTransitTime))
                    {
                        _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "General-DefaultRatingTypeVisibility-20160412", RatingTypeVisibilityType.Simple_And_Detailed.ToString());
                        _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "General-DefaultShipmentTypeVisibility-20160412", ShipmentTypeVisibilityType.Express_Freight_And_LTL_Freight.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Writes the rate display options: one charge type value derived from two flags, then two
        /// checkbox keys that are independent of it and of each other.
        /// </summary>
        internal void ApplyRateDisplayProfileSettings(List<ProfileItem> _ProfileItems, MIBEVIO_DisplayRateSettings item)
        {
            //OneRadioButtonIsToBeUsed
            if (_Parser.ProfileItemIsValid(_ProfileItems, "General-DefaultDisplayChargeType-20160330"))
            {
                // The net and list flags map to one stored value. Net on with list off gives
                // Net_Only, and net off with list on gives List_Only. Both on or both off matches
                // neither branch, and the stored charge type is kept unchanged.
                if (item.RatePackage_DisplayNetRate)
                {
                    if (!item.RatePackage_DisplayListRate)
                    {
                        _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "General-DefaultDisplayChargeType-20160330", DisplayChargeType.Net_Only.ToString());
                    }
                }
                // This branch cannot fire when the one above did, because it needs
                // RatePackage_DisplayNetRate to be false.
                if (!item.RatePackage_DisplayNetRate)
                {
                    if (item.RatePackage_DisplayListRate)
                    {
                        _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "General-DefaultDisplayChargeType-20160330", DisplayChargeType.List_Only.ToString());
                    }
                }
            }

            //CheckBoxes
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "General-DisableRateBreakdown-20160428")) && (item.Rate_DisableToolTips))
            {
                // The rate breakdown key is driven by Rate_DisableToolTips. As with every
                // ProfileSetBool call here, a false flag writes nothing.
                _ProfileItems = _Parser.ProfileSetBool(_ProfileItems, this._ProfileItem, "General-DisableRateBreakdown-20160428");
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "General-PromptReferencePrintingQuote-20160429")) && (item.RatePackage_PrintReferenceWithQuote))
            {
                // The reference-printing prompt is driven by RatePackage_PrintReferenceWithQuote,
                // in the same true-only way.
                _ProfileItems = _Parser.ProfileSetBool(_ProfileItems, this._ProfileItem, "General-PromptReferencePrintingQuote-20160429");
            }
        }

        /// <summary>
        /// Writes the tracking defaults. The search type and image path are written whenever their
        /// keys are valid, and the scan key only when tracking_DetailScans is true. These keys use
        /// underscores as separators, so they must be matched exactly as written.
        /// </summary>
        internal void ApplyTrackProfileSettings(List<ProfileItem> _ProfileItems, MIBEVIO_TrackSettings item)
        {
            //DropDown
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Trk_DfltSrchType_20160712")))
            {
                // Whatever ToString gives for tracking_defaultMethod is stored, without any
                // underscore replacement.
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Trk_DfltSrchType_20160712", item.tracking_defaultMethod.ToString());
            }

            //CheckBox
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Trk_ScnDnlw_20160712")) && (item.tracking_DetailScans))
            {
                // Written only when tracking_DetailScans is true; a false flag leaves the stored
                // scan setting in place.
                _ProfileItems = _Parser.ProfileSetBool(_ProfileItems, this._ProfileItem, "Trk_ScnDnlw_20160712");
            }

            //Store Filepath
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Trk_SpdPath_20160712")))
            {
                // tracking_ImagePath is passed without conversion. Nothing here checks the path's
                // form or whether it exists before it is stored.
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Trk_SpdPath_20160712", item.tracking_ImagePath);
            }
        }

        /// <summary>
        /// Writes the handling application type and eight basic type and amount slots. Each slot is
        /// guarded by a check on both its type key and its amount key, so a slot is written in full
        /// or not at all. When a slot is written, the text setter always runs before the decimal
        /// setter.
        /// </summary>
        internal void ApplyBasicHandlingProfileSettings(List<ProfileItem> _ProfileItems, MIBEVIO_HandlingSettings item)
        {
            //DropDown
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-HandlingChargeApplicationType-20151016")))
            {
                // This is the same key as the first write in ApplyAdvancedHandlingProfileSettings.
                // If a caller runs both methods, the later call's SelectedHandlingType is the one
                // that remains. The value is stored as raw ToString text, without the underscore
                // swap used for charge types below.
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-HandlingChargeApplicationType-20151016", item.SelectedHandlingType.ToString());
            }

            //TextBoxes
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Basic-GroundHandlingChargeType1-20150914")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Basic-GroundHandlingChargeAmount1-20150914")))
            {
                // Charge type names have underscores replaced by spaces, so an enum name of the
                // form A_B is stored as A B. The amount key below holds the matching number, and
                // reading the slot back depends on keeping the two keys in step.
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Basic-GroundHandlingChargeType1-20150914", item.RatePackage_GroundHandlingType.ToString().Replace("_", " "));
                // The amount is written through ProfileSetDecimal into the list that the type
                // write just returned, so both halves of the slot end up in the same list.
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Basic-GroundHandlingChargeAmount1-20150914", item.RatePackage_GroundHandlingAmount);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Basic-GroundHandlingChargeType2-20150914")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Basic-GroundHandlingChargeAmount2-20150914")))
            {
                // The second ground slot reads the Type2 and Amount2 members. It has its own
                // guard, so slot one can be written while slot two is skipped because one of its
                // keys is not valid.
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Basic-GroundHandlingChargeType2-20150914", item.RatePackage_GroundHandlingType2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Basic-GroundHandlingChargeAmount2-20150914", item.RatePackage_GroundHandlingAmount2);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Basic-ExpressHandlingChargeType1-20150914")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Basic-ExpressHandlingChargeAmount1-20150914")))
            {
                // The express slots follow the same two-key guard and the same underscore-to-space
                // conversion as the ground slots.
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Basic-ExpressHandlingChargeType1-20150914", item.RatePackage_ExpressHandlingType.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Basic-ExpressHandlingChargeAmount1-20150914", item.RatePackage_ExpressHandlingAmount);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Basic-ExpressHandlingChargeType2-20150914")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Basic-ExpressHandlingChargeAmount2-20150914")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Basic-ExpressHandlingChargeType2-20150914", item.RatePackage_ExpressHandlingType2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Basic-ExpressHandlingChargeAmount2-20150914", item.RatePackage_ExpressHandlingAmount2);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Basic-ExpFrt-HandlingChargeType1-20151027")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Basic-ExpFrt-HandlingChargeAmount1-20151027")))
            {
                // The express freight slots read the RateExpressFreight_ members of this handling
                // model, using the same guard, text and decimal order.
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Basic-ExpFrt-HandlingChargeType1-20151027", item.RateExpressFreight_ExpressFreightHandlingType.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Basic-ExpFrt-HandlingChargeAmount1-20151027", item.RateExpressFreight_ExpressFreightHandlingAmount);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Basic-ExpFrt-HandlingChargeType2-20151027")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Basic-ExpFrt-HandlingChargeAmount2-20151027")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Basic-ExpFrt-HandlingChargeType2-20151027", item.RateExpressFreight_ExpressFreightHandlingType2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Basic-ExpFrt-HandlingChargeAmount2-20151027", item.RateExpressFreight_ExpressFreightHandlingAmount2);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Basic-LTLFrgt-HandlingChargeType1-20151026")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Basic-LTLFrgt-HandlingChargeAmount1-20151026")))
            {
                // The LTL slots read RateLTL_HandlingType and RateLTL_HandlingAmount, and the
                // Type2 and Amount2 variants for the second slot. This is the method's last write.
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Basic-LTLFrgt-HandlingChargeType1-20151026", item.RateLTL_HandlingType.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Basic-LTLFrgt-HandlingChargeAmount1-20151026", item.RateLTL_HandlingAmount);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Basic-LTLFrgt-HandlingChargeType2-20151026")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Basic-LTLFrgt-HandlingChargeAmount2-20151026")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Basic-LTLFrgt-HandlingChargeType2-20151026", item.RateLTL_HandlingType2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Basic-LTLFrgt-HandlingChargeAmount2-20151026", item.RateLTL_HandlingAmount2);
            }
        }

        /// <summary>
        /// Writes the application type and the advanced per-service type and amount slots. The
        /// shape matches the basic method: both keys valid, then text, then decimal, with
        /// underscores in type names replaced by spaces. Every service has two slots, each guarded
        /// on its own, so any subset of slots can be written in one call.
        /// </summary>
        internal void ApplyAdvancedHandlingProfileSettings(List<ProfileItem> _ProfileItems, MIBEVIO_AdvancedHandlingSettings item)
        {
            //DropDown
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-HandlingChargeApplicationType-20151016")))
            {
                // This key is shared with the basic method's first write, and whichever of the two
                // methods runs last decides it.
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-HandlingChargeApplicationType-20151016", item.SelectedHandlingType.ToString());
            }

            //TextBoxes
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-FOHandlingChargeType1-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-FOHandlingChargeAmount1-20151016")))
            {
                // The first FO slot is fed from the Handling_FirstOvernight_ members. The next
                // slot takes the Type2 and Amount2 members, the pattern that every service below
                // repeats with its own member prefix.
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-FOHandlingChargeType1-20151016", item.Handling_FirstOvernight_Type.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-FOHandlingChargeAmount1-20151016", item.Handling_FirstOvernight_Amount);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-FOHandlingChargeType2-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-FOHandlingChargeAmount2-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-FOHandlingChargeType2-20151016", item.Handling_FirstOvernight_Type2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-FOHandlingChargeAmount2-20151016", item.Handling_FirstOvernight_Amount2);
            }
            // The PO slots read the Handling_PriorityOvernight_ members.
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-POHandlingChargeType1-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-POHandlingChargeAmount1-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-POHandlingChargeType1-20151016", item.Handling_PriorityOvernight_Type.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-POHandlingChargeAmount1-20151016", item.Handling_PriorityOvernight_Amount);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-POHandlingChargeType2-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-POHandlingChargeAmount2-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-POHandlingChargeType2-20151016", item.Handling_PriorityOvernight_Type2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-POHandlingChargeAmount2-20151016", item.Handling_PriorityOvernight_Amount2);
            }
            // The SO slots read the Handling_StandardOvernight_ members.
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-SOHandlingChargeType1-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-SOHandlingChargeAmount1-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-SOHandlingChargeType1-20151016", item.Handling_StandardOvernight_Type.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-SOHandlingChargeAmount1-20151016", item.Handling_StandardOvernight_Amount);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-SOHandlingChargeType2-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-SOHandlingChargeAmount2-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-SOHandlingChargeType2-20151016", item.Handling_StandardOvernight_Type2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-SOHandlingChargeAmount2-20151016", item.Handling_StandardOvernight_Amount2);
            }
            // The 2Day slots read Handling_2Day_. The 2DayAM slots after them read the separate
            // Handling_2DayAM_ members, so the two services never share values.
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-2DayHandlingChargeType1-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-2DayHandlingChargeAmount1-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-2DayHandlingChargeType1-20151016", item.Handling_2Day_Type.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-2DayHandlingChargeAmount1-20151016", item.Handling_2Day_Amount);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-2DayHandlingChargeType2-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-2DayHandlingChargeAmount2-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-2DayHandlingChargeType2-20151016", item.Handling_2Day_Type2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-2DayHandlingChargeAmount2-20151016", item.Handling_2Day_Amount2);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-2DayAMHandlingChargeType1-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-2DayAMHandlingChargeAmount1-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-2DayAMHandlingChargeType1-20151016", item.Handling_2DayAM_Type.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-2DayAMHandlingChargeAmount1-20151016", item.Handling_2DayAM_Amount);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-2DayAMHandlingChargeType2-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-2DayAMHandlingChargeAmount2-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-2DayAMHandlingChargeType2-20151016", item.Handling_2DayAM_Type2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-2DayAMHandlingChargeAmount2-20151016", item.Handling_2DayAM_Amount2);
            }
            // The ExpSav slots read the Handling_ExpressSaver_ members.
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-ExpSavHandlingChargeType1-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-ExpSavHandlingChargeAmount1-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-ExpSavHandlingChargeType1-20151016", item.Handling_ExpressSaver_Type.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-ExpSavHandlingChargeAmount1-20151016", item.Handling_ExpressSaver_Amount);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-ExpSavHandlingChargeType2-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-ExpSavHandlingChargeAmount2-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-ExpSavHandlingChargeType2-20151016", item.Handling_ExpressSaver_Type2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-ExpSavHandlingChargeAmount2-20151016", item.Handling_ExpressSaver_Amount2);
            }
            // The Ground slots are guarded only by their keys. The Ground MWT slots that follow
            // are written separately and do not copy from these.
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-GroundHandlingChargeType1-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-GroundHandlingChargeAmount1-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-GroundHandlingChargeType1-20151016", item.Handling_Ground_Type.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-GroundHandlingChargeAmount1-20151016", item.Handling_Ground_Amount);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-GroundHandlingChargeType2-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-GroundHandlingChargeAmount2-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-GroundHandlingChargeType2-20151016", item.Handling_Ground_Type2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-GroundHandlingChargeAmount2-20151016", item.Handling_Ground_Amount2);
            }
            // The first Ground MWT slot has a third condition,
            // Handling_GroundMwtDifferentHandlingThenGround. While that flag is false, this slot
            // keeps its stored values even when both of its keys are valid. Its members end in 1,
            // not in an empty suffix like the other first slots.
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-GroundMWTHandlingChargeType1-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-GroundMWTHandlingChargeAmount1-20151016")) && (item.Handling_GroundMwtDifferentHandlingThenGround))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-GroundMWTHandlingChargeType1-20151016", item.Handling_GroundMWT_Type1.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-GroundMWTHandlingChargeAmount1-20151016", item.Handling_GroundMWT_Amount1);
            }
            // The second Ground MWT slot has no flag condition and is written whenever both of its
            // keys are valid, whatever the flag above holds.
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-GroundMWTHandlingChargeType2-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-GroundMWTHandlingChargeAmount2-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-GroundMWTHandlingChargeType2-20151016", item.Handling_GroundMWT_Type2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-GroundMWTHandlingChargeAmount2-20151016", item.Handling_GroundMWT_Amount2);
            }
            // The HomeDel slots read the Handling_HomeDelivery_ members.
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-HomeDelHandlingChargeType1-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-HomeDelHandlingChargeAmount1-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-HomeDelHandlingChargeType1-20151016", item.Handling_HomeDelivery_Type.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-HomeDelHandlingChargeAmount1-20151016", item.Handling_HomeDelivery_Amount);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-HomeDelHandlingChargeType2-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-HomeDelHandlingChargeAmount2-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-HomeDelHandlingChargeType2-20151016", item.Handling_HomeDelivery_Type2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-HomeDelHandlingChargeAmount2-20151016", item.Handling_HomeDelivery_Amount2);
            }
            // The EuropeFirst and IntlFirst slots read the Handling_EuropeFirst_ and
            // Handling_InternationalFirst_ members respectively.
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-EuropeFirstHandlingChargeType1-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-EuropeFirstHandlingChargeAmount1-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-EuropeFirstHandlingChargeType1-20151016", item.Handling_EuropeFirst_Type.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-EuropeFirstHandlingChargeAmount1-20151016", item.Handling_EuropeFirst_Amount);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-EuropeFirstHandlingChargeType2-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-EuropeFirstHandlingChargeAmount2-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-EuropeFirstHandlingChargeType2-20151016", item.Handling_EuropeFirst_Type2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-EuropeFirstHandlingChargeAmount2-20151016", item.Handling_EuropeFirst_Amount2);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-IntlFirstHandlingChargeType1-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-IntlFirstHandlingChargeAmount1-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-IntlFirstHandlingChargeType1-20151016", item.Handling_InternationalFirst_Type.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-IntlFirstHandlingChargeAmount1-20151016", item.Handling_InternationalFirst_Amount);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-IntlFirstHandlingChargeType2-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-IntlFirstHandlingChargeAmount2-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-IntlFirstHandlingChargeType2-20151016", item.Handling_InternationalFirst_Type2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-IntlFirstHandlingChargeAmount2-20151016", item.Handling_InternationalFirst_Amount2);
            }
            // The IntlPriority and IntlEcon slots read the Handling_InternationalPriority_ and
            // Handling_InternationalEconomy_ members.
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-IntlPriorityHandlingChargeType1-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-IntlPriorityHandlingChargeAmount1-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-IntlPriorityHandlingChargeType1-20151016", item.Handling_InternationalPriority_Type.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-IntlPriorityHandlingChargeAmount1-20151016", item.Handling_InternationalPriority_Amount);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-IntlPriorityHandlingChargeType2-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-IntlPriorityHandlingChargeAmount2-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-IntlPriorityHandlingChargeType2-20151016", item.Handling_InternationalPriority_Type2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-IntlPriorityHandlingChargeAmount2-20151016", item.Handling_InternationalPriority_Amount2);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-IntlEconHandlingChargeType1-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-IntlEconHandlingChargeAmount1-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-IntlEconHandlingChargeType1-20151016", item.Handling_InternationalEconomy_Type.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-IntlEconHandlingChargeAmount1-20151016", item.Handling_InternationalEconomy_Amount);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-IntlEconHandlingChargeType2-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-IntlEconHandlingChargeAmount2-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-IntlEconHandlingChargeType2-20151016", item.Handling_InternationalEconomy_Type2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-IntlEconHandlingChargeAmount2-20151016", item.Handling_InternationalEconomy_Amount2);
            }
            // The 1Day, 2Day and 3Day freight slots each read their own Handling_ freight members;
            // the key names differ only in the leading digit.
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-1DayFreightHandlingChargeType1-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-1DayFreightHandlingChargeAmount1-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-1DayFreightHandlingChargeType1-20151016", item.Handling_1DayFreight_Type.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-1DayFreightHandlingChargeAmount1-20151016", item.Handling_1DayFreight_Amount);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-1DayFreightHandlingChargeType2-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-1DayFreightHandlingChargeAmount2-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-1DayFreightHandlingChargeType2-20151016", item.Handling_1DayFreight_Type2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-1DayFreightHandlingChargeAmount2-20151016", item.Handling_1DayFreight_Amount2);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-2DayFreightHandlingChargeType1-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-2DayFreightHandlingChargeAmount1-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-2DayFreightHandlingChargeType1-20151016", item.Handling_2DayFreight_Type.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-2DayFreightHandlingChargeAmount1-20151016", item.Handling_2DayFreight_Amount);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-2DayFreightHandlingChargeType2-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-2DayFreightHandlingChargeAmount2-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-2DayFreightHandlingChargeType2-20151016", item.Handling_2DayFreight_Type2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-2DayFreightHandlingChargeAmount2-20151016", item.Handling_2DayFreight_Amount2);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-3DayFreightHandlingChargeType1-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-3DayFreightHandlingChargeAmount1-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-3DayFreightHandlingChargeType1-20151016", item.Handling_3DayFreight_Type.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-3DayFreightHandlingChargeAmount1-20151016", item.Handling_3DayFreight_Amount);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-3DayFreightHandlingChargeType2-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-3DayFreightHandlingChargeAmount2-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-3DayFreightHandlingChargeType2-20151016", item.Handling_3DayFreight_Type2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-3DayFreightHandlingChargeAmount2-20151016", item.Handling_3DayFreight_Amount2);
            }
            // The international freight slots read the Handling_InternationalPriorityFreight_ and
            // Handling_InternationalEconomyFreight_ members.
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-IntlPOFrtHandlingChargeType1-20151027")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-IntlPOFrtHandlingChargeAmount1-20151027")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-IntlPOFrtHandlingChargeType1-20151027", item.Handling_InternationalPriorityFreight_Type.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-IntlPOFrtHandlingChargeAmount1-20151027", item.Handling_InternationalPriorityFreight_Amount);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-IntlPOFrtHandlingChargeType2-20151027")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-IntlPOFrtHandlingChargeAmount2-20151027")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-IntlPOFrtHandlingChargeType2-20151027", item.Handling_InternationalPriorityFreight_Type2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-IntlPOFrtHandlingChargeAmount2-20151027", item.Handling_InternationalPriorityFreight_Amount2);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-IntlEconFrtHandlingChargeType1-20151027")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-IntlEconFrtHandlingChargeAmount1-20151027")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-IntlEconFrtHandlingChargeType1-20151027", item.Handling_InternationalEconomyFreight_Type.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-IntlEconFrtHandlingChargeAmount1-20151027", item.Handling_InternationalEconomyFreight_Amount);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-IntlEconFrtHandlingChargeType2-20151027")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-IntlEconFrtHandlingChargeAmount2-20151027")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-IntlEconFrtHandlingChargeType2-20151027", item.Handling_InternationalEconomyFreight_Type2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-IntlEconFrtHandlingChargeAmount2-20151027", item.Handling_InternationalEconomyFreight_Amount2);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-LTLFrtPOHandlingChargeType1-20151028")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-LTLFrtPOHandlingChargeAmount1-20151028")))
            {
                // The LTLFrtPO keys take their values from the Handling_LTLFreight_ members.
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-LTLFrtPOHandlingChargeType1-20151028", item.Handling_LTLFreight_Type.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-LTLFrtPOHandlingChargeAmount1-20151028", item.Handling_LTLFreight_Amount);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-LTLFrtPOHandlingChargeType2-20151028")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-LTLFrtPOHandlingChargeAmount2-20151028")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-LTLFrtPOHandlingChargeType2-20151028", item.Handling_LTLFreight_Type2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-LTLFrtPOHandlingChargeAmount2-20151028", item.Handling_LTLFreight_Amount2);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-LTLFrtEconHandlingChargeType1-20151027")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-LTLFrtEconHandlingChargeAmount1-20151027")))
            {
                // The LTLFrtEcon keys take their values from the Handling_FXNLHandlingType and
                // Handling_FXNLHandlingAmount members, and from their 2 variants in the next slot.
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-LTLFrtEconHandlingChargeType1-20151027", item.Handling_FXNLHandlingType.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-LTLFrtEconHandlingChargeAmount1-20151027", item.Handling_FXNLHandlingAmount);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-LTLFrtEconHandlingChargeType2-20151027")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-LTLFrtEconHandlingChargeAmount2-20151027")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-LTLFrtEconHandlingChargeType2-20151027", item.Handling_FXNLHandlingType2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-LTLFrtEconHandlingChargeAmount2-20151027", item.Handling_FXNLHandlingAmount2);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-SmartPostHandlingChargeType1-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-SmartPostHandlingChargeAmount1-20151016")))
            {
                // This slot reads RatePackage_-prefixed members of the advanced model rather than
                // the Handling_-prefixed ones used by the other services.
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-SmartPostHandlingChargeType1-20151016", item.RatePackage_SmartPostHandlingType.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-SmartPostHandlingChargeAmount1-20151016", item.RatePackage_SmartPostHandlingAmount);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-SmartPostHandlingChargeType2-20151016")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-SmartPostHandlingChargeAmount2-20151016")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-SmartPostHandlingChargeType2-20151016", item.RatePackage_SmartPostHandlingType2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-SmartPostHandlingChargeAmount2-20151016", item.RatePackage_SmartPostHandlingAmount2);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-FOFreightHandlingChargeType1-20151026")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-FOFreightHandlingChargeAmount1-20151026")))
            {
                // The FOFreight slots read the Handling_FOFreightHandling members. The second slot
                // is the method's last write, and the list it returns is held only in the
                // parameter.
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-FOFreightHandlingChargeType1-20151026", item.Handling_FOFreightHandlingType.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-FOFreightHandlingChargeAmount1-20151026", item.Handling_FOFreightHandlingAmount);
            }
            if ((_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-FOFreightHandlingChargeType2-20151026")) && (_Parser.ProfileItemIsValid(_ProfileItems, "Hnd-Adv-FOFreightHandlingChargeAmount2-20151026")))
            {
                _ProfileItems = _Parser.ProfileSetString(_ProfileItems, this._ProfileItem, "Hnd-Adv-FOFreightHandlingChargeType2-20151026", item.Handling_FOFreightHandlingType2.ToString().Replace("_", " "));
                _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, this._ProfileItem, "Hnd-Adv-FOFreightHandlingChargeAmount2-20151026", item.Handling_FOFreightHandlingAmount2);
            }
        }
		#endregion Methods
    }
}
