/*
 * Reads per-user profile items through ProfileParser and writes their values onto a shipment, a
 * rating screen state object and the combo box option lists. InitializeHandler supplies those four
 * pieces of shared state, ApplyProfileToRatingScreen then runs the package, general, LTL freight
 * and special service passes in that order, and the Get methods hand the stored objects back. Most
 * settings follow one pattern: if the item is enabled, its string, bool or decimal value is read,
 * enum text is parsed with Enum.TryParse, and text that fails to parse leaves the target as it
 * was. A disabled item either resets its target to a default or leaves it alone, depending on the
 * setting. The default sender is not written here; it is published as a ChangeSenderRequested
 * event for other code to act on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;

using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.Client.Infrastructure.Events;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects;
using PriraVik.Rating.BusinessObjects.Utilities;
using PriraVik.Desktop.Rating.Models;
using PriraVik.Rating.BusinessObjects.Enums;
using PriraVik.Rating.BusinessObjects.Models;
using PriraVik.Rating.BusinessObjects.Profiles;
using ShipmentType = PriraVik.Rating.BusinessObjects.Enums.ShipmentType;

namespace PriraVik.Desktop.Rating.Utilities
{
    public class ProfileSettingsHandler
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        /// <summary>
        /// Every profile lookup below goes through this parser, always passing _ProfileItems with a
        /// fixed key string; the key must match the item's key exactly for the setting to be found.
        /// </summary>
        private ProfileParser _Parser = new ProfileParser();
        /// <summary>
        /// Until InitializeHandler runs, these initializers are what the Apply methods work on: an
        /// empty profile item list and freshly created shipment, screen and collection objects.
        /// </summary>
        private List<ProfileItem> _ProfileItems = new List<ProfileItem>();
        private ShipmentLite _Shipment = new ShipmentLite();
        private RatingScreenInformation _Screen = new RatingScreenInformation();
        private RatingScreenComboBoxCollections _Collections = new RatingScreenComboBoxCollections();

        public ProfileSettingsHandler(IUnityContainer container, IEventAggregator eventAggregator)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
        }

        /// <summary>
        /// Replaces all four working objects at once without null checks, so a null argument only
        /// surfaces later when an Apply method dereferences it. Call this before
        /// ApplyProfileToRatingScreen or ApplyShipmentTypeVisibility so they act on the caller's
        /// data rather than the field initializers.
        /// </summary>
        public void InitializeHandler(ShipmentLite shipment, RatingScreenInformation screen, List<ProfileItem> profileItems, RatingScreenComboBoxCollections collections)
        {
            _Shipment = shipment;
            _Screen = screen;
            _ProfileItems = profileItems;
            _Collections = collections;
        }
        /// <summary>
        /// Applies the enabled user profile settings to the rating screen
        /// </summary>
        public void ApplyProfileToRatingScreen(ObservableCollection<RatingPackage> packages)
        {
            // The package pass must run first, because the general pass reads
            // _Screen.RateRequireDimensions and _Screen.IsOneRateEnabled, which this call sets.
            ApplyPackageProfileSettings();
            // With a null package collection, the general and LTL passes are skipped entirely, so
            // rating type and shipment type lists, weights, the default sender event, the
            // recipient country and the dimension-driven rating type override are not applied at
            // all.
            if (packages != null)
            {
                ApplyGeneralProfileSettings(packages);
                ApplyLTLFreightProfileSettings(packages);
            }
            ApplySpecialServiceSettings();

            // Handling charge type is handled outside the passes: an enabled item whose text
            // parses sets the screen value, an enabled item that fails to parse leaves it
            // unchanged, and a disabled item resets it to None.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-HandlingChargeApplicationType-20151016"))
            {
                HandlingChargeApplicationType eHandlingChargeApplicationType = HandlingChargeApplicationType.None;
                if (Enum.TryParse<HandlingChargeApplicationType>(_Parser.ProfileGetString(_ProfileItems, "Hnd-HandlingChargeApplicationType-20151016"), out eHandlingChargeApplicationType))
                {
                    _Screen.HandlingChargeApplicationType = eHandlingChargeApplicationType;
                }
            }
            else
            {
                _Screen.HandlingChargeApplicationType = HandlingChargeApplicationType.None;
            }
        }
        
        /// <summary>
        /// Sets signature, home delivery, return, alcohol, COD, drop off and priority alert
        /// defaults. Unlike several other passes, every setting here is reset to None or false when
        /// its item is disabled, so switching a profile item off clears a value left by an earlier
        /// run.
        /// </summary>
        private void ApplySpecialServiceSettings()
        {
            SignatureTypes eSignatureType = SignatureTypes.NONE;
            HomeDeliveryType eHomeDeliveryType = HomeDeliveryType.None;
            ReturnType eReturnType = ReturnType.None;
            DropOffTypes eDropOffType = DropOffTypes.None;
            PriorityAlertType ePriorityAlertType = PriorityAlertType.None;

            // The else branches below assign the local variables, which still hold their None
            // initializers because Enum.TryParse only runs inside the enabled branch.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "SpecSvc-SignatureType-20170718"))
            {
                if (Enum.TryParse<SignatureTypes>(_Parser.ProfileGetString(_ProfileItems, "SpecSvc-SignatureType-20170718"), out eSignatureType))
                {
                    _Screen.SelectedSignatureType = eSignatureType;
                }
            }
            else
            {
                _Screen.SelectedSignatureType = eSignatureType;
            }

            if (_Parser.ProfileItemEnabled(_ProfileItems, "SpecSvc-HomeDeliveryType-20170719"))
            {
                if (Enum.TryParse<HomeDeliveryType>(_Parser.ProfileGetString(_ProfileItems, "SpecSvc-HomeDeliveryType-20170719"), out eHomeDeliveryType))
                {
                    _Screen.SelectedHomeDeliveryType = eHomeDeliveryType;
                }
            }
            else
            {
                _Screen.SelectedHomeDeliveryType = eHomeDeliveryType;
            }

            if (_Parser.ProfileItemEnabled(_ProfileItems, "SpecSvc-ReturnsType-20170719"))
            {
                if (Enum.TryParse<ReturnType>(_Parser.ProfileGetString(_ProfileItems, "SpecSvc-ReturnsType-20170719"), out eReturnType))
                {
                    _Screen.SelectedReturnType = eReturnType;
                }
            }
            else
            {
                _Screen.SelectedReturnType = eReturnType;
            }

            // Boolean items are read with ProfileGetBool only when enabled; a disabled item forces
            // false rather than keeping the previous screen value.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "SpecSvc-EnableAlcohol-20170720"))
            {
                _Screen.IsAlcoholEnabled = _Parser.ProfileGetBool(_ProfileItems, "SpecSvc-EnableAlcohol-20170720");
            }
            else
            {
                _Screen.IsAlcoholEnabled = false;
            }

            if (_Parser.ProfileItemEnabled(_ProfileItems, "SpecSvc-EnableCOD-20170721"))
            {
                _Screen.IsCODEnabled = _Parser.ProfileGetBool(_ProfileItems, "SpecSvc-EnableCOD-20170721");
            }
            else
            {
                _Screen.IsCODEnabled = false;
            }

            // Drop off type is stored on the shipment, not on the screen, unlike the signature,
            // delivery and return types above.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "SpecSvc-DropOffType-20170721"))
            {
                if (Enum.TryParse<DropOffTypes>(_Parser.ProfileGetString(_ProfileItems, "SpecSvc-DropOffType-20170721"), out eDropOffType))
                {
                    _Shipment.DropOffType = eDropOffType;
                }
            }
            else
            {
                _Shipment.DropOffType = DropOffTypes.None;
            }

            // Priority alert type is written to both the shipment's special services and the
            // screen so the two stay in step; on parse failure, neither one changes.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "SpecSvc-PriorityAlertType-20170803"))
            {
                if (Enum.TryParse<PriorityAlertType>(_Parser.ProfileGetString(_ProfileItems, "SpecSvc-PriorityAlertType-20170803"), out ePriorityAlertType))
                {
                    _Shipment.ShipmentSpecialServices.PAType = ePriorityAlertType;
                    _Screen.PriorityAlertType = ePriorityAlertType;
                }
            }
            else
            {
                _Shipment.ShipmentSpecialServices.PAType = PriorityAlertType.None;
                _Screen.PriorityAlertType = PriorityAlertType.None;
            }
        }

        /// <summary>
        /// Applies LTL freight defaults to every package and to the screen, then the freight
        /// direct, FSQ tab, sender-on-top and small package rating flags. The freight class,
        /// packaging, payor and payment terms items leave their targets untouched when disabled;
        /// the remaining settings reset to None or false.
        /// </summary>
        private void ApplyLTLFreightProfileSettings(ObservableCollection<RatingPackage> packages)
        {
            // For example, a freight class item whose text parses is written to each package in
            // turn. Because the screen's quick quote freight class is assigned inside the same
            // loop, an empty package collection leaves that screen value unchanged.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "LTLFreight-FreightClass-20150928"))
            {
                LTLNMFCClassType eLTLNMFCClass = LTLNMFCClassType.NONE;
                if (Enum.TryParse<LTLNMFCClassType>(_Parser.ProfileGetString(_ProfileItems, "LTLFreight-FreightClass-20150928"), out eLTLNMFCClass))
                {
                    foreach (RatingPackage package in packages)
                    {
                        package.SelectedFreightClass = eLTLNMFCClass;
                        _Screen.SelectedLTLQuickQuoteFreightClass = eLTLNMFCClass;
                    }
                }
            }
            // Packaging type goes only to the packages; the screen has no matching field set here.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "LTLFreight-PackageType-20150928"))
            {
                LTLPackaging eLTLPackagingType = LTLPackaging.NONE;
                if (Enum.TryParse<LTLPackaging>(_Parser.ProfileGetString(_ProfileItems, "LTLFreight-PackageType-20150928"), out eLTLPackagingType))
                {
                    foreach (RatingPackage package in packages)
                    {
                        package.SelectedLTLFreightPackageType = eLTLPackagingType;
                    }
                }
            }
            if (_Parser.ProfileItemEnabled(_ProfileItems, "LTLFreight-PaymentType-20150929"))
            {
                FreightPayorRoleType eFreightPayorRoleType = FreightPayorRoleType.NONE;
                if (Enum.TryParse<FreightPayorRoleType>(_Parser.ProfileGetString(_ProfileItems, "LTLFreight-PaymentType-20150929"), out eFreightPayorRoleType))
                {
                    _Screen.SelectedFreightPayorRoleType = eFreightPayorRoleType;
                }
            }
            if (_Parser.ProfileItemEnabled(_ProfileItems, "LTLFreight-PaymentTerms-20150929"))
            {
                PaymentTypesLTL ePaymentType = PaymentTypesLTL.NONE;
                if (Enum.TryParse<PaymentTypesLTL>(_Parser.ProfileGetString(_ProfileItems, "LTLFreight-PaymentTerms-20150929"), out ePaymentType))
                {
                    _Screen.SelectedLTLPaymentType = ePaymentType;
                }
            }

            FreightDirectType eFreightDirectType = FreightDirectType.None;
            // The stored text is first passed through GetEnumValue.GetEnumValueFromDescription,
            // and that result's ToString is what Enum.TryParse reads, so the profile value need
            // not be written as the enum member name itself.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "LTLFreight-FreightDirectType-20210914"))
            {
                if (Enum.TryParse<FreightDirectType>(GetEnumValue.GetEnumValueFromDescription<FreightDirectType>(_Parser.ProfileGetString(_ProfileItems, "LTLFreight-FreightDirectType-20210914")).ToString(), out eFreightDirectType))
                {
                    _Screen.SelectedFreightDirectType = eFreightDirectType;
                }
            }
            else
            {
                _Screen.SelectedFreightDirectType = eFreightDirectType;
            }

            // The FSQ tab visibility, both sender-on-top flags and the small package rating flag
            // all fall back to false when their items are disabled.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "FSQFreight-ShowTab-20161201"))
            {
                _Screen.IsFSQTabVisible = _Parser.ProfileGetBool(_ProfileItems, "FSQFreight-ShowTab-20161201");
            }
            else
            {
                _Screen.IsFSQTabVisible = false;
            }

            if (_Parser.ProfileItemEnabled(_ProfileItems, "FSQFreight-SenderOnTop-20161015"))
            {
                _Screen.IsFSQSenderOnTop = _Parser.ProfileGetBool(_ProfileItems, "FSQFreight-SenderOnTop-20161015");
            }
            else
            {
                _Screen.IsFSQSenderOnTop = false;
            }
            if (_Parser.ProfileItemEnabled(_ProfileItems, "MainTab-SenderOnTop-20171006"))
            {
                _Screen.IsMainSenderOnTop = _Parser.ProfileGetBool(_ProfileItems, "MainTab-SenderOnTop-20171006");
            }
            else
            {
                _Screen.IsMainSenderOnTop = false;
            }

            if (_Parser.ProfileItemEnabled(_ProfileItems, "IncludeSmallPackageRating-20180512"))
            {
                _Screen.IncludeSmallPackageEnabled = _Parser.ProfileGetBool(_ProfileItems, "IncludeSmallPackageRating-20180512");
            }
            else
            {
                _Screen.IncludeSmallPackageEnabled = false;
            }
        }

        /// <summary>
        /// Sets One Rate, SmartPost endorsement and hub, residential delivery, required dimensions,
        /// broker selection and commodities tab defaults. The One Rate, SmartPost and residential
        /// items leave their targets unchanged when disabled, whereas required dimensions, broker
        /// type and the commodities tab are reset.
        /// </summary>
        private void ApplyPackageProfileSettings()
        {
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Pkg-IsOneRateEnabled-20150910"))
            {
                // IsOneRateEnabled is later used in ApplyGeneralProfileSettings to add the One
                // Rate box sizes to the package type list, which is why this pass has to run
                // before that one.
                _Screen.IsOneRateEnabled = _Parser.ProfileGetBool(_ProfileItems, "Pkg-IsOneRateEnabled-20150910");
            }
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Pkg-DefaultSmartPostEndorsementType-20150914"))
            {
                SmartPostEndorsementTypes eSmartPostEndorsement = SmartPostEndorsementTypes.NONE;
                if (Enum.TryParse<SmartPostEndorsementTypes>(_Parser.ProfileGetString(_ProfileItems, "Pkg-DefaultSmartPostEndorsementType-20150914"), out eSmartPostEndorsement))
                {
                    _Shipment.SmartPost.EndorsementType = eSmartPostEndorsement;
                }
            }
            // The hub ID is copied as text without any parsing, so whatever string the profile
            // holds becomes the shipment's SmartPost hub.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Pkg-DefaultSmartPostHubID-20150914"))
            {
                string smartPostHubID = _Parser.ProfileGetString(_ProfileItems, "Pkg-DefaultSmartPostHubID-20150914");
                _Shipment.SmartPost.HubID = smartPostHubID;
            }
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Pkg-DefaultResidential-20160407"))
            {
                _Shipment.Recipient.IsResidential = _Parser.ProfileGetBool(_ProfileItems, "Pkg-DefaultResidential-20160407");
            }
            // RateRequireDimensions feeds the general pass: when true, it forces the selected
            // rating type to PackageGroup regardless of the profile's rating type item.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Pkg-RequireDimensions-20160407"))
            {
                _Screen.RateRequireDimensions = _Parser.ProfileGetBool(_ProfileItems, "Pkg-RequireDimensions-20160407");
            }
            else
            {
                _Screen.RateRequireDimensions = false;
            }
            // A parsed broker type other than None both marks broker selection on the shipment and
            // sets the screen type. A parsed None changes neither, and a disabled item resets only
            // the screen type, leaving BrokerSelect as it was.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Pkg-SelectBrokerType-20160426"))
            {
                BrokerType eBrokerClearanceBrokerage = BrokerType.None;
                if (Enum.TryParse<BrokerType>(GetEnumValue.GetEnumValueFromDescription<BrokerType>(_Parser.ProfileGetString(_ProfileItems, "Pkg-SelectBrokerType-20160426")).ToString(), out eBrokerClearanceBrokerage))
                {
                    if (eBrokerClearanceBrokerage != BrokerType.None)
                    {
                        _Shipment.ShipmentSpecialServices.BrokerSelect = true;
                        _Screen.BrokerClearanceBrokerageType = eBrokerClearanceBrokerage;
                    }
                }
            }
            else
            {
                _Screen.BrokerClearanceBrokerageType = BrokerType.None;
            }

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Commodities-ShowTab-20230503"))
            {
                _Screen.IsCommoditiesTabVisible = _Parser.ProfileGetBool(_ProfileItems, "Commodities-ShowTab-20230503");
            }
            else
            {
                _Screen.IsCommoditiesTabVisible = false;
            }
        }

        /// <summary>
        /// Applies display flags, rating, shipment, charge, service, package and weight types,
        /// default weight, dimension units, currency, the sender, the rating and shipment type
        /// lists and the recipient country. Several defaults are checked against the option lists
        /// in _Collections, so a profile value that is missing from a list falls back to a fixed
        /// default instead of selecting something the combo box cannot show.
        /// </summary>
        public void ApplyGeneralProfileSettings(ObservableCollection<RatingPackage> packages)
        {
            // These three display flags are reset to false when disabled, so they never keep a
            // value from an earlier profile.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "General-DisableRateBreakdown-20160428"))
            {
                _Screen.IsRateBreakdownDisabled = _Parser.ProfileGetBool(_ProfileItems, "General-DisableRateBreakdown-20160428");
            }
            else
            {
                _Screen.IsRateBreakdownDisabled = false;
            }

            if (_Parser.ProfileItemEnabled(_ProfileItems, "General-PromptReferencePrintingQuote-20160429"))
            {
                _Screen.IsPromptForReference = _Parser.ProfileGetBool(_ProfileItems, "General-PromptReferencePrintingQuote-20160429");
            }
            else
            {
                _Screen.IsPromptForReference = false;
            }

            if (_Parser.ProfileItemEnabled(_ProfileItems, "General-DisplayRateZone-20191211"))
            {
                _Screen.IsDisplayRateZoneEnabled = _Parser.ProfileGetBool(_ProfileItems, "General-DisplayRateZone-20191211");
            }
            else
            {
                _Screen.IsDisplayRateZoneEnabled = false;
            }

            if (_Parser.ProfileItemEnabled(_ProfileItems, "General-SelectedRatingType-20150911"))
            {
                RatingType eRatingType = RatingType.NONE;
                var temp = GetEnumValue.GetEnumValueFromDescription<RatingType>(_Parser.ProfileGetString(_ProfileItems, "General-SelectedRatingType-20150911"));
                if (Enum.TryParse<RatingType>(temp.ToString(), out eRatingType))
                {
                    _Screen.SelectedRatingType = eRatingType;
                }
            }
            // Runs after the rating type item, so it overrides it. For example, with a profile
            // rating type of Package and RateRequireDimensions true, the screen ends up on
            // PackageGroup.
            if (_Screen.RateRequireDimensions)
            {
                _Screen.SelectedRatingType = RatingType.PackageGroup;
            }
            if (_Parser.ProfileItemEnabled(_ProfileItems, "General-SelectedShipmentType-20150924"))
            {
                ShipmentType eShipmentType = ShipmentType.NONE;
                var temp = GetEnumValue.GetEnumValueFromDescription<ShipmentType>(_Parser.ProfileGetString(_ProfileItems, "General-SelectedShipmentType-20150924"));
                if (Enum.TryParse<ShipmentType>(temp.ToString(), out eShipmentType))
                {
                    _Screen.SelectedShipmentType = eShipmentType;
                }
            }
            // Unlike the rating and shipment type items, a disabled charge type item resets the
            // screen to DisplayChargeType.NONE.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "General-DefaultDisplayChargeType-20160330"))
            {
                DisplayChargeType eDisplayChargeType = DisplayChargeType.NONE;
                var temp = GetEnumValue.GetEnumValueFromDescription<DisplayChargeType>(_Parser.ProfileGetString(_ProfileItems, "General-DefaultDisplayChargeType-20160330"));
                if (Enum.TryParse<DisplayChargeType>(temp.ToString(), out eDisplayChargeType))
                {
                    _Screen.SelectedDisplayChargeType = eDisplayChargeType;
                }
            }
            else
            {
                _Screen.SelectedDisplayChargeType = DisplayChargeType.NONE;
            }
            if (_Parser.ProfileItemEnabled(_ProfileItems, "General-DefaultServiceType-20150910"))
            {
                ServiceType eServiceType = ServiceType.NONE;
                if (Enum.TryParse<ServiceType>(_Parser.ProfileGetString(_ProfileItems, "General-DefaultServiceType-20150910"), out eServiceType))
                {
                    // The parsed service type is used only if the service type list already offers
                    // it; otherwise, both the shipment and the screen are set to ServiceType.NONE,
                    // so the two never disagree.
                    if (_Collections.ServiceTypes.Contains(eServiceType))
                    {
                        _Shipment.ServiceType = eServiceType;
                        _Screen.SelectedServiceType = eServiceType;
                    }
                    else
                    {
                        _Shipment.ServiceType = ServiceType.NONE;
                        _Screen.SelectedServiceType = ServiceType.NONE;
                    }
                }
            }
            if (_Parser.ProfileItemEnabled(_ProfileItems, "General-DefaultPackageType-20150914"))
            {
                PackageTypes ePackageType = PackageTypes.NONE;
                if (Enum.TryParse<PackageTypes>(_Parser.ProfileGetString(_ProfileItems, "General-DefaultPackageType-20150914"), out ePackageType))
                {
                    // When One Rate is on, the four box sizes are appended to the package type
                    // list before the membership check below, which lets a profile default such as
                    // MediumBox be selected. This block is reached only when the package type item
                    // is enabled and parses.
                    if (_Screen.IsOneRateEnabled == true)
                    {
                        _Collections.PackageTypes.Add(PackageTypes.SmallBox);
                        _Collections.PackageTypes.Add(PackageTypes.MediumBox);
                        _Collections.PackageTypes.Add(PackageTypes.LargeBox);
                        _Collections.PackageTypes.Add(PackageTypes.ExtraLargeBox);
                    }
                    // A package type the list does not offer falls back to YourPackaging on the
                    // screen; the shipment is not given a package type here.
                    if (_Collections.PackageTypes.Contains(ePackageType))
                    {
                        _Screen.SelectedPackageType = ePackageType;
                    }
                    else
                    {
                        _Screen.SelectedPackageType = PackageTypes.YourPackaging;
                    }
                }
            }
            if (_Parser.ProfileItemEnabled(_ProfileItems, "General-DefaultWeightType-20150914"))
            {
                WeightType eWeightType = WeightType.NONE;
                if (Enum.TryParse<WeightType>(_Parser.ProfileGetString(_ProfileItems, "General-DefaultWeightType-20150914"), out eWeightType))
                {
                    // A weight unit missing from the weight type list falls back to USE_POUNDS.
                    if (_Collections.WeightTypes.Contains(eWeightType))
                    {
                        _Shipment.WeightType = eWeightType;
                    }
                    else
                    {
                        _Shipment.WeightType = WeightType.USE_POUNDS;
                    }
                }
            }
            // The profile weight is stored on the screen and copied to every package. When the
            // item is disabled, every package weight is set to 0 while the screen weight is left
            // as it was.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "General-DefaultWeight-20201125"))
            {
                _Screen.Weight = _Parser.ProfileGetDecimal(_ProfileItems, "General-DefaultWeight-20201125");
                foreach (var package in packages)
                {
                    package.Weight = _Screen.Weight;
                }
            }
            else
            {
                foreach (var package in packages)
                {
                    package.Weight = 0;
                }
            }

            // Dimension units are applied per package only after a successful parse; USE_INCHES is
            // merely the local initializer and is not written on failure.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "General-DefaultDimensionMeasurementType-20150914"))
            {
                DimensionMeasurementType eDimensionMeasurementType = DimensionMeasurementType.USE_INCHES;
                if (Enum.TryParse<DimensionMeasurementType>(_Parser.ProfileGetString(_ProfileItems, "General-DefaultDimensionMeasurementType-20150914"), out eDimensionMeasurementType))
                {
                    foreach (RatingPackage package in packages)
                    {
                        package.Dimensions.MeasurementType = eDimensionMeasurementType;
                    }
                }
            }
            if (_Parser.ProfileItemEnabled(_ProfileItems, "General-DefaultCurrency-20150911"))
            {
                CurrencyOptions eDefaultCurrency = CurrencyOptions.USD;
                // Both the declared value and customs value currencies take the same currency; one
                // not offered in the declared value currency list sets both to USD.
                if (Enum.TryParse<CurrencyOptions>(_Parser.ProfileGetString(_ProfileItems, "General-DefaultCurrency-20150911"), out eDefaultCurrency))
                {
                    if (_Collections.DeclaredValueCurrencyTypes.Contains(eDefaultCurrency))
                    {
                        _Shipment.DeclaredValueCurrency = eDefaultCurrency;
                        _Shipment.CustomsValueCurrency = eDefaultCurrency;
                    }
                    else
                    {
                        _Shipment.DeclaredValueCurrency = CurrencyOptions.USD;
                        _Shipment.CustomsValueCurrency = CurrencyOptions.USD;
                    }
                }
            }
            // The sender ID is published as a ChangeSenderRequested event instead of being written
            // to the shipment, so the change takes effect only through whatever has subscribed to
            // that event.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "General-DefaultSenderID-20160204"))
            {
                string sDefaultSenderID = _Parser.ProfileGetString(_ProfileItems, "General-DefaultSenderID-20160204");
                _EventAggregator.GetEvent<ChangeSenderRequested>().Publish(sDefaultSenderID);
            }
            // Rebuilds the rating type list from the visibility item. An empty stored string is
            // treated as "All" before conversion. The list is cleared only after a successful
            // parse, so unparseable text keeps the existing list, while a parsed value with no
            // matching case leaves the list empty.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "General-DefaultRatingTypeVisibility-20160412"))
            {
                RatingTypeVisibilityType eRatingTypeVisibility = RatingTypeVisibilityType.ALL;
                string sRatingTypeVisibility = _Parser.ProfileGetString(_ProfileItems, "General-DefaultRatingTypeVisibility-20160412");
                if (sRatingTypeVisibility == string.Empty) { sRatingTypeVisibility = "All"; };
                if (Enum.TryParse(GetEnumValue.GetEnumValueFromDescription<RatingTypeVisibilityType>(sRatingTypeVisibility).ToString(), out eRatingTypeVisibility))
                {
                    _Collections.RatingTypes.Clear();
                    switch (eRatingTypeVisibility)
                    {
                        case RatingTypeVisibilityType.ALL:
                            // Enum.GetValues yields every RatingType value, including NONE, and
                            // yields a value once per name when two names share it, so the
                            // Contains check keeps each value in the list only once.
                            foreach (var item in (RatingType[])Enum.GetValues(typeof(RatingType)))
                            {
                                if (!_Collections.RatingTypes.Contains(item)) _Collections.RatingTypes.Add(item);
                            }
                            break;
                        case RatingTypeVisibilityType.PACKAGE:
                            _Collections.RatingTypes.Add(RatingType.Package);
                            break;
                        case RatingTypeVisibilityType.PACKAGEGROUP:
                            _Collections.RatingTypes.Add(RatingType.PackageGroup);
                            break;
                        case RatingTypeVisibilityType.FREIGHT:
                            _Collections.RatingTypes.Add(RatingType.LTLFreightGroup);
                            break;
                        // Combined visibility values add their rating types in a fixed order,
                        // Package before PackageGroup before LTLFreightGroup, which sets the order
                        // the combo box shows them in.
                        case RatingTypeVisibilityType.PACKAGEANDPACKAGEGROUP:
                            _Collections.RatingTypes.Add(RatingType.Package);
                            _Collections.RatingTypes.Add(RatingType.PackageGroup);
                            break;
                        case RatingTypeVisibilityType.PACKAGEANDFREIGHT:
                            _Collections.RatingTypes.Add(RatingType.Package);
                            _Collections.RatingTypes.Add(RatingType.LTLFreightGroup);
                            break;
                        case RatingTypeVisibilityType.PACKAGEGROUPANDFREIGHT:
                            _Collections.RatingTypes.Add(RatingType.PackageGroup);
                            _Collections.RatingTypes.Add(RatingType.LTLFreightGroup);
                            break;
                    }
                }
            }
            else
            {
                // A disabled visibility item restores the full rating type list, built the same
                // way as the ALL case.
                _Collections.RatingTypes.Clear();
                foreach (var item in (RatingType[])Enum.GetValues(typeof(RatingType)))
                {
                    if (!_Collections.RatingTypes.Contains(item)) _Collections.RatingTypes.Add(item);
                }
            }
            // Shipment type visibility is rebuilt on every general pass; it is also public so it
            // can be run again on its own.
            ApplyShipmentTypeVisibility();
            // Only the first two characters of the stored country are used as the code. For
            // example, "USA" becomes "US", and a one-character or empty value is skipped.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "General-DefaultRecipientCountry-20180419"))
            {
                string sRecCntry = _Parser.ProfileGetString(_ProfileItems, "General-DefaultRecipientCountry-20180419");
                if (sRecCntry.Length > 1)
                {
                    string recCntryCode = sRecCntry.Substring(0, 2);
                    // A country is selected only when exactly one entry in the list has that code;
                    // zero or several matches leave the current selection unchanged. The main and
                    // FSQ recipient countries are matched against their own lists independently.
                    if ((from k in _Collections.Countries where k.Code == recCntryCode select k).Count() == 1)
                    {
                        _Screen.SelectedRecipientCountry = (from k in _Collections.Countries where k.Code == recCntryCode select k).Single();
                    }
                    if ((from k in _Collections.FSQCountries where k.Code == recCntryCode select k).Count() == 1)
                    {
                        _Screen.SelectedFSQRecipientCountry = (from k in _Collections.FSQCountries where k.Code == recCntryCode select k).Single();
                    }
                }
            }
        }
        /// <summary>
        /// Fills the shipment type list with the kinds the profile's visibility allows; the rates
        /// screen runs it again when a lane that cut the list down is changed back.
        /// </summary>
        public void ApplyShipmentTypeVisibility()
        {
            // Follows the same rules as the rating type visibility: empty text means "All", failed
            // parsing keeps the current list, a parsed value with no matching case leaves the list
            // empty, and a disabled item restores every ShipmentType value.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "General-DefaultShipmentTypeVisibility-20160412"))
            {
                ShipmentTypeVisibilityType eShipmentTypeVisibility = ShipmentTypeVisibilityType.ALL;
                string sShipmentTypeVisibility = _Parser.ProfileGetString(_ProfileItems, "General-DefaultShipmentTypeVisibility-20160412");
                if (sShipmentTypeVisibility == string.Empty) { sShipmentTypeVisibility = "All"; };
                if (Enum.TryParse(GetEnumValue.GetEnumValueFromDescription<ShipmentTypeVisibilityType>(sShipmentTypeVisibility).ToString(), out eShipmentTypeVisibility))
                {
                    _Collections.ShipmentTypes.Clear();
                    switch (eShipmentTypeVisibility)
                    {
                        case ShipmentTypeVisibilityType.ALL:
                            // As with rating types, the Contains check keeps each ShipmentType
                            // value once even when several enum names share a value; the list also
                            // includes ShipmentType.NONE because it is a member of the enum.
                            foreach (var item in (ShipmentType[])Enum.GetValues(typeof(ShipmentType)))
                            {
                                if (!_Collections.ShipmentTypes.Contains(item)) _Collections.ShipmentTypes.Add(item);
                            }
                            break;
                        case ShipmentTypeVisibilityType.PACKAGE:
                            _Collections.ShipmentTypes.Add(ShipmentType.SLPackage);
                            break;
                        case ShipmentTypeVisibilityType.PACKAGEHIERARCHY:
                            _Collections.ShipmentTypes.Add(ShipmentType.SLPackageHierarchy);
                            break;
                        case ShipmentTypeVisibilityType.FREIGHT:
                            _Collections.ShipmentTypes.Add(ShipmentType.LTLFreightGroup);
                            break;
                        case ShipmentTypeVisibilityType.Express_Freight_Only:
                            _Collections.ShipmentTypes.Add(ShipmentType.LTLFreightExpGroup);
                            break;
                        // Combined cases list their shipment types in a fixed order, which becomes
                        // the order of the combo box entries; the freight box cases add
                        // Freight_Box last.
                        case ShipmentTypeVisibilityType.PACKAGEANDHIERARCHY:
                            _Collections.ShipmentTypes.Add(ShipmentType.SLPackage);
                            _Collections.ShipmentTypes.Add(ShipmentType.SLPackageHierarchy);
                            break;
                        case ShipmentTypeVisibilityType.PACKAGEANDFREIGHT:
                            _Collections.ShipmentTypes.Add(ShipmentType.SLPackage);
                            _Collections.ShipmentTypes.Add(ShipmentType.LTLFreightGroup);
                            break;
                        case ShipmentTypeVisibilityType.PACKAGEANDEXPRESSFREIGHT:
                            _Collections.ShipmentTypes.Add(ShipmentType.SLPackage);
                            _Collections.ShipmentTypes.Add(ShipmentType.LTLFreightExpGroup);
                            break;
                        case ShipmentTypeVisibilityType.HIERARCHYANDFREIGHT:
                            _Collections.ShipmentTypes.Add(ShipmentType.SLPackageHierarchy);
                            _Collections.ShipmentTypes.Add(ShipmentType.LTLFreightGroup);
                            break;
                        case ShipmentTypeVisibilityType.HIERARCHYANDEXPRESSFREIGHT:
                            _Collections.ShipmentTypes.Add(ShipmentType.SLPackageHierarchy);
                            _Collections.ShipmentTypes.Add(ShipmentType.LTLFreightExpGroup);
                            break;
                        case ShipmentTypeVisibilityType.PACKAGEANDHIERARCHYANDFREIGHT:
                            _Collections.ShipmentTypes.Add(ShipmentType.SLPackage);
                            _Collections.ShipmentTypes.Add(ShipmentType.SLPackageHierarchy);
                            _Collections.ShipmentTypes.Add(ShipmentType.LTLFreightGroup);
                            break;
                        case ShipmentTypeVisibilityType.PACKAGEANDHIERARCHYANDEXPRESSFREIGHT:
                            _Collections.ShipmentTypes.Add(ShipmentType.SLPackage);
                            _Collections.ShipmentTypes.Add(ShipmentType.SLPackageHierarchy);
                            _Collections.ShipmentTypes.Add(ShipmentType.LTLFreightExpGroup);
                            break;
                        case ShipmentTypeVisibilityType.PACKAGEANDFREIGHTANDEXPRESS:
                            _Collections.ShipmentTypes.Add(ShipmentType.SLPackage);
                            _Collections.ShipmentTypes.Add(ShipmentType.LTLFreightGroup);
                            _Collections.ShipmentTypes.Add(ShipmentType.LTLFreightExpGroup);
                            break;
                        case ShipmentTypeVisibilityType.HIERARCHYANDFREIGHTANDEXPRESS:
                            _Collections.ShipmentTypes.Add(ShipmentType.SLPackageHierarchy);
                            _Collections.ShipmentTypes.Add(ShipmentType.LTLFreightGroup);
                            _Collections.ShipmentTypes.Add(ShipmentType.LTLFreightExpGroup);
                            break;
                        case ShipmentTypeVisibilityType.FREIGHTANDEXPRESS:
                            _Collections.ShipmentTypes.Add(ShipmentType.LTLFreightGroup);
                            _Collections.ShipmentTypes.Add(ShipmentType.LTLFreightExpGroup);
                            break;
                        case ShipmentTypeVisibilityType.Freight_Box_Only:
                            _Collections.ShipmentTypes.Add(ShipmentType.Freight_Box);
                            break;
                        case ShipmentTypeVisibilityType.Small_Package_And_Freight_Box:
                            _Collections.ShipmentTypes.Add(ShipmentType.SLPackage);
                            _Collections.ShipmentTypes.Add(ShipmentType.Freight_Box);
                            break;
                        case ShipmentTypeVisibilityType.Small_Package_Express_Freight_And_Freight_Box:
                            _Collections.ShipmentTypes.Add(ShipmentType.SLPackage);
                            _Collections.ShipmentTypes.Add(ShipmentType.LTLFreightExpGroup);
                            _Collections.ShipmentTypes.Add(ShipmentType.Freight_Box);
                            break;
                        case ShipmentTypeVisibilityType.Small_Package_LTL_Freight_And_Freight_Box:
                            _Collections.ShipmentTypes.Add(ShipmentType.SLPackage);
                            _Collections.ShipmentTypes.Add(ShipmentType.LTLFreightGroup);
                            _Collections.ShipmentTypes.Add(ShipmentType.Freight_Box);
                            break;
                        case ShipmentTypeVisibilityType.Express_Freight_And_Freight_Box:
                            _Collections.ShipmentTypes.Add(ShipmentType.LTLFreightExpGroup);
                            _Collections.ShipmentTypes.Add(ShipmentType.Freight_Box);
                            break;
                        case ShipmentTypeVisibilityType.Express_Freight_LTL_Freight_And_Freight_Box:
                            _Collections.ShipmentTypes.Add(ShipmentType.LTLFreightExpGroup);
                            _Collections.ShipmentTypes.Add(ShipmentType.LTLFreightGroup);
                            _Collections.ShipmentTypes.Add(ShipmentType.Freight_Box);
                            break;
                        case ShipmentTypeVisibilityType.LTL_Freight_And_Freight_Box:
                            _Collections.ShipmentTypes.Add(ShipmentType.LTLFreightGroup);
                            _Collections.ShipmentTypes.Add(ShipmentType.Freight_Box);
                            break;
                    }
                }
            }
            else
            {
                // Clearing before refilling means repeated calls never stack duplicate entries in
                // the shipment type list.
                _Collections.ShipmentTypes.Clear();
                foreach (var item in (ShipmentType[])Enum.GetValues(typeof(ShipmentType)))
                {
                    if (!_Collections.ShipmentTypes.Contains(item)) _Collections.ShipmentTypes.Add(item);
                }
            }
        }
        /// <summary>
        /// Returns the combobox data sources
        /// </summary>
        public RatingScreenComboBoxCollections GetCollections()
        {
            // Returns the same collections object given to InitializeHandler (or the field
            // initializer), including the lists rebuilt by the Apply methods.
            return _Collections;
        }
        /// <summary>
        /// Returns the shipmentlite object
        /// </summary>
        public ShipmentLite GetShipment()
        {
            // Returns the shipment held by the handler, carrying the service, weight, currency,
            // SmartPost, drop off and special service values written by the Apply methods.
            return _Shipment;
        }
        /// <summary>
        /// Returns the rating screen object
        /// </summary>
        public RatingScreenInformation GetScreenInformation()
        {
            // Returns the screen state held by the handler, with the selections and flags written
            // by the Apply methods.
            return _Screen;
        }
    }
}
