/*
 * Builds the list of editable profile settings for the "Rating" module. The constructor first
 * fills a set of string lists from enum values and from providers resolved out of the Unity
 * container, then PopulateCollection registers every setting with a key, label, behaviours, value
 * type and optional sub-group. String-list settings get their choices from those lists through
 * AddStringCollection, which copies the strings at the moment of registration, so all loading must
 * finish before PopulateCollection runs. The sender and recipient-country lookups swallow any
 * exception and may leave their lists empty or partly filled; the SmartPost hub lookup has no such
 * guard, so its failures escape the constructor.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Rating.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.EnumHelpers;
using ShipmentType = PriraVik.Rating.BusinessObjects.Enums.ShipmentType;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PriraVik.Rating.BusinessObjects.Profiles
{
    public class RatingProfileItems : ModuleProfileItemsBase
    {
        #region Private Variables
        /// <summary>
        /// Container the loaders use to resolve IUser, ISenderProvider, ISmartPostHubProvider and
        /// ILocationProvider. It is assigned in the constructor before any loader runs; a loader
        /// called before that would hit a null reference.
        /// </summary>
        IUnityContainer _Container;

        /// <summary>
        /// Backing fields for the public list properties below. Each list is filled once by its
        /// loader in the constructor and then copied into the allowed values of one or more
        /// settings in PopulateCollection.
        /// </summary>
        List<string> _SearchFieldTypes;
        List<string> _BrokerTypes;
        List<string> _RatingTypeVisibilityTypes;
        List<string> _ShipmentTypeVisibilityTypes;
        List<string> _DisplayChargeTypes;
        List<string> _HandlingChargeTypes;
        List<string> _ApplicationTypes;
        List<string> _FreightClassTypes;
        List<string> _FreightDirectTypes;
        List<string> _ShipmentTypes;
        List<string> _RatingTypes;
        List<string> _Senders;
        List<string> _RecipientCountries;
        /// <summary>
        /// Holds the full hub objects returned by the hub provider, filled in step with _Hubs; only
        /// the derived strings in _Hubs are offered as setting choices in PopulateCollection.
        /// </summary>
        ObservableCollection<SmartPostHub> _SmartPostHubs;
        /// <summary>
        /// Display strings built as HubID, a dash, then HubName, one per hub returned by the
        /// provider. For example, a hub with ID 12 and name "East" becomes "12-East".
        /// </summary>
        List<string> _Hubs;
        #endregion

        #region Constructor
        /// <summary>
        /// Runs in three phases: store the container, create every list, then load each list, and
        /// finally register the settings. Changing this order breaks things: loaders call Add
        /// without null checks, so the lists must exist first, and registration copies list
        /// contents, so it must come last.
        /// </summary>
        public RatingProfileItems(IUnityContainer container)
        {
            ModuleName = "Rating";
            // Stored before the loaders because LoadSmartPostHubs, LoadSenders and
            // LoadRecipientCountryList resolve their providers from it.
            _Container = container;
            // Every list gets an empty instance here because the loaders add to them directly;
            // only LoadSmartPostHubs guards against a null collection, and it also writes into
            // Hubs without a check.
            SmartPostHubs = new ObservableCollection<SmartPostHub>();
            Hubs = new List<string>();
            ShipmentTypes = new List<string>();
            RatingTypes = new List<string>();
            DisplayChargeTypes = new List<string>();
            FreightClassTypes = new List<string>();
            FreightDirectTypes = new List<string>();
            ApplicationTypes = new List<string>();
            HandlingChargeTypes = new List<string>();
            RatingTypeVisibilityTypes = new List<string>();
            ShipmentTypeVisibilityTypes = new List<string>();
            BrokerTypes = new List<string>();
            Senders = new List<string>();
            SearchFieldTypes = new List<string>();
            RecipientCountries = new List<string>();

            // Each loader writes only its own list (LoadSmartPostHubs writes both SmartPostHubs
            // and Hubs) and none reads another's result, so their relative order does not matter.
            // LoadSmartPostHubs is the one loader whose exceptions are not caught, so a
            // hub-provider failure aborts construction here.
            LoadShipmentTypes();
            LoadRatingTypes();
            LoadFreightClassTypes();
            LoadFreightDirectTypes();
            LoadHandlingChargeApplicationTypes();
            LoadHandlingChargeTypes();
            LoadSmartPostHubs();
            LoadSenders();
            LoadDisplayChargeTypes();
            LoadRatingTypeVisibilityTypes();
            LoadShipmentTypeVisibilityTypes();
            LoadBrokerTypes();
            LoadSearchFieldTypes();
            LoadRecipientCountryList();
            // Must stay after all loaders: AddStringCollection copies each list's current strings
            // into a new list, so a list filled after this call would leave its setting with no
            // allowed values.
            PopulateCollection();
        }

        /// <summary>
        /// Each setter swaps in a whole new list. Because registration already copied the values,
        /// replacing or editing a list after construction has no effect on the profile items built
        /// in PopulateCollection.
        /// </summary>
        public List<string> SearchFieldTypes
        {
            get { return _SearchFieldTypes; }
            set { _SearchFieldTypes = value; }
        }
        public List<string> BrokerTypes
        {
            get { return _BrokerTypes; }
            set { _BrokerTypes = value; }
        }
        public List<string> RatingTypeVisibilityTypes
        {
            get { return _RatingTypeVisibilityTypes; }
            set { _RatingTypeVisibilityTypes = value; }
        }
        public List<string> ShipmentTypeVisibilityTypes
        {
            get { return _ShipmentTypeVisibilityTypes; }
            set { _ShipmentTypeVisibilityTypes = value; }
        }
        public List<string> DisplayChargeTypes
        {
            get { return _DisplayChargeTypes; }
            set { _DisplayChargeTypes = value; }
        }

        public List<string> HandlingChargeTypes
        {
            get { return _HandlingChargeTypes; }
            set { _HandlingChargeTypes = value; }
        }

        public List<string> ApplicationTypes
        {
            get { return _ApplicationTypes; }
            set { _ApplicationTypes = value; }
        }

        public List<string> FreightClassTypes
        {
            get { return _FreightClassTypes; }
            set { _FreightClassTypes = value; }
        }
        public List<string> FreightDirectTypes
        {
            get { return _FreightDirectTypes; }
            set { _FreightDirectTypes = value; }
        }
        public List<string> ShipmentTypes
        {
            get { return _ShipmentTypes; }
            set { _ShipmentTypes = value; }
        }
        public List<string> RatingTypes
        {
            get { return _RatingTypes; }
            set { _RatingTypes = value; }
        }
        public List<string> Senders
        {
            get { return _Senders; }
            set { _Senders = value; }
        }
        public List<string> RecipientCountries
        {
            get { return _RecipientCountries; }
            set { _RecipientCountries = value; }
        }
        /// <summary>
        /// SmartPostHubs is an ObservableCollection, unlike the plain List properties, so consumers
        /// bound to it get change notifications when LoadSmartPostHubs clears and refills it.
        /// </summary>
        public ObservableCollection<SmartPostHub> SmartPostHubs
        {
            get { return _SmartPostHubs; }
            set { _SmartPostHubs = value; }
        }
        /// <summary>
        /// The setter replaces the list that LoadSmartPostHubs appends to; a list set here is not
        /// cleared by that loader, which clears only SmartPostHubs.
        /// </summary>
        public List<string> Hubs
        {
            get { return _Hubs; }
            set { _Hubs = value; }
        }

        #endregion

        #region Private Functions
        /// <summary>
        /// Registers the module's settings in a fixed order, grouped by sub-group name: Special
        /// Services, the General ones (which pass no sub-group), Package, LTL Freight and Handling
        /// Charges. String-list settings take their choices from the lists loaded earlier, and a
        /// list that is empty at this point gives its setting null allowed values.
        /// </summary>
        private void PopulateCollection()
        {
            // One array instance is shared by every setting; AddStringCollection stores this
            // reference as AllowedBehaviours rather than a copy, so mutating the array later would
            // change the behaviours of all items it created.
            var behaviours = new[] { Behaviours.Visible, Behaviours.Editable };

            // Enum-typed settings pass the enum type so its values become the choices, with null
            // for the fourth argument and the sub-group name last.
            AddEnum("SpecSvc-SignatureType-20170718", "Select Signature Type", behaviours, typeof(SignatureTypes), null, "Special Services");
            AddEnum("SpecSvc-HomeDeliveryType-20170719", "Select Home Delivery Type", behaviours, typeof(HomeDeliveryType), null, "Special Services");
            AddEnum("SpecSvc-ReturnsType-20170719", "Select Returns Type", behaviours, typeof(ReturnType), null, "Special Services");
            // Boolean settings pass false or true before Behaviours.Editable and the sub-group;
            // DisplayRateZone and the Freight Spot Quote tab are the ones in this method that pass
            // true.
            AddBool("SpecSvc-EnableAlcohol-20170720", "Enable Alcohol", behaviours, false, Behaviours.Editable, "Special Services");
            AddBool("SpecSvc-EnableCOD-20170721", "Enable COD", behaviours, false, Behaviours.Editable, "Special Services");
            AddEnum("SpecSvc-DropOffType-20170721", "Select Dropoff Type", behaviours, typeof(DropOffTypes), null, "Special Services");
            AddEnum("SpecSvc-PriorityAlertType-20170803", "Select Priority Alert Type", behaviours, typeof(PriorityAlertType), null, "Special Services");

            // The General string-list settings omit the sub-group argument, so AddStringCollection
            // stores the empty string as their SubGroup. Their choices are description texts from
            // the matching loaders.
            AddStringCollection("General-SelectedRatingType-20150911", "Select Rating Type", behaviours, typeof(List<string>), RatingTypes);
            AddStringCollection("General-SelectedShipmentType-20150924", "Select Shipment Type", behaviours, typeof(List<string>), ShipmentTypes);
            AddStringCollection("General-DefaultDisplayChargeType-20160330", "Select Display Charge Type", behaviours, typeof(List<string>), DisplayChargeTypes);
            AddEnum("General-DefaultServiceType-20150910", "Service", behaviours, typeof(ServiceType));
            AddEnum("General-DefaultCurrency-20150911", "Currency", behaviours, typeof(CurrencyOptions));
            AddEnum("General-DefaultPackageType-20150914", "Package Type", behaviours, typeof(PackageTypes));
            // The weight default is registered as a double with no list of choices and no
            // sub-group argument.
            AddDouble("General-DefaultWeight-20201125", "Package Weight", behaviours);
            AddEnum("General-DefaultWeightType-20150914", "Weight Type", behaviours, typeof(WeightType));
            AddEnum("General-DefaultDimensionMeasurementType-20150914", "Dim Measurement Type", behaviours, typeof(DimensionMeasurementType));
            // Senders depends on the current user and the sender provider; if either lookup fails,
            // the list can be empty and this setting then carries null allowed values instead of
            // an empty list.
            AddStringCollection("General-DefaultSenderID-20160204", "Sender ID", behaviours, typeof(List<string>), Senders);
            AddStringCollection("General-DefaultRatingTypeVisibility-20160412", "Select Rating Type Visibility Option", behaviours, typeof(List<string>), RatingTypeVisibilityTypes);
            AddStringCollection("General-DefaultShipmentTypeVisibility-20160412", "Select Shipment Type Visibility Option", behaviours, typeof(List<string>), ShipmentTypeVisibilityTypes);
            // Choices here are enum member names from ScreenLookupStateType, produced by ToString
            // rather than by the description helper the other lists use.
            AddStringCollection("General-DefaultSearchFieldType-20160427", "Address/Integration Field", behaviours, typeof(List<string>), SearchFieldTypes);
            AddBool("General-DisableRateBreakdown-20160428", "Disable Rate Breakdown", behaviours, false, Behaviours.Editable);
            AddBool("General-PromptReferencePrintingQuote-20160429", "Prompt For Shipment Reference When Printing Quote", behaviours, false, Behaviours.Editable);
            // Country display names from the location provider; a failed lookup in
            // LoadRecipientCountryList leaves this setting with null or partial choices.
            AddStringCollection("General-DefaultRecipientCountry-20180419", "Recipient Country", behaviours, typeof(List<string>), RecipientCountries);
            AddBool("General-DisplayRateZone-20191211", "Display Rate Zone", behaviours, true, Behaviours.Editable);

            AddBool("Pkg-IsOneRateEnabled-20150910", "Is One Rate Enabled?", behaviours, false, Behaviours.Editable, "Package");
            // Choices are the "HubID-HubName" strings, not the hub objects, so consumers reading
            // this setting get the combined string back and must split it to recover the ID.
            AddStringCollection("Pkg-DefaultSmartPostHubID-20150914", "SmartPost HubID", behaviours, typeof(List<string>), Hubs, "Package");
            AddEnum("Pkg-DefaultSmartPostEndorsementType-20150914", "SmartPost Endorsement Type", behaviours, typeof(SmartPostEndorsementTypes), null, "Package");
            AddBool("Pkg-DefaultResidential-20160407", "Default to Residential", behaviours, false, Behaviours.Editable, "Package");
            AddBool("Pkg-RequireDimensions-20160407", "Require Dimensions", behaviours, false, Behaviours.Editable, "Package");
            AddStringCollection("Pkg-SelectBrokerType-20160426", "Select Broker Type", behaviours, typeof(List<string>), BrokerTypes, "Package");
            AddBool("Commodities-ShowTab-20230503", "Enable Commodities Tab", behaviours, false, Behaviours.Editable, "Package");

            // The LTL freight class setting is built from the LTLNMFCClassType enum type directly,
            // not from the FreightClassTypes string list.
            AddEnum("LTLFreight-PackageType-20150928", "LTL Freight Package Type", behaviours, typeof(LTLPackaging), null, "LTL Freight");
            AddEnum("LTLFreight-FreightClass-20150928", "LTL Freight Class", behaviours, typeof(LTLNMFCClassType), null, "LTL Freight");
            AddEnum("LTLFreight-PaymentType-20150929", "LTL Freight Payment Type", behaviours, typeof(FreightPayorRoleType), null, "LTL Freight");
            AddEnum("LTLFreight-PaymentTerms-20150929", "LTL Freight Payment Terms", behaviours, typeof(PaymentTypesLTL), null, "LTL Freight");
            // Freight Direct choices come from FreightDirectType descriptions, in the order
            // Enum.GetValues returns them.
            AddStringCollection("LTLFreight-FreightDirectType-20210914", "Freight Direct Type", behaviours, typeof(List<string>), FreightDirectTypes, "LTL Freight");
            AddBool("FSQFreight-ShowTab-20161201", "Enable Freight Spot Quote Tab", behaviours, true, Behaviours.Editable, "LTL Freight");
            AddBool("FSQFreight-SenderOnTop-20161015", "Freight Spot Quote Sender On Top", behaviours, false, Behaviours.Editable, "LTL Freight");
            AddBool("MainTab-SenderOnTop-20171006", "Main Tab Sender On Top", behaviours, false, Behaviours.Editable, "LTL Freight");
            AddBool("IncludeSmallPackageRating-20180512", "Include Small Package Rating", behaviours, false, Behaviours.Editable, "LTL Freight");

            // Application type choices are HandlingChargeApplicationType member names produced by
            // ToString.
            AddStringCollection("Hnd-HandlingChargeApplicationType-20151016", " Application Type", behaviours, typeof(List<string>), ApplicationTypes, "Handling Charges");
            // From here each service gets two type/amount pairs: a string-list setting whose
            // choices are HandlingChargeTypes and a double setting for the amount. Each type
            // setting receives its own copy of the list, so the five Basic services yield twenty
            // items.
            AddStringCollection("Hnd-Basic-GroundHandlingChargeType1-20150914", "Basic Ground Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Basic-GroundHandlingChargeAmount1-20150914", "Basic Ground Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Basic-GroundHandlingChargeType2-20150914", "Basic Ground Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Basic-GroundHandlingChargeAmount2-20150914", "Basic Ground Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Basic-ExpressHandlingChargeType1-20150914", "Basic Express Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Basic-ExpressHandlingChargeAmount1-20150914", "Basic Express Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Basic-ExpressHandlingChargeType2-20150914", "Basic Express Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Basic-ExpressHandlingChargeAmount2-20150914", "Basic Express Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Basic-SmartPostHandlingChargeType1-20150914", "Basic SmartPost Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Basic-SmartPostHandlingChargeAmount1-20150914", "Basic SmartPost Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Basic-SmartPostHandlingChargeType2-20150914", "Basic SmartPost Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Basic-SmartPostHandlingChargeAmount2-20150914", "Basic SmartPost Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Basic-ExpFrt-HandlingChargeType1-20151027", "Basic Express Freight Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Basic-ExpFrt-HandlingChargeAmount1-20151027", "Basic Express Freight Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Basic-ExpFrt-HandlingChargeType2-20151027", "Basic Express Freight Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Basic-ExpFrt-HandlingChargeAmount2-20151027", "Basic Express Freight Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Basic-LTLFrgt-HandlingChargeType1-20151026", "Basic LTL Freight Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Basic-LTLFrgt-HandlingChargeAmount1-20151026", "Basic LTL Freight Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Basic-LTLFrgt-HandlingChargeType2-20151026", "Basic LTL Freight Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Basic-LTLFrgt-HandlingChargeAmount2-20151026", "Basic LTL Freight Additional Handling Amount2", behaviours, "Handling Charges");

            // The Advanced block repeats the same two-pair pattern for each service with a
            // "Hnd-Adv-" key prefix; every type setting again draws on HandlingChargeTypes, and
            // every amount setting is a double in the "Handling Charges" sub-group.
            AddStringCollection("Hnd-Adv-FOHandlingChargeType1-20151016", "Adv First Overnight Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-FOHandlingChargeAmount1-20151016", "Adv First Overnight Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-FOHandlingChargeType2-20151016", "Adv First Overnight Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-FOHandlingChargeAmount2-20151016", "Adv First Overnight Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-POHandlingChargeType1-20151016", "Adv Priority Overnight Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-POHandlingChargeAmount1-20151016", "Adv Priority Overnight Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-POHandlingChargeType2-20151016", "Adv Priority Overnight Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-POHandlingChargeAmount2-20151016", "Adv Priority Overnight Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-SOHandlingChargeType1-20151016", "Adv Standard Overnight Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-SOHandlingChargeAmount1-20151016", "Adv Standard Overnight Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-SOHandlingChargeType2-20151016", "Adv Standard Overnight Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-SOHandlingChargeAmount2-20151016", "Adv Standard Overnight Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-2DayHandlingChargeType1-20151016", "Adv 2Day Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-2DayHandlingChargeAmount1-20151016", "Adv 2Day Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-2DayHandlingChargeType2-20151016", "Adv 2Day Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-2DayHandlingChargeAmount2-20151016", "Adv 2Day Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-2DayAMHandlingChargeType1-20151016", "Adv 2Day AM Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-2DayAMHandlingChargeAmount1-20151016", "Adv 2Day AM Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-2DayAMHandlingChargeType2-20151016", "Adv 2Day AM Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-2DayAMHandlingChargeAmount2-20151016", "Adv 2Day AM Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-ExpSavHandlingChargeType1-20151016", "Adv Express Saver Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-ExpSavHandlingChargeAmount1-20151016", "Adv Express Saver Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-ExpSavHandlingChargeType2-20151016", "Adv Express Saver Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-ExpSavHandlingChargeAmount2-20151016", "Adv Express Saver Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-GroundHandlingChargeType1-20151016", "Adv Ground Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-GroundHandlingChargeAmount1-20151016", "Adv Ground Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-GroundHandlingChargeType2-20151016", "Adv Ground Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-GroundHandlingChargeAmount2-20151016", "Adv Ground Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-GroundMWTHandlingChargeType1-20151016", "Adv Ground MWT Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-GroundMWTHandlingChargeAmount1-20151016", "Adv Ground MWT Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-GroundMWTHandlingChargeType2-20151016", "Adv Ground MWT Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-GroundMWTHandlingChargeAmount2-20151016", "Adv Ground MWT Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-HomeDelHandlingChargeType1-20151016", "Adv Home Delivery Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-HomeDelHandlingChargeAmount1-20151016", "Adv Home Delivery Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-HomeDelHandlingChargeType2-20151016", "Adv Home Delivery Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-HomeDelHandlingChargeAmount2-20151016", "Adv Home Delivery Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-EuropeFirstHandlingChargeType1-20151016", "Adv Europe First Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-EuropeFirstHandlingChargeAmount1-20151016", "Adv Europe First Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-EuropeFirstHandlingChargeType2-20151016", "Adv Europe First Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-EuropeFirstHandlingChargeAmount2-20151016", "Adv Europe First Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-IntlFirstHandlingChargeType1-20151016", "Adv International First Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-IntlFirstHandlingChargeAmount1-20151016", "Adv International First Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-IntlFirstHandlingChargeType2-20151016", "Adv International First Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-IntlFirstHandlingChargeAmount2-20151016", "Adv International First Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-IntlPriorityHandlingChargeType1-20151016", "Adv International Priority Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-IntlPriorityHandlingChargeAmount1-20151016", "Adv International Priority Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-IntlPriorityHandlingChargeType2-20151016", "Adv International Priority Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-IntlPriorityHandlingChargeAmount2-20151016", "Adv International Priority Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-IntlEconHandlingChargeType1-20151016", "Adv International Economy Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-IntlEconHandlingChargeAmount1-20151016", "Adv International Economy Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-IntlEconHandlingChargeType2-20151016", "Adv International Economy Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-IntlEconHandlingChargeAmount2-20151016", "Adv International Economy Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-1DayFreightHandlingChargeType1-20151016", "Adv 1Day Freight Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-1DayFreightHandlingChargeAmount1-20151016", "Adv 1Day Freight Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-1DayFreightHandlingChargeType2-20151016", "Adv 1Day Freight Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-1DayFreightHandlingChargeAmount2-20151016", "Adv 1Day Freight Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-2DayFreightHandlingChargeType1-20151016", "Adv 2Day Freight Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-2DayFreightHandlingChargeAmount1-20151016", "Adv 2Day Freight Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-2DayFreightHandlingChargeType2-20151016", "Adv 2Day Freight Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-2DayFreightHandlingChargeAmount2-20151016", "Adv 2Day Freight Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-3DayFreightHandlingChargeType1-20151016", "Adv 3Day Freight Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-3DayFreightHandlingChargeAmount1-20151016", "Adv 3Day Freight Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-3DayFreightHandlingChargeType2-20151016", "Adv 3Day Freight Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-3DayFreightHandlingChargeAmount2-20151016", "Adv 3Day Freight Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-IntlPOFrtHandlingChargeType1-20151027", "Adv International Priority Freight Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-IntlPOFrtHandlingChargeAmount1-20151027", "Adv International Priority Freight Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-IntlPOFrtHandlingChargeType2-20151027", "Adv International Priority Freight Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-IntlPOFrtHandlingChargeAmount2-20151027", "Adv International Priority Freight Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-IntlEconFrtHandlingChargeType1-20151027", "Adv International Economy Freight Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-IntlEconFrtHandlingChargeAmount1-20151027", "Adv International Economy Freight Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-IntlEconFrtHandlingChargeType2-20151027", "Adv International Economy Freight Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-IntlEconFrtHandlingChargeAmount2-20151027", "Adv International Economy Freight Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-LTLFrtPOHandlingChargeType1-20151028", "Adv LTL Freight Priority Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-LTLFrtPOHandlingChargeAmount1-20151028", "Adv LTL Freight Priority Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-LTLFrtPOHandlingChargeType2-20151028", "Adv LTL Freight Priority Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-LTLFrtPOHandlingChargeAmount2-20151028", "Adv LTL Freight Priority Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-LTLFrtEconHandlingChargeType1-20151027", "Adv LTL Freight Economy Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-LTLFrtEconHandlingChargeAmount1-20151027", "Adv LTL Freight Economy Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-LTLFrtEconHandlingChargeType2-20151027", "Adv LTL Freight Economy Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-LTLFrtEconHandlingChargeAmount2-20151027", "Adv LTL Freight Economy Additional Handling Amount2", behaviours, "Handling Charges");

            // SmartPost and First Overnight Freight follow the same four-item pattern as the rest
            // of the Advanced block.
            AddStringCollection("Hnd-Adv-SmartPostHandlingChargeType1-20151016", "Adv SmartPost Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-SmartPostHandlingChargeAmount1-20151016", "Adv SmartPost Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-SmartPostHandlingChargeType2-20151016", "Adv SmartPost Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-SmartPostHandlingChargeAmount2-20151016", "Adv SmartPost Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-FOFreightHandlingChargeType1-20151026", "Adv First Overnight Freight Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-FOFreightHandlingChargeAmount1-20151026", "Adv First Overnight Freight Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-FOFreightHandlingChargeType2-20151026", "Adv First Overnight Freight Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-FOFreightHandlingChargeAmount2-20151026", "Adv First Overnight Freight Additional Handling Amount2", behaviours, "Handling Charges");

            // Four Freight Direct service levels (Basic, By Appointment, Standard, Premium) each
            // add two type/amount pairs, sixteen items in all, with the same choices as the other
            // handling charge types.
            AddStringCollection("Hnd-Adv-FDBasicHandlingChargeType1-20210909", "Adv Freight Direct Basic Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-FDBasicHandlingChargeAmount1-20210909", "Adv Freight Direct Basic Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-FDBasicHandlingChargeType2-20210909", "Adv Freight Direct Basic Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-FDBasicHandlingChargeAmount2-20210909", "Adv Freight Direct Basic Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-FDByApptHandlingChargeType1-20210909", "Adv Freight Direct by Appt Add Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-FDByApptHandlingChargeAmount1-20210909", "Adv Freight Direct by Appt Add Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-FDByApptHandlingChargeType2-20210909", "Adv Freight Direct by Appt Add Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-FDByApptHandlingChargeAmount2-20210909", "Adv Freight Direct by Appt Add Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-FDStandardHandlingChargeType1-20210909", "Adv Freight Direct Standard Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-FDStandardHandlingChargeAmount1-20210909", "Adv Freight Direct Standard Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-FDStandardHandlingChargeType2-20210909", "Adv Freight Direct Standard Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-FDStandardHandlingChargeAmount2-20210909", "Adv Freight Direct Standard Additional Handling Amount2", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-FDPremiumHandlingChargeType1-20210909", "Adv Freight Direct Premium Additional Handling Type1", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-FDPremiumHandlingChargeAmount1-20210909", "Adv Freight Direct Premium Additional Handling Amount1", behaviours, "Handling Charges");
            AddStringCollection("Hnd-Adv-FDPremiumHandlingChargeType2-20210909", "Adv Freight Direct Premium Additional Handling Type2", behaviours, typeof(List<string>), HandlingChargeTypes, "Handling Charges");
            AddDouble("Hnd-Adv-FDPremiumHandlingChargeAmount2-20210909", "Adv Freight Direct Premium Additional Handling Amount2", behaviours, "Handling Charges");
        }
        #endregion

        #region Private Loading Function
        /// <summary>
        /// Uses ToString, so the strings are member names, not descriptions. Enum.GetValues returns
        /// values sorted by their unsigned magnitude rather than by declaration order, and this
        /// loop adds every value without a duplicate check.
        /// </summary>
        private void LoadSearchFieldTypes()
        {
            foreach (var item in Enum.GetValues(typeof(ScreenLookupStateType)))
            {
                SearchFieldTypes.Add(item.ToString());
            }
        }
        /// <summary>
        /// Uses the text EnumGetDescription.GetDescription returns for each BrokerType value; there
        /// is no Contains check, so two values giving the same text would both be added.
        /// </summary>
        private void LoadBrokerTypes()
        {
            foreach (Enum item in Enum.GetValues(typeof(BrokerType)))
            {
                BrokerTypes.Add(EnumGetDescription.GetDescription(item));
            }
        }
        /// <summary>
        /// Same pattern as LoadBrokerTypes for RatingTypeVisibilityType, with no duplicate check.
        /// </summary>
        private void LoadRatingTypeVisibilityTypes()
        {
            foreach (Enum item in Enum.GetValues(typeof(RatingTypeVisibilityType)))
            {
                RatingTypeVisibilityTypes.Add(EnumGetDescription.GetDescription(item));
            }
        }
        private void LoadShipmentTypeVisibilityTypes()
        {
            foreach (Enum item in Enum.GetValues(typeof(ShipmentTypeVisibilityType)))
            {
                // The Contains check keeps each description once; if two values give the same
                // text, only the first in Enum.GetValues order is kept. GetDescription runs twice
                // per value, once for the check and once for the add.
                if (!ShipmentTypeVisibilityTypes.Contains(EnumGetDescription.GetDescription(item))) ShipmentTypeVisibilityTypes.Add(EnumGetDescription.GetDescription(item));
            }
        }

        /// <summary>
        /// ShipmentType here is the Rating enum, through the using alias at the top of the file.
        /// Descriptions are kept unique by the Contains check, with the first value in GetValues
        /// order winning.
        /// </summary>
        private void LoadShipmentTypes()
        {
            foreach (Enum en in Enum.GetValues(typeof(ShipmentType)))
            {
                if (!ShipmentTypes.Contains(EnumGetDescription.GetDescription(en))) ShipmentTypes.Add(EnumGetDescription.GetDescription(en));
            }
        }
        /// <summary>
        /// Same de-duplicating pattern as LoadShipmentTypes, applied to RatingType descriptions.
        /// </summary>
        private void LoadRatingTypes()
        {
            foreach (Enum en in Enum.GetValues(typeof(RatingType)))
            {
                if (!RatingTypes.Contains(EnumGetDescription.GetDescription(en))) RatingTypes.Add(EnumGetDescription.GetDescription(en));
            }
        }
        /// <summary>
        /// FreightClassTypes holds LTLNMFCClassType member names, each value once.
        /// </summary>
        private void LoadFreightClassTypes()
        {
            // Each value is cast back to Enum for EnumNames.MemberName; the Contains check
            // compares the resulting name strings, so values that map to the same name keep a
            // single entry.
            foreach (var en in Enum.GetValues(typeof(LTLNMFCClassType)))
            {
                string name = PriraVik.BusinessObjects.EnumNames.MemberName((Enum)en);
                if (!FreightClassTypes.Contains(name)) FreightClassTypes.Add(name);
            }
        }
        /// <summary>
        /// Adds one description per FreightDirectType value with no duplicate check; the resulting
        /// order is the GetValues order used by the Freight Direct setting.
        /// </summary>
        private void LoadFreightDirectTypes()
        {
            foreach (Enum en in Enum.GetValues(typeof(FreightDirectType)))
            {
                FreightDirectTypes.Add(EnumGetDescription.GetDescription(en));
            }
        }
        /// <summary>
        /// Member names via ToString, added without a duplicate check.
        /// </summary>
        private void LoadHandlingChargeApplicationTypes()
        {
            foreach (var appliationTypes in Enum.GetValues(typeof(HandlingChargeApplicationType)))
            {
                ApplicationTypes.Add(appliationTypes.ToString());
            }
        }
        /// <summary>
        /// One description per HandlingChargeType value. This single list is copied into every
        /// handling charge type setting in PopulateCollection, so it must be complete before that
        /// call.
        /// </summary>
        private void LoadHandlingChargeTypes()
        {
            foreach (Enum handlingCharge in Enum.GetValues(typeof(HandlingChargeType)))
            {
                HandlingChargeTypes.Add(EnumGetDescription.GetDescription(handlingCharge));
            }
        }
        /// <summary>
        /// One description per DisplayChargeType value, no duplicate check.
        /// </summary>
        private void LoadDisplayChargeTypes()
        {
            foreach (Enum charge in Enum.GetValues(typeof(DisplayChargeType)))
            {
                DisplayChargeTypes.Add(EnumGetDescription.GetDescription(charge));
            }
        }
        /// <summary>
        /// Resolves the hub provider and fills both SmartPostHubs and Hubs from it. No try/catch
        /// surrounds this, so a Resolve failure or an exception from Get propagates out of the
        /// constructor.
        /// </summary>
        private void LoadSmartPostHubs()
        {
            if (SmartPostHubs == null)
            {
                SmartPostHubs = new ObservableCollection<SmartPostHub>();
            }
            // Clears only SmartPostHubs; Hubs is appended to without being cleared.
            SmartPostHubs.Clear();
            // Starting with an empty list means a null provider leaves both collections empty
            // instead of failing.
            List<SmartPostHub> smartPostHubList = new List<SmartPostHub>();
            ISmartPostHubProvider smartPostHubsProvider = _Container.Resolve<ISmartPostHubProvider>();
            if (smartPostHubsProvider != null)
            {
                // Get must return a non-null list; a null result would make the Count check below
                // throw.
                smartPostHubList = smartPostHubsProvider.Get();
            }
            // An empty result adds nothing, so the hub setting later gets null allowed values.
            if (smartPostHubList.Count > 0)
            {
                foreach (SmartPostHub smartPostHub in smartPostHubList)
                {
                    // HubID is turned into text with ToString and joined to HubName by a dash; for
                    // hub 7 named "Central" this adds "7-Central". The matching hub object goes
                    // into SmartPostHubs at the same position.
                    Hubs.Add(smartPostHub.HubID.ToString() + "-" + smartPostHub.HubName);
                    SmartPostHubs.Add(smartPostHub);
                }
            }
        }
        /// <summary>
        /// Gathers the current user's ID and group IDs and asks the sender provider for active
        /// senders matching them. Any exception is caught and ignored, so Senders keeps whatever
        /// names were added before the failure, possibly none.
        /// </summary>
        private void LoadSenders()
        {
            try
            {
                // Always true, so only active senders are requested.
                bool isActive = true;
                // Stays null, with an empty group list, when no authenticated user is resolved;
                // the provider is still called with those values.
                int? userId = null;
                List<int> groupIds = new List<int>();
                IUser currentUser = _Container.Resolve<IUser>();
                if (currentUser != null && currentUser.IsAuthenticated)
                {
                    userId = currentUser.UserId;
                    foreach (Group group in currentUser.Groups)
                    {
                        // Groups with no GroupId are skipped, so the ID list can be shorter than
                        // the user's group list.
                        if (group.GroupId.HasValue)
                        {
                            groupIds.Add(group.GroupId.Value);
                        }
                    }
                }
                ISenderProvider senderProvider = _Container.Resolve<ISenderProvider>();
                // A null provider leaves Senders empty without an exception.
                if (senderProvider != null)
                {
                    foreach (Sender sender in senderProvider.Get(userId, groupIds, isActive))
                    {
                        // Names are added as returned, with no duplicate check; two senders with
                        // the same name give two identical choices.
                        Senders.Add(sender.Name);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Adds the display name of each country the location provider returns. There is no null
        /// check on the provider, but any exception, including a null reference or a Resolve
        /// failure, is caught, leaving the list empty or partly filled.
        /// </summary>
        private void LoadRecipientCountryList()
        {
            try
            {
                ILocationProvider locationProvider = _Container.Resolve<ILocationProvider>();
                foreach (Country recipieantCountry in locationProvider.Country_Get())
                {
                    RecipientCountries.Add(recipieantCountry.DisplayName);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Creates one profile item whose choices are copied from list and appends it to
        /// ProfileItems. The list values become objects in a fresh List&lt;object&gt;, so later
        /// changes to the source list do not reach the item. Keys are not checked for duplicates
        /// here.
        /// </summary>
        public void AddStringCollection(string key, string name, Behaviours[] behaviours, Type t, List<string> list = null, string subGroupName = "")
        {
            ProfileItem item = new ProfileItem
            {
                AllowedValues = null,
                Key = key,
                Name = name,
                Type = t,
                AllowedBehaviours = behaviours,
                SubGroup = subGroupName
            };
            // A null or empty list leaves AllowedValues null rather than an empty list, so callers
            // reading the item must treat null as having no fixed choices.
            if (list != null && list.Count > 0)
            {
                item.AllowedValues = new List<object>();
                foreach (string str in list)
                {
                    item.AllowedValues.Add(str);
                }
            }
            // Items are appended in call order, so ProfileItems follows the order of the calls in
            // PopulateCollection.
            ProfileItems.Add(item);
        }
    }
}
