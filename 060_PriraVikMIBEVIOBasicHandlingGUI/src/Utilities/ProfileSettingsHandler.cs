/*
 * Copies handling, rating and tracking settings between four settings objects and a list of
 * profile items, in both directions. The save side is the internal Apply…ProfileSettings methods
 * that take a settings argument. They write each value under a fixed text key through
 * ProfileParser and store each call's returned list back into _ProfileItems. The load side starts
 * at ApplyProfileToSettingsScreen, which reads the same keys back, converts them to enums,
 * decimals or Yes/No text, and writes them into the objects held in the fields. InitializeHandler
 * must run first, so that both sides work on the caller's objects and list instead of the field
 * defaults.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.MIBEVIO.BasicHandling.GUI.Enums;
using PriraVik.MIBEVIO.BasicHandling.GUI.Models;
using PriraVik.MIBEVIO.BasicHandling.GUI.Profiles;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.EnumHelpers;
using PriraVik.Rating.BusinessObjects.Utilities;
using ShipmentType = PriraVik.MIBEVIO.BasicHandling.GUI.Enums.ShipmentType;


namespace PriraVik.MIBEVIO.BasicHandling.GUI.Utilities
{
    /// <summary>
    /// Holds one set of settings objects and one profile list in fields, and every method reads or
    /// writes only those fields. One instance therefore works on a single set of data until
    /// InitializeHandler hands it another. Saving and loading depend on identical key strings on
    /// both sides. Some keys also carry the slot number, which the load helpers read back out of
    /// the key text.
    /// </summary>
    public class ProfileSettingsHandler
    {

        private IUnityContainer _Container;
        private IEventAggregator _EventAggregator;

        /// <summary>
        /// A single parser instance serves every set, get and enabled check in the class. It is
        /// created once here and no method replaces it, so all conversions between values and
        /// stored text go through this one object.
        /// </summary>
        ProfileParser _Parser = new ProfileParser();

        /// <summary>
        /// Every save call builds on this list and every load call reads from it. The empty list
        /// created here is used only if InitializeHandler never runs. After that the field refers
        /// to the caller's list until the first save call assigns the parser's returned list in its
        /// place.
        /// </summary>
        List<ProfileItem> _ProfileItems = new List<ProfileItem>();
        /// <summary>
        /// Passed unchanged, next to the list, to every ProfileSet call in the save methods. The
        /// class itself never reads it or changes it, so whatever the caller supplies through
        /// InitializeHandler is handed straight through to the parser.
        /// </summary>
        ProfileItem _ProfileItem = new ProfileItem();

        /// <summary>
        /// The save side reads these four settings objects and the load side writes into them. The
        /// load methods assign to members of whatever object these fields hold, so after
        /// InitializeHandler they act on the objects the caller passed in. The instances created
        /// here serve only calls made before that.
        /// </summary>
        AdvHandlingSettings _AdvHan = new AdvHandlingSettings();
        BasicHandlingSettings _BasicHan = new BasicHandlingSettings();
        RatingSettings _Rate = new RatingSettings();
        TrackSettings _Track = new TrackSettings();  

        /// <summary>
        /// Only stores the two injected services. No settings objects or profile list are set here,
        /// so InitializeHandler must follow before any save or load method. Until then, every
        /// method would work on the empty defaults created in the field initialisers.
        /// </summary>
        public ProfileSettingsHandler(IUnityContainer _Container, IEventAggregator _EventAggregator)
        {
            this._Container = _Container;
            this._EventAggregator = _EventAggregator;
        }

        /// <summary>
        /// Points all six shared fields at the caller's objects and list, and this call has to come
        /// before any save or load method. The load methods write only through these fields, and
        /// the save methods start from _ProfileItems and pass _ProfileItem to the parser. Calling
        /// it again swaps in a new set of objects. It clears nothing and does not check for null,
        /// so a null argument only shows up later, when a method dereferences that field.
        /// </summary>
        public void InitializeHandler(AdvHandlingSettings advHan, BasicHandlingSettings basicHan, RatingSettings rate, TrackSettings track, List<ProfileItem> profileItems, ProfileItem profileItem)
        {
            _AdvHan = advHan;
            _BasicHan = basicHan;
            _Rate = rate;
            _Track = track;
            _ProfileItems = profileItems;
            _ProfileItem = profileItem;
        }

        /// <summary>
        /// Writes the rating choices into the profile list. Every step passes _ProfileItems and
        /// _ProfileItem to the parser and assigns the returned list back to _ProfileItems, so each
        /// step sees the result of the one before and the final list stays in the field. Most enum
        /// choices are stored by their ToString name, which ApplyRateSettings parses back with a
        /// plain Enum.TryParse. Three types are stored by their description text instead.
        /// </summary>
        internal void ApplyRateProfileSettings(List<ProfileItem> profileItems, RatingSettings item)
        {
            // These key strings must match the ones in ApplyRateSettings character for character.
            // If a key is changed on one side only, the load side asks for a key the save side
            // never wrote and falls to its default, which is USD for the currency.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "General-DefaultCurrency-20150911", item.SelectedCurrency.ToString());
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "General-DefaultPackageType-20150914", item.SelectedPackageType.ToString());
            // Weight is stored through the decimal setter rather than as text. ApplyRateSettings
            // reads it back with ProfileGetDecimal and sets Weight to zero when the key is not
            // enabled. A saved weight of 2.5 therefore returns as 2.5, and an absent key returns
            // as 0.
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "General-DefaultWeight-20201125", item.Weight);          
            // Service type and weight type are stored by member name. On load they fall back to
            // ServiceN_A_OR_UNKNOWN and LB whenever the text is absent, does not parse as a name,
            // or parses to an undefined value.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "General-DefaultServiceType-20150910", item.SelectedServiceType.ToString());
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "General-DefaultWeightType-20150914", item.SelectedWeightType.ToString());
            // Signature and drop-off types are stored by member name. ApplyRateSettings restores
            // them with Enum.TryParse plus Enum.IsDefined, and uses None and REGULAR_PICKUP as the
            // fallbacks.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "SpecSvc-SignatureType-20170718", item.SelectedSignatureType.ToString());
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "SpecSvc-DropOffType-20170721", item.SelectedDropOffType.ToString());
            
            // The rating type is stored by its description text, not its member name. On load,
            // ApplyRateSettings passes the text to GetEnumValueFromDescription before parsing.
            // Editing the description attached to a RatingType member therefore changes both what
            // is written here and which member previously saved text maps back to.
            string ratingType = EnumGetDescription.GetDescription(item.SelectedRatingType);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "General-SelectedRatingType-20150911", ratingType);


            // Stored as description text, like the rating type. On load this key is parsed into
            // the ShipmentType named by the alias in the using list, and it falls back to Package
            // only when the key is not enabled.
            string shipmentType = EnumGetDescription.GetDescription(item.SelectedShipmentType);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "General-SelectedShipmentType-20150924", shipmentType);

            // Also stored as description text. On load it defaults to FreightDirectType.None only
            // when the key is not enabled. When text that is enabled fails to convert, the load
            // side leaves SelectedFreightDirectType as it was.
            string freightDirectType = EnumGetDescription.GetDescription(item.SelectedFreightDirectType);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "LTLFreight-FreightDirectType-20210914", freightDirectType);

            // LTL packaging and freight class are stored by member name. The load side restores
            // them with BAG and FC_50 as the fallbacks for text that is missing, unparsable or
            // undefined.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "LTLFreight-PackageType-20150928", item.SelectedLTLPackagingType.ToString());
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "LTLFreight-FreightClass-20150928", item.SelectedLTLClassType.ToString());
            // The four flags from here on are stored as booleans taken from the Is… properties.
            // ApplyRateSettings does not set those properties back. It writes Yes or No text into
            // the matching Selected…Type properties instead, so saving and loading touch different
            // members of RatingSettings.
            _ProfileItems = _Parser.ProfileSetBool(_ProfileItems, _ProfileItem, "Pkg-IsOneRateEnabled-20150910", item.IsOneRateEnabled);

            _ProfileItems = _Parser.ProfileSetBool(_ProfileItems, _ProfileItem, "Pkg-DefaultResidential-20160407", item.IsResidential);
            _ProfileItems = _Parser.ProfileSetBool(_ProfileItems, _ProfileItem, "Pkg-RequireDimensions-20160407", item.IsDimRequired);
            _ProfileItems = _Parser.ProfileSetBool(_ProfileItems, _ProfileItem, "FSQFreight-ShowTab-20161201", item.IsFSQTabVisible);
        }

        /// <summary>
        /// Writes the application type and the basic handling charges: five service groups, each
        /// with two type/amount slots. Each charge type is stored as its member name with every
        /// underscore turned into a space, so a name such as A_B is saved as "A B". On load,
        /// SetHandlingChargeType hands that text to GetEnumValueFromDescription instead of parsing
        /// it as a member name.
        /// </summary>
        internal void ApplyBasicHandlingProfileSettings(List<ProfileItem> profileItems, BasicHandlingSettings item, HandlingChargeApplicationType selectedHandlingApplicationType)
        {
            // ApplyAdvancedHandlingProfileSettings writes the same key, so when both save methods
            // run, the later call's value is the one left in the list. On load this key is read
            // first, in ApplyProfileToSettingsScreen, and it sets
            // _BasicHan.HandlingChargeApplicationType.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-HandlingChargeApplicationType-20151016", selectedHandlingApplicationType.ToString());

            // The key text decides the slot on load, not just the label. SetHandlingChargeType
            // sends a key to slot 1 when it contains "ChargeType1", and SetHandlingChargeAmount
            // does the same when it contains "Amount1". Any other key goes to slot 2. A renamed
            // key must keep these substrings, or its value lands in the other slot.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Basic-ExpressHandlingChargeType1-20150914", item.ExpressHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Basic-ExpressHandlingChargeAmount1-20150914", item.ExpressHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Basic-ExpressHandlingChargeType2-20150914", item.ExpressHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Basic-ExpressHandlingChargeAmount2-20150914", item.ExpressHandlingAmount2);

            // Ground pair. On load these four keys pass through BasicHandlingServiceTypes.Ground
            // into GroundHandlingChargeType1/2 and GroundHandlingAmount1/2 of _BasicHan.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Basic-GroundHandlingChargeType1-20150914", item.GroundHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Basic-GroundHandlingChargeAmount1-20150914", item.GroundHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Basic-GroundHandlingChargeType2-20150914", item.GroundHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Basic-GroundHandlingChargeAmount2-20150914", item.GroundHandlingAmount2);

            // The key names say SmartPost, while the properties use the SP prefix. On load the
            // keys go through BasicHandlingServiceTypes.SmartPost, whose cases write
            // SPHandlingChargeType1/2 and SPHandlingAmount1/2.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Basic-SmartPostHandlingChargeType1-20150914", item.SPHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Basic-SmartPostHandlingChargeAmount1-20150914", item.SPHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Basic-SmartPostHandlingChargeType2-20150914", item.SPHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Basic-SmartPostHandlingChargeAmount2-20150914", item.SPHandlingAmount2);

            // These keys have an extra hyphen after ExpFrt, and slot detection still works.
            // "Hnd-Basic-ExpFrt-HandlingChargeType1-…" contains "ChargeType1", while the Type2 key
            // does not, so they still split into slot 1 and slot 2 of the ExpressFrt properties.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Basic-ExpFrt-HandlingChargeType1-20151027", item.ExpressFrtHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Basic-ExpFrt-HandlingChargeAmount1-20151027", item.ExpressFrtHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Basic-ExpFrt-HandlingChargeType2-20151027", item.ExpressFrtHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Basic-ExpFrt-HandlingChargeAmount2-20151027", item.ExpressFrtHandlingAmount2);

            // LTL pair. On load these keys pass through BasicHandlingServiceTypes.LTL into
            // LTLHandlingChargeType1/2 and LTLHandlingAmount1/2.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Basic-LTLFrgt-HandlingChargeType1-20151026", item.LTLHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Basic-LTLFrgt-HandlingChargeAmount1-20151026", item.LTLHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Basic-LTLFrgt-HandlingChargeType2-20151026", item.LTLHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Basic-LTLFrgt-HandlingChargeAmount2-20151026", item.LTLHandlingAmount2);
        }

        /// <summary>
        /// Writes the application type plus two type/amount slots for each advanced service group,
        /// in the same form as the basic save: charge types as names with underscores turned into
        /// spaces, and amounts as decimals. Each key has a matching block in the private
        /// single-argument ApplyAdvancedHandlingProfileSettings, which passes it to
        /// SetHandlingChargeType or SetAdvHandlingChargeAmount together with the matching
        /// AdvanceHandlingServiceTypes value.
        /// </summary>
        internal void ApplyAdvancedHandlingProfileSettings(List<ProfileItem> profileItems, AdvHandlingSettings item, HandlingChargeApplicationType selectedHandlingApplicationType)
        {

            // This is the same key the basic save writes. With both saves called, the value from
            // whichever ran last stays in the list. On load it is read only once, into _BasicHan.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-HandlingChargeApplicationType-20151016", selectedHandlingApplicationType.ToString());

            // First-overnight keys. On load they arrive through
            // AdvanceHandlingServiceTypes.FirstOvernight into FOHandlingChargeType1/2 and
            // FOHandlingAmount1/2.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-FOHandlingChargeType1-20151016", item.FOHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-FOHandlingChargeAmount1-20151016", item.FOHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-FOHandlingChargeType2-20151016", item.FOHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-FOHandlingChargeAmount2-20151016", item.FOHandlingAmount2);

            // Priority-overnight keys. On load they go through PriorityOvernight into the PO… type
            // and amount properties.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-POHandlingChargeType1-20151016", item.POHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-POHandlingChargeAmount1-20151016", item.POHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-POHandlingChargeType2-20151016", item.POHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-POHandlingChargeAmount2-20151016", item.POHandlingAmount2);

            // Standard-overnight keys. On load they go through StandardOvernight into the SO…
            // properties.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-SOHandlingChargeType1-20151016", item.SOHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-SOHandlingChargeAmount1-20151016", item.SOHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-SOHandlingChargeType2-20151016", item.SOHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-SOHandlingChargeAmount2-20151016", item.SOHandlingAmount2);

            // The leading digit in "2Day" does not affect slot detection, because the load helpers
            // search only for "ChargeType1" and "Amount1". For example,
            // "Hnd-Adv-2DayHandlingChargeAmount2-…" does not contain "Amount1", so it lands in
            // TwoDayHandlingAmount2.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-2DayHandlingChargeType1-20151016", item.TwoDayHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-2DayHandlingChargeAmount1-20151016", item.TwoDayHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-2DayHandlingChargeType2-20151016", item.TwoDayHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-2DayHandlingChargeAmount2-20151016", item.TwoDayHandlingAmount2);

            // Two-day AM keys. On load they go through TwoDayAM into the TwoDayAM… properties.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-2DayAMHandlingChargeType1-20151016", item.TwoDayAMHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-2DayAMHandlingChargeAmount1-20151016", item.TwoDayAMHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-2DayAMHandlingChargeType2-20151016", item.TwoDayAMHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-2DayAMHandlingChargeAmount2-20151016", item.TwoDayAMHandlingAmount2);

            // The keys use ExpSav and the properties use ExpSaver. The link between them is
            // AdvanceHandlingServiceTypes.ExpressSaver, which is passed next to these keys in the
            // load method.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-ExpSavHandlingChargeType1-20151016", item.ExpSaverHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-ExpSavHandlingChargeAmount1-20151016", item.ExpSaverHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-ExpSavHandlingChargeType2-20151016", item.ExpSaverHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-ExpSavHandlingChargeAmount2-20151016", item.ExpSaverHandlingAmount2);

            // The keys say HomeDel and the properties use the HD prefix. On load,
            // AdvanceHandlingServiceTypes.HomeDelivery joins them.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-HomeDelHandlingChargeType1-20151016", item.HDHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-HomeDelHandlingChargeAmount1-20151016", item.HDHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-HomeDelHandlingChargeType2-20151016", item.HDHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-HomeDelHandlingChargeAmount2-20151016", item.HDHandlingAmount2);

            // Advanced ground keys are separate from the basic ground keys written by
            // ApplyBasicHandlingProfileSettings. This pair lands in _AdvHan, and the basic pair in
            // _BasicHan.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-GroundHandlingChargeType1-20151016", item.GroundHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-GroundHandlingChargeAmount1-20151016", item.GroundHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-GroundHandlingChargeType2-20151016", item.GroundHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-GroundHandlingChargeAmount2-20151016", item.GroundHandlingAmount2);

            // The keys say GroundMWT and the properties use the MWT prefix. On load they go
            // through AdvanceHandlingServiceTypes.GroundMWT.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-GroundMWTHandlingChargeType1-20151016", item.MWTHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-GroundMWTHandlingChargeAmount1-20151016", item.MWTHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-GroundMWTHandlingChargeType2-20151016", item.MWTHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-GroundMWTHandlingChargeAmount2-20151016", item.MWTHandlingAmount2);

            // Advanced SmartPost keys. On load they go through
            // AdvanceHandlingServiceTypes.SmartPost into the SP… properties of _AdvHan.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-SmartPostHandlingChargeType1-20151016", item.SPHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-SmartPostHandlingChargeAmount1-20151016", item.SPHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-SmartPostHandlingChargeType2-20151016", item.SPHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-SmartPostHandlingChargeAmount2-20151016", item.SPHandlingAmount2);

            // International-first keys. On load they go through InternationalFirst into the
            // IntlFirst… properties.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-IntlFirstHandlingChargeType1-20151016", item.IntlFirstHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-IntlFirstHandlingChargeAmount1-20151016", item.IntlFirstHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-IntlFirstHandlingChargeType2-20151016", item.IntlFirstHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-IntlFirstHandlingChargeAmount2-20151016", item.IntlFirstHandlingAmount2);

            // The keys say IntlPriority and the properties use IntlPO. On load,
            // AdvanceHandlingServiceTypes.InternationalPriority joins them.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-IntlPriorityHandlingChargeType1-20151016", item.IntlPOHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-IntlPriorityHandlingChargeAmount1-20151016", item.IntlPOHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-IntlPriorityHandlingChargeType2-20151016", item.IntlPOHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-IntlPriorityHandlingChargeAmount2-20151016", item.IntlPOHandlingAmount2);

            // International-economy keys. On load they go through InternationalEconomy into the
            // IntlEcon… properties.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-IntlEconHandlingChargeType1-20151016", item.IntlEconHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-IntlEconHandlingChargeAmount1-20151016", item.IntlEconHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-IntlEconHandlingChargeType2-20151016", item.IntlEconHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-IntlEconHandlingChargeAmount2-20151016", item.IntlEconHandlingAmount2);

            // The keys say EuropeFirst, the properties use EUFirst, and on load they are joined
            // through the service value spelled EuroupeFirst. Renaming any one of the three means
            // updating every place that uses it.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-EuropeFirstHandlingChargeType1-20151016", item.EUFirstHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-EuropeFirstHandlingChargeAmount1-20151016", item.EUFirstHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-EuropeFirstHandlingChargeType2-20151016", item.EUFirstHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-EuropeFirstHandlingChargeAmount2-20151016", item.EUFirstHandlingAmount2);

            // First-overnight freight keys. On load they go through FirstOvernightFreight into the
            // FOFreight… properties.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-FOFreightHandlingChargeType1-20151026", item.FOFreightHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-FOFreightHandlingChargeAmount1-20151026", item.FOFreightHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-FOFreightHandlingChargeType2-20151026", item.FOFreightHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-FOFreightHandlingChargeAmount2-20151026", item.FOFreightHandlingAmount2);

            // One-day freight keys start with the digit 1, and slot detection still depends only
            // on "ChargeType1" and "Amount1" later in the key. On load they go through
            // OneDayFreight.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-1DayFreightHandlingChargeType1-20151016", item.OneDayFreightHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-1DayFreightHandlingChargeAmount1-20151016", item.OneDayFreightHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-1DayFreightHandlingChargeType2-20151016", item.OneDayFreightHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-1DayFreightHandlingChargeAmount2-20151016", item.OneDayFreightHandlingAmount2);

            // Two-day freight keys. On load they go through TwoDayFreight into the TwoDayFreight…
            // properties.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-2DayFreightHandlingChargeType1-20151016", item.TwoDayFreightHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-2DayFreightHandlingChargeAmount1-20151016", item.TwoDayFreightHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-2DayFreightHandlingChargeType2-20151016", item.TwoDayFreightHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-2DayFreightHandlingChargeAmount2-20151016", item.TwoDayFreightHandlingAmount2);

            // Three-day freight keys. On load they go through ThreeDayFreight into the
            // ThreeDayFreight… properties.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-3DayFreightHandlingChargeType1-20151016", item.ThreeDayFreightHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-3DayFreightHandlingChargeAmount1-20151016", item.ThreeDayFreightHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-3DayFreightHandlingChargeType2-20151016", item.ThreeDayFreightHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-3DayFreightHandlingChargeAmount2-20151016", item.ThreeDayFreightHandlingAmount2);

            // The keys say IntlPOFrt and the properties say IntlPOFreight. On load they are joined
            // through InternationalPriorityFreight.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-IntlPOFrtHandlingChargeType1-20151027", item.IntlPOFreightHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-IntlPOFrtHandlingChargeAmount1-20151027", item.IntlPOFreightHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-IntlPOFrtHandlingChargeType2-20151027", item.IntlPOFreightHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-IntlPOFrtHandlingChargeAmount2-20151027", item.IntlPOFreightHandlingAmount2);

            // International-economy freight keys. On load they go through
            // InternationalEconomyFreight into the IntlEconFreight… properties.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-IntlEconFrtHandlingChargeType1-20151027", item.IntlEconFreightHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-IntlEconFrtHandlingChargeAmount1-20151027", item.IntlEconFreightHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-IntlEconFrtHandlingChargeType2-20151027", item.IntlEconFreightHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-IntlEconFrtHandlingChargeAmount2-20151027", item.IntlEconFreightHandlingAmount2);

            // The keys say LTLFrtPO and the properties say LTLPOFreight. On load they are joined
            // through AdvanceHandlingServiceTypes.LTLPriority.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-LTLFrtPOHandlingChargeType1-20151028", item.LTLPOFreightHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-LTLFrtPOHandlingChargeAmount1-20151028", item.LTLPOFreightHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-LTLFrtPOHandlingChargeType2-20151028", item.LTLPOFreightHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-LTLFrtPOHandlingChargeAmount2-20151028", item.LTLPOFreightHandlingAmount2);

            // LTL economy freight keys. On load they go through
            // AdvanceHandlingServiceTypes.LTLEconomy into the LTLEconFreight… properties.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-LTLFrtEconHandlingChargeType1-20151027", item.LTLEconFreightHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-LTLFrtEconHandlingChargeAmount1-20151027", item.LTLEconFreightHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-LTLFrtEconHandlingChargeType2-20151027", item.LTLEconFreightHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-LTLFrtEconHandlingChargeAmount2-20151027", item.LTLEconFreightHandlingAmount2);

            // The four freight-direct groups from here down use FD in their keys and
            // FreightDirect… in their properties. Each group has its own service value on load:
            // FreightDirectBasic, FreightDirectBasicByAppt, FreightDirectStandard and
            // FreightDirectPremium.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-FDBasicHandlingChargeType1-20210909", item.FreightDirectBasicHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-FDBasicHandlingChargeAmount1-20210909", item.FreightDirectBasicHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-FDBasicHandlingChargeType2-20210909", item.FreightDirectBasicHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-FDBasicHandlingChargeAmount2-20210909", item.FreightDirectBasicHandlingAmount2);

            // The keys say FDByAppt and the properties say FreightDirectBasicByAppt. On load the
            // link is AdvanceHandlingServiceTypes.FreightDirectBasicByAppt.
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-FDByApptHandlingChargeType1-20210909", item.FreightDirectBasicByApptHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-FDByApptHandlingChargeAmount1-20210909", item.FreightDirectBasicByApptHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-FDByApptHandlingChargeType2-20210909", item.FreightDirectBasicByApptHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-FDByApptHandlingChargeAmount2-20210909", item.FreightDirectBasicByApptHandlingAmount2);

            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-FDStandardHandlingChargeType1-20210909", item.FreightDirectStandardHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-FDStandardHandlingChargeAmount1-20210909", item.FreightDirectStandardHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-FDStandardHandlingChargeType2-20210909", item.FreightDirectStandardHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-FDStandardHandlingChargeAmount2-20210909", item.FreightDirectStandardHandlingAmount2);

            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-FDPremiumHandlingChargeType1-20210909", item.FreightDirectPremiumHandlingChargeType1.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-FDPremiumHandlingChargeAmount1-20210909", item.FreightDirectPremiumHandlingAmount1);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Hnd-Adv-FDPremiumHandlingChargeType2-20210909", item.FreightDirectPremiumHandlingChargeType2.ToString().Replace("_", " "));
            _ProfileItems = _Parser.ProfileSetDecimal(_ProfileItems, _ProfileItem, "Hnd-Adv-FDPremiumHandlingChargeAmount2-20210909", item.FreightDirectPremiumHandlingAmount2);
        }

        /// <summary>
        /// Writes the tracking choices. The scan-download flag is stored as a bool and comes back
        /// on load as Yes or No text in SelectedDownloadAllScansType. Reference type and search
        /// type are stored by member name and parsed back by name, with SENDER_ACOUNT_NUMBER and
        /// TRACKING_NUMBER_OR_DOORTAG as fallbacks.
        /// </summary>
        internal void ApplyTrackProfileSettings(List<ProfileItem> profileItems, TrackSettings item)
        {
            _ProfileItems = _Parser.ProfileSetBool(_ProfileItems, _ProfileItem, "Trk_ScnDnlw_20160712", item.IsDownloadAllScansEnabled);
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Trk_RefTrackType_20171004", item.SelectedReferenceType.ToString());

            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Trk_DfltSrchType_20160712", item.SelectedSearchType.ToString());
            // A single space is put in front of the search-days text before it is stored, so "+-15
            // Days" is saved as " +-15 Days". The load side strips leading spaces again, so the
            // value read back matches the normal choices.
            string searchDay = item.SelectedSearchDays;
            // TrimStart is called directly on SelectedSearchDays, so that value must not be null
            // here. Trimming first means any spaces already present are dropped before the single
            // space is added. "  +-15 Days" becomes "+-15 Days" and then " +-15 Days", so repeated
            // saves never stack up spaces.
            searchDay = searchDay.TrimStart().Insert(0, " ");
            _ProfileItems = _Parser.ProfileSetString(_ProfileItems, _ProfileItem, "Trk_SrchDays_20160712", searchDay);
        }

        /// <summary>
        /// Loads the whole profile into the settings objects. It sets the handling application type
        /// first, then runs the advanced handling, basic handling, rating and tracking steps. Each
        /// of those four steps reads _ProfileItems and writes a different settings object. The
        /// application type goes onto _BasicHan before the basic handling step runs.
        /// </summary>
        internal void ApplyProfileToSettingsScreen(List<ProfileItem> profileItems)
        {
            // The application type falls back to Basic in three cases: the key is not enabled, its
            // text does not parse as a member name, or it parses to an undefined value. The None
            // used to seed the out variable is never the result. Enum.TryParse also accepts
            // numeric text such as "7", which casts to a value with no name check. Enum.IsDefined
            // then sends it to Basic unless 7 is a declared value.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-HandlingChargeApplicationType-20151016"))
            {
                HandlingChargeApplicationType chargeApplicationType = HandlingChargeApplicationType.None;
                // The generic Enum.TryParse overload used here matches names case-sensitively. The
                // stored text must match a member name exactly as ToString produced it in the save
                // methods, so "basic" in lower case would fail to parse and also give Basic.
                if (Enum.TryParse(_Parser.ProfileGetString(_ProfileItems, "Hnd-HandlingChargeApplicationType-20151016"), out chargeApplicationType))
                {
                    if (Enum.IsDefined(typeof(HandlingChargeApplicationType), chargeApplicationType))
                        _BasicHan.HandlingChargeApplicationType = chargeApplicationType;
                    else
                        _BasicHan.HandlingChargeApplicationType = HandlingChargeApplicationType.Basic;
                }
                else
                    _BasicHan.HandlingChargeApplicationType = HandlingChargeApplicationType.Basic;
            }
            else
                _BasicHan.HandlingChargeApplicationType = HandlingChargeApplicationType.Basic;

            // Each of these four calls passes one argument, so it resolves to a private
            // single-argument overload. The internal save methods of the same names take more
            // arguments. Every overload works from the shared _ProfileItems field.
            ApplyAdvancedHandlingProfileSettings(profileItems);
            ApplyBasicHandlingProfileSettings(profileItems);
            ApplyRateSettings(profileItems);
            ApplyTrackProfileSettings(profileItems);
        }

        /// <summary>
        /// Reads every advanced handling slot back, all charge types first and then all amounts.
        /// When ProfileItemEnabled returns true for a slot's key, the slot takes the stored value
        /// through SetHandlingChargeType or SetAdvHandlingChargeAmount. Otherwise the slot is reset
        /// to NONE or zero, so no slot keeps a value from before the call. The service value passed
        /// must belong to the same group as the key, because the helper uses it to choose the
        /// property.
        /// </summary>
        private void ApplyAdvancedHandlingProfileSettings(List<ProfileItem> profileItems)
        {

            #region First Overnight
            // Worked trace: "Hnd-Adv-FOHandlingChargeType1-…" contains "ChargeType1".
            // SetHandlingChargeType marks it as the first slot, and SetAdvChargeType then writes
            // the converted value to FOHandlingChargeType1 under the FirstOvernight case.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-FOHandlingChargeType1-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.FirstOvernight, "Hnd-Adv-FOHandlingChargeType1-20151016");
            }
            else
                _AdvHan.FOHandlingChargeType1 = HandlingChargeType.NONE;

            // This key contains "ChargeType2" and not "ChargeType1", so the same service value
            // lands in the second-slot switch and sets FOHandlingChargeType2.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-FOHandlingChargeType2-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.FirstOvernight, "Hnd-Adv-FOHandlingChargeType2-20151016");
            }
            else
                _AdvHan.FOHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region Priority Overnight           
            // The pattern repeats per service group. The key text and the
            // AdvanceHandlingServiceTypes value travel together, and a mismatch between them would
            // put a stored value into another group's property.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-POHandlingChargeType1-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.PriorityOvernight, "Hnd-Adv-POHandlingChargeType1-20151016");
            }
            else
                _AdvHan.POHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-POHandlingChargeType2-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.PriorityOvernight, "Hnd-Adv-POHandlingChargeType2-20151016");
            }
            else
                _AdvHan.POHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region Standard Overnight
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-SOHandlingChargeType1-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.StandardOvernight, "Hnd-Adv-SOHandlingChargeType1-20151016");
            }
            else
                _AdvHan.SOHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-SOHandlingChargeType2-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.StandardOvernight, "Hnd-Adv-SOHandlingChargeType2-20151016");
            }
            else
                _AdvHan.SOHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region Two Day
            // The "2Day" prefix contains the digit 2, but slot detection searches for
            // "ChargeType1" as a whole. This Type1 key therefore goes to slot 1, and the Type2 key
            // below goes to slot 2.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-2DayHandlingChargeType1-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.TwoDay, "Hnd-Adv-2DayHandlingChargeType1-20151016");
            }
            else
                _AdvHan.TwoDayHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-2DayHandlingChargeType2-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.TwoDay, "Hnd-Adv-2DayHandlingChargeType2-20151016");
            }
            else
                _AdvHan.TwoDayHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region Two Day AM
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-2DayAMHandlingChargeType1-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.TwoDayAM, "Hnd-Adv-2DayAMHandlingChargeType1-20151016");
            }
            else
                _AdvHan.TwoDayAMHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-2DayAMHandlingChargeType2-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.TwoDayAM, "Hnd-Adv-2DayAMHandlingChargeType2-20151016");
            }
            else
                _AdvHan.TwoDayAMHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region Express Saver
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-ExpSavHandlingChargeType1-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.ExpressSaver, "Hnd-Adv-ExpSavHandlingChargeType1-20151016");
            }
            else
                _AdvHan.ExpSaverHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-ExpSavHandlingChargeType2-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.ExpressSaver, "Hnd-Adv-ExpSavHandlingChargeType2-20151016");
            }
            else
                _AdvHan.ExpSaverHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region Home Delivery
            // The HomeDelivery service value routes these keys to the HD… properties, the same
            // pairing the save method used when it wrote them.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-HomeDelHandlingChargeType1-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.HomeDelivery, "Hnd-Adv-HomeDelHandlingChargeType1-20151016");
            }
            else
                _AdvHan.HDHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-HomeDelHandlingChargeType2-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.HomeDelivery, "Hnd-Adv-HomeDelHandlingChargeType2-20151016");
            }
            else
                _AdvHan.HDHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region Ground
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-GroundHandlingChargeType1-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.Ground, "Hnd-Adv-GroundHandlingChargeType1-20151016");
            }
            else
                _AdvHan.GroundHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-GroundHandlingChargeType2-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.Ground, "Hnd-Adv-GroundHandlingChargeType2-20151016");
            }
            else
                _AdvHan.GroundHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region Ground MWT
            // GroundMWT keys route to the MWT… properties, and advanced Ground keys route to the
            // Ground… properties. The two groups are stored and restored independently.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-GroundMWTHandlingChargeType1-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.GroundMWT, "Hnd-Adv-GroundMWTHandlingChargeType1-20151016");
            }
            else
                _AdvHan.MWTHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-GroundMWTHandlingChargeType2-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.GroundMWT, "Hnd-Adv-GroundMWTHandlingChargeType2-20151016");
            }
            else
                _AdvHan.MWTHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region Smart Post
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-SmartPostHandlingChargeType1-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.SmartPost, "Hnd-Adv-SmartPostHandlingChargeType1-20151016");
            }
            else
                _AdvHan.SPHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-SmartPostHandlingChargeType2-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.SmartPost, "Hnd-Adv-SmartPostHandlingChargeType2-20151016");
            }
            else
                _AdvHan.SPHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region International First
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-IntlFirstHandlingChargeType1-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.InternationalFirst, "Hnd-Adv-IntlFirstHandlingChargeType1-20151016");
            }
            else
                _AdvHan.IntlFirstHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-IntlFirstHandlingChargeType2-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.InternationalFirst, "Hnd-Adv-IntlFirstHandlingChargeType2-20151016");
            }
            else
                _AdvHan.IntlFirstHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region International Priority
            // The keys say IntlPriority and the properties say IntlPO…. The link between the two
            // is the InternationalPriority case in SetAdvChargeType.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-IntlPriorityHandlingChargeType1-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.InternationalPriority, "Hnd-Adv-IntlPriorityHandlingChargeType1-20151016");
            }
            else
                _AdvHan.IntlPOHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-IntlPriorityHandlingChargeType2-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.InternationalPriority, "Hnd-Adv-IntlPriorityHandlingChargeType2-20151016");
            }
            else
                _AdvHan.IntlPOHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region International Economy
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-IntlEconHandlingChargeType1-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.InternationalEconomy, "Hnd-Adv-IntlEconHandlingChargeType1-20151016");
            }
            else
                _AdvHan.IntlEconHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-IntlEconHandlingChargeType2-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.InternationalEconomy, "Hnd-Adv-IntlEconHandlingChargeType2-20151016");
            }
            else
                _AdvHan.IntlEconHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region Europe First
            // The service value keeps its EuroupeFirst spelling here. Only the case label in the
            // helpers has to match it, and the EUFirst… properties are the target.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-EuropeFirstHandlingChargeType1-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.EuroupeFirst, "Hnd-Adv-EuropeFirstHandlingChargeType1-20151016");
            }
            else
                _AdvHan.EUFirstHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-EuropeFirstHandlingChargeType2-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.EuroupeFirst, "Hnd-Adv-EuropeFirstHandlingChargeType2-20151016");
            }
            else
                _AdvHan.EUFirstHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region First Overnight Freight
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-FOFreightHandlingChargeType1-20151026"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.FirstOvernightFreight, "Hnd-Adv-FOFreightHandlingChargeType1-20151026");
            }
            else
                _AdvHan.FOFreightHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-FOFreightHandlingChargeType2-20151026"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.FirstOvernightFreight, "Hnd-Adv-FOFreightHandlingChargeType2-20151026");
            }
            else
                _AdvHan.FOFreightHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region One Day Freight
            // One-day freight keys start with "1Day", and that digit is not what selects the slot.
            // The slot comes from "ChargeType1" or "ChargeType2" further along the key.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-1DayFreightHandlingChargeType1-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.OneDayFreight, "Hnd-Adv-1DayFreightHandlingChargeType1-20151016");
            }
            else
                _AdvHan.OneDayFreightHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-1DayFreightHandlingChargeType2-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.OneDayFreight, "Hnd-Adv-1DayFreightHandlingChargeType2-20151016");
            }
            else
                _AdvHan.OneDayFreightHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region Two Day Freight
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-2DayFreightHandlingChargeType1-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.TwoDayFreight, "Hnd-Adv-2DayFreightHandlingChargeType1-20151016");
            }
            else
                _AdvHan.TwoDayFreightHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-2DayFreightHandlingChargeType2-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.TwoDayFreight, "Hnd-Adv-2DayFreightHandlingChargeType2-20151016");
            }
            else
                _AdvHan.TwoDayFreightHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region Three Day Freight
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-3DayFreightHandlingChargeType1-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.ThreeDayFreight, "Hnd-Adv-3DayFreightHandlingChargeType1-20151016");
            }
            else
                _AdvHan.ThreeDayFreightHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-3DayFreightHandlingChargeType2-20151016"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.ThreeDayFreight, "Hnd-Adv-3DayFreightHandlingChargeType2-20151016");
            }
            else
                _AdvHan.ThreeDayFreightHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region International Priority Freight
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-IntlPOFrtHandlingChargeType1-20151027"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.InternationalPriorityFreight, "Hnd-Adv-IntlPOFrtHandlingChargeType1-20151027");
            }
            else
                _AdvHan.IntlPOFreightHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-IntlPOFrtHandlingChargeType2-20151027"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.InternationalPriorityFreight, "Hnd-Adv-IntlPOFrtHandlingChargeType2-20151027");
            }
            else
                _AdvHan.IntlPOFreightHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region International Economy Freight
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-IntlEconFrtHandlingChargeType1-20151027"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.InternationalEconomyFreight, "Hnd-Adv-IntlEconFrtHandlingChargeType1-20151027");
            }
            else
                _AdvHan.IntlEconFreightHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-IntlEconFrtHandlingChargeType2-20151027"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.InternationalEconomyFreight, "Hnd-Adv-IntlEconFrtHandlingChargeType2-20151027");
            }
            else
                _AdvHan.IntlEconFreightHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region LTL Freight Priority
            // The keys say LTLFrtPO and the properties say LTLPOFreight…. On load they are joined
            // through AdvanceHandlingServiceTypes.LTLPriority.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-LTLFrtPOHandlingChargeType1-20151028"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.LTLPriority, "Hnd-Adv-LTLFrtPOHandlingChargeType1-20151028");
            }
            else
                _AdvHan.LTLPOFreightHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-LTLFrtPOHandlingChargeType2-20151028"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.LTLPriority, "Hnd-Adv-LTLFrtPOHandlingChargeType2-20151028");
            }
            else
                _AdvHan.LTLPOFreightHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region LTL Freight Economy
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-LTLFrtEconHandlingChargeType1-20151027"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.LTLEconomy, "Hnd-Adv-LTLFrtEconHandlingChargeType1-20151027");
            }
            else
                _AdvHan.LTLEconFreightHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-LTLFrtEconHandlingChargeType2-20151027"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.LTLEconomy, "Hnd-Adv-LTLFrtEconHandlingChargeType2-20151027");
            }
            else
                _AdvHan.LTLEconFreightHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region Freight Direct Basic
            // The freight-direct groups follow the same pattern. When no entry exists for these
            // keys, each slot ends as NONE through the else branches.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-FDBasicHandlingChargeType1-20210909"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.FreightDirectBasic, "Hnd-Adv-FDBasicHandlingChargeType1-20210909");
            }
            else
                _AdvHan.FreightDirectBasicHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-FDBasicHandlingChargeType2-20210909"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.FreightDirectBasic, "Hnd-Adv-FDBasicHandlingChargeType2-20210909");
            }
            else
                _AdvHan.FreightDirectBasicHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region Freight Direct Basic By Appointment
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-FDByApptHandlingChargeType1-20210909"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.FreightDirectBasicByAppt, "Hnd-Adv-FDByApptHandlingChargeType1-20210909");
            }
            else
                _AdvHan.FreightDirectBasicByApptHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-FDByApptHandlingChargeType2-20210909"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.FreightDirectBasicByAppt, "Hnd-Adv-FDByApptHandlingChargeType2-20210909");
            }
            else
                _AdvHan.FreightDirectBasicByApptHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region Freight Direct Standard
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-FDStandardHandlingChargeType1-20210909"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.FreightDirectStandard, "Hnd-Adv-FDStandardHandlingChargeType1-20210909");
            }
            else
                _AdvHan.FreightDirectStandardHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-FDStandardHandlingChargeType2-20210909"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.FreightDirectStandard, "Hnd-Adv-FDStandardHandlingChargeType2-20210909");
            }
            else
                _AdvHan.FreightDirectStandardHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region Freight Direct Premium
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-FDPremiumHandlingChargeType1-20210909"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.FreightDirectPremium, "Hnd-Adv-FDPremiumHandlingChargeType1-20210909");
            }
            else
                _AdvHan.FreightDirectPremiumHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-FDPremiumHandlingChargeType2-20210909"))
            {
                SetHandlingChargeType(AdvanceHandlingServiceTypes.FreightDirectPremium, "Hnd-Adv-FDPremiumHandlingChargeType2-20210909");
            }
            else
                _AdvHan.FreightDirectPremiumHandlingChargeType2 = HandlingChargeType.NONE;
            #endregion

            #region First Overnight Amount
            // The amount section starts here. Keys pass through SetAdvHandlingChargeAmount, which
            // picks the slot by looking for "Amount1" in the key. A key that is not enabled resets
            // the amount to zero. Types and amounts are read independently, so a slot can end with
            // charge type NONE and a non-zero amount, or the reverse, depending on which keys are
            // enabled.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-FOHandlingChargeAmount1-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.FirstOvernight, "Hnd-Adv-FOHandlingChargeAmount1-20151016");
            }
            else
                _AdvHan.FOHandlingAmount1 = decimal.Zero;

            // Worked trace: "Hnd-Adv-FOHandlingChargeAmount2-…" does not contain "Amount1", so
            // isFirst is false. The decimal read for this key goes to FOHandlingAmount2.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-FOHandlingChargeAmount2-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.FirstOvernight, "Hnd-Adv-FOHandlingChargeAmount2-20151016");
            }
            else
                _AdvHan.FOHandlingAmount2 = decimal.Zero;
            #endregion

            #region Priority Overnight Amount
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-POHandlingChargeAmount1-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.PriorityOvernight, "Hnd-Adv-POHandlingChargeAmount1-20151016");
            }
            else
                _AdvHan.POHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-POHandlingChargeAmount2-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.PriorityOvernight, "Hnd-Adv-POHandlingChargeAmount2-20151016");
            }
            else
                _AdvHan.POHandlingAmount2 = decimal.Zero;
            #endregion

            #region Standard Overnight Amount
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-SOHandlingChargeAmount1-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.StandardOvernight, "Hnd-Adv-SOHandlingChargeAmount1-20151016");
            }
            else
                _AdvHan.SOHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-SOHandlingChargeAmount2-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.StandardOvernight, "Hnd-Adv-SOHandlingChargeAmount2-20151016");
            }
            else
                _AdvHan.SOHandlingAmount2 = decimal.Zero;
            #endregion

            #region Two Day Amount
            // The "2Day" prefix does not interfere with amount slot detection either. Only
            // "Amount1" is searched, and this Amount1 key holds it once.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-2DayHandlingChargeAmount1-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.TwoDay, "Hnd-Adv-2DayHandlingChargeAmount1-20151016");
            }
            else
                _AdvHan.TwoDayHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-2DayHandlingChargeAmount2-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.TwoDay, "Hnd-Adv-2DayHandlingChargeAmount2-20151016");
            }
            else
                _AdvHan.TwoDayHandlingAmount2 = decimal.Zero;
            #endregion

            #region Two Day AM Amount
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-2DayAMHandlingChargeAmount1-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.TwoDayAM, "Hnd-Adv-2DayAMHandlingChargeAmount1-20151016");
            }
            else
                _AdvHan.TwoDayAMHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-2DayAMHandlingChargeAmount2-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.TwoDayAM, "Hnd-Adv-2DayAMHandlingChargeAmount2-20151016");
            }
            else
                _AdvHan.TwoDayAMHandlingAmount2 = decimal.Zero;
            #endregion

            #region Express Saver Amount
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-ExpSavHandlingChargeAmount1-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.ExpressSaver, "Hnd-Adv-ExpSavHandlingChargeAmount1-20151016");
            }
            else
                _AdvHan.ExpSaverHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-ExpSavHandlingChargeAmount2-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.ExpressSaver, "Hnd-Adv-ExpSavHandlingChargeAmount2-20151016");
            }
            else
                _AdvHan.ExpSaverHandlingAmount2 = decimal.Zero;
            #endregion

            #region Home Delivery Amount
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-HomeDelHandlingChargeAmount1-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.HomeDelivery, "Hnd-Adv-HomeDelHandlingChargeAmount1-20151016");
            }
            else
                _AdvHan.HDHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-HomeDelHandlingChargeAmount2-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.HomeDelivery, "Hnd-Adv-HomeDelHandlingChargeAmount2-20151016");
            }
            else
                _AdvHan.HDHandlingAmount2 = decimal.Zero;
            #endregion

            #region Ground Amount
            // These advanced Ground amounts go to _AdvHan.GroundHandlingAmount1/2. The basic
            // Ground amounts are read later into _BasicHan.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-GroundHandlingChargeAmount1-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.Ground, "Hnd-Adv-GroundHandlingChargeAmount1-20151016");
            }
            else
                _AdvHan.GroundHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-GroundHandlingChargeAmount2-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.Ground, "Hnd-Adv-GroundHandlingChargeAmount2-20151016");
            }
            else
                _AdvHan.GroundHandlingAmount2 = decimal.Zero;
            #endregion

            #region Ground MWT Amount
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-GroundMWTHandlingChargeAmount1-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.GroundMWT, "Hnd-Adv-GroundMWTHandlingChargeAmount1-20151016");
            }
            else
                _AdvHan.MWTHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-GroundMWTHandlingChargeAmount2-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.GroundMWT, "Hnd-Adv-GroundMWTHandlingChargeAmount2-20151016");
            }
            else
                _AdvHan.MWTHandlingAmount2 = decimal.Zero;
            #endregion

            #region Smart Post Amount
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-SmartPostHandlingChargeAmount1-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.SmartPost, "Hnd-Adv-SmartPostHandlingChargeAmount1-20151016");
            }
            else
                _AdvHan.SPHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-SmartPostHandlingChargeAmount2-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.SmartPost, "Hnd-Adv-SmartPostHandlingChargeAmount2-20151016");
            }
            else
                _AdvHan.SPHandlingAmount2 = decimal.Zero;
            #endregion

            #region International First Amount
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-IntlFirstHandlingChargeAmount1-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.InternationalFirst, "Hnd-Adv-IntlFirstHandlingChargeAmount1-20151016");
            }
            else
                _AdvHan.IntlFirstHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-IntlFirstHandlingChargeAmount2-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.InternationalFirst, "Hnd-Adv-IntlFirstHandlingChargeAmount2-20151016");
            }
            else
                _AdvHan.IntlFirstHandlingAmount2 = decimal.Zero;
            #endregion

            #region International Priority Amount
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-IntlPriorityHandlingChargeAmount1-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.InternationalPriority, "Hnd-Adv-IntlPriorityHandlingChargeAmount1-20151016");
            }
            else
                _AdvHan.IntlPOHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-IntlPriorityHandlingChargeAmount2-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.InternationalPriority, "Hnd-Adv-IntlPriorityHandlingChargeAmount2-20151016");
            }
            else
                _AdvHan.IntlPOHandlingAmount2 = decimal.Zero;
            #endregion

            #region International Economy Amount
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-IntlEconHandlingChargeAmount1-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.InternationalEconomy, "Hnd-Adv-IntlEconHandlingChargeAmount1-20151016");
            }
            else
                _AdvHan.IntlEconHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-IntlEconHandlingChargeAmount2-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.InternationalEconomy, "Hnd-Adv-IntlEconHandlingChargeAmount2-20151016");
            }
            else
                _AdvHan.IntlEconHandlingAmount2 = decimal.Zero;
            #endregion

            #region Europe First
            // Europe-first amounts, keyed EuropeFirst and routed through EuroupeFirst to
            // EUFirstHandlingAmount1/2.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-EuropeFirstHandlingChargeAmount1-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.EuroupeFirst, "Hnd-Adv-EuropeFirstHandlingChargeAmount1-20151016");
            }
            else
                _AdvHan.EUFirstHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-EuropeFirstHandlingChargeAmount2-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.EuroupeFirst, "Hnd-Adv-EuropeFirstHandlingChargeAmount2-20151016");
            }
            else
                _AdvHan.EUFirstHandlingAmount2 = decimal.Zero;
            #endregion

            #region First Overnight Freight
            // Freight amounts follow the same rule as the parcel groups: an enabled key gives the
            // stored decimal and a key that is not enabled gives zero.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-FOFreightHandlingChargeAmount1-20151026"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.FirstOvernightFreight, "Hnd-Adv-FOFreightHandlingChargeAmount1-20151026");
            }
            else
                _AdvHan.FOFreightHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-FOFreightHandlingChargeAmount2-20151026"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.FirstOvernightFreight, "Hnd-Adv-FOFreightHandlingChargeAmount2-20151026");
            }
            else
                _AdvHan.FOFreightHandlingAmount2 = decimal.Zero;
            #endregion

            #region One Day Freight
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-1DayFreightHandlingChargeAmount1-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.OneDayFreight, "Hnd-Adv-1DayFreightHandlingChargeAmount1-20151016");
            }
            else
                _AdvHan.OneDayFreightHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-1DayFreightHandlingChargeAmount2-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.OneDayFreight, "Hnd-Adv-1DayFreightHandlingChargeAmount2-20151016");
            }
            else
                _AdvHan.OneDayFreightHandlingAmount2 = decimal.Zero;
            #endregion

            #region Two Day Freight
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-2DayFreightHandlingChargeAmount1-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.TwoDayFreight, "Hnd-Adv-2DayFreightHandlingChargeAmount1-20151016");
            }
            else
                _AdvHan.TwoDayFreightHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-2DayFreightHandlingChargeAmount2-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.TwoDayFreight, "Hnd-Adv-2DayFreightHandlingChargeAmount2-20151016");
            }
            else
                _AdvHan.TwoDayFreightHandlingAmount2 = decimal.Zero;
            #endregion

            #region Three Day Freight
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-3DayFreightHandlingChargeAmount1-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.ThreeDayFreight, "Hnd-Adv-3DayFreightHandlingChargeAmount1-20151016");
            }
            else
                _AdvHan.ThreeDayFreightHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-3DayFreightHandlingChargeAmount2-20151016"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.ThreeDayFreight, "Hnd-Adv-3DayFreightHandlingChargeAmount2-20151016");
            }
            else
                _AdvHan.ThreeDayFreightHandlingAmount2 = decimal.Zero;
            #endregion

            #region International Priority Freight
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-IntlPOFrtHandlingChargeAmount1-20151027"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.InternationalPriorityFreight, "Hnd-Adv-IntlPOFrtHandlingChargeAmount1-20151027");
            }
            else
                _AdvHan.IntlPOFreightHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-IntlPOFrtHandlingChargeAmount2-20151027"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.InternationalPriorityFreight, "Hnd-Adv-IntlPOFrtHandlingChargeAmount2-20151027");
            }
            else
                _AdvHan.IntlPOFreightHandlingAmount2 = decimal.Zero;
            #endregion

            #region International Economy Freight Amount
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-IntlEconFrtHandlingChargeAmount1-20151027"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.InternationalEconomyFreight, "Hnd-Adv-IntlEconFrtHandlingChargeAmount1-20151027");
            }
            else
                _AdvHan.IntlEconFreightHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-IntlEconFrtHandlingChargeAmount2-20151027"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.InternationalEconomyFreight, "Hnd-Adv-IntlEconFrtHandlingChargeAmount2-20151027");
            }
            else
                _AdvHan.IntlEconFreightHandlingAmount2 = decimal.Zero;
            #endregion

            #region LTL Freight Priority Amount
            // LTL priority amounts land in the LTLPOFreightHandlingAmount… properties through the
            // LTLPriority case.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-LTLFrtPOHandlingChargeAmount1-20151028"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.LTLPriority, "Hnd-Adv-LTLFrtPOHandlingChargeAmount1-20151028");
            }
            else
                _AdvHan.LTLPOFreightHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-LTLFrtPOHandlingChargeAmount2-20151028"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.LTLPriority, "Hnd-Adv-LTLFrtPOHandlingChargeAmount2-20151028");
            }
            else
                _AdvHan.LTLPOFreightHandlingAmount2 = decimal.Zero;
            #endregion

            #region LTL Economy Amount
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-LTLFrtEconHandlingChargeAmount1-20151027"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.LTLEconomy, "Hnd-Adv-LTLFrtEconHandlingChargeAmount1-20151027");
            }
            else
                _AdvHan.LTLEconFreightHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-LTLFrtEconHandlingChargeAmount2-20151027"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.LTLEconomy, "Hnd-Adv-LTLFrtEconHandlingChargeAmount2-20151027");
            }
            else
                _AdvHan.LTLEconFreightHandlingAmount2 = decimal.Zero;
            #endregion

            #region Freight Direct Basic
            // Freight-direct amount groups. Each uses the same service value as its charge-type
            // block above, so the type and the amount of a slot stay in one group.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-FDBasicHandlingChargeAmount1-20210909"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.FreightDirectBasic, "Hnd-Adv-FDBasicHandlingChargeAmount1-20210909");
            }
            else
                _AdvHan.FreightDirectBasicHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-FDBasicHandlingChargeAmount2-20210909"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.FreightDirectBasic, "Hnd-Adv-FDBasicHandlingChargeAmount2-20210909");
            }
            else
                _AdvHan.FreightDirectBasicHandlingAmount2 = decimal.Zero;
            #endregion

            #region Freight Direct Basic By Appointment
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-FDByApptHandlingChargeAmount1-20210909"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.FreightDirectBasicByAppt, "Hnd-Adv-FDByApptHandlingChargeAmount1-20210909");
            }
            else
                _AdvHan.FreightDirectBasicByApptHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-FDByApptHandlingChargeAmount2-20210909"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.FreightDirectBasicByAppt, "Hnd-Adv-FDByApptHandlingChargeAmount2-20210909");
            }
            else
                _AdvHan.FreightDirectBasicByApptHandlingAmount2 = decimal.Zero;
            #endregion

            #region Freight Direct Standard
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-FDStandardHandlingChargeAmount1-20210909"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.FreightDirectStandard, "Hnd-Adv-FDStandardHandlingChargeAmount1-20210909");
            }
            else
                _AdvHan.FreightDirectStandardHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-FDStandardHandlingChargeAmount2-20210909"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.FreightDirectStandard, "Hnd-Adv-FDStandardHandlingChargeAmount2-20210909");
            }
            else
                _AdvHan.FreightDirectStandardHandlingAmount2 = decimal.Zero;
            #endregion

            #region Freight Direct Premium
            // This is the last amount group. When the method ends, every advanced type and amount
            // slot read here has been set from the profile or reset to NONE or zero.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-FDPremiumHandlingChargeAmount1-20210909"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.FreightDirectPremium, "Hnd-Adv-FDPremiumHandlingChargeAmount1-20210909");
            }
            else
                _AdvHan.FreightDirectPremiumHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Adv-FDPremiumHandlingChargeAmount2-20210909"))
            {
                SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes.FreightDirectPremium, "Hnd-Adv-FDPremiumHandlingChargeAmount2-20210909");
            }
            else
                _AdvHan.FreightDirectPremiumHandlingAmount2 = decimal.Zero;
            #endregion
        }

        /// <summary>
        /// Reads the decimal stored under settingsKey and writes it to slot 1 or slot 2 of the
        /// property that belongs to svctype. The slot comes from the key text: a key containing
        /// "Amount1" goes to slot 1 and any other key goes to slot 2. The value is read before the
        /// switch, so a service type with no case still triggers the read and then changes nothing.
        /// </summary>
        private void SetAdvHandlingChargeAmount(AdvanceHandlingServiceTypes svctype, string settingsKey)
        {
            bool isFirst = settingsKey.Contains("Amount1");

            // Callers reach this only after ProfileItemEnabled returned true for the same key.
            // This method does not decide how missing or malformed text is turned into a decimal;
            // it writes whatever ProfileGetDecimal returns.
            decimal han = _Parser.ProfileGetDecimal(_ProfileItems, settingsKey);
            if (isFirst)
            {
                // Slot 1 switch. Each case assigns one property. A service value without a case
                // leaves the switch without writing, since there is no default branch.
                switch (svctype)
                {
                    case AdvanceHandlingServiceTypes.FirstOvernight:
                        _AdvHan.FOHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.PriorityOvernight:
                        _AdvHan.POHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.StandardOvernight:
                        _AdvHan.SOHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.TwoDay:
                        _AdvHan.TwoDayHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.TwoDayAM:
                        _AdvHan.TwoDayAMHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.ExpressSaver:
                        _AdvHan.ExpSaverHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.HomeDelivery:
                        _AdvHan.HDHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.Ground:
                        _AdvHan.GroundHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.GroundMWT:
                        _AdvHan.MWTHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.SmartPost:
                        _AdvHan.SPHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.InternationalFirst:
                        _AdvHan.IntlFirstHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.InternationalPriority:
                        _AdvHan.IntlPOHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.InternationalEconomy:
                        _AdvHan.IntlEconHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.InternationalGround:
                        _AdvHan.GroundHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.EuroupeFirst:
                        _AdvHan.EUFirstHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.FirstOvernightFreight:
                        _AdvHan.FOFreightHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.OneDayFreight:
                        _AdvHan.OneDayFreightHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.TwoDayFreight:
                        _AdvHan.TwoDayFreightHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.ThreeDayFreight:
                        _AdvHan.ThreeDayFreightHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.InternationalPriorityFreight:
                        _AdvHan.IntlPOFreightHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.InternationalEconomyFreight:
                        _AdvHan.IntlEconFreightHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.LTLPriority:
                        _AdvHan.LTLPOFreightHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.LTLEconomy:
                        _AdvHan.LTLEconFreightHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.FreightDirectBasic:
                        _AdvHan.FreightDirectBasicHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.FreightDirectBasicByAppt:
                        _AdvHan.FreightDirectBasicByApptHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.FreightDirectStandard:
                        _AdvHan.FreightDirectStandardHandlingAmount1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.FreightDirectPremium:
                        _AdvHan.FreightDirectPremiumHandlingAmount1 = han;
                        break;
                }
            }
            else
            {
                // Slot 2 switch, reached for every key without "Amount1". For example, a key
                // ending "Amount2-…" for TwoDayFreight sets TwoDayFreightHandlingAmount2.
                switch (svctype)
                {
                    case AdvanceHandlingServiceTypes.FirstOvernight:
                        _AdvHan.FOHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.PriorityOvernight:
                        _AdvHan.POHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.StandardOvernight:
                        _AdvHan.SOHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.TwoDay:
                        _AdvHan.TwoDayHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.TwoDayAM:
                        _AdvHan.TwoDayAMHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.ExpressSaver:
                        _AdvHan.ExpSaverHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.HomeDelivery:
                        _AdvHan.HDHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.Ground:
                        _AdvHan.GroundHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.GroundMWT:
                        _AdvHan.MWTHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.SmartPost:
                        _AdvHan.SPHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.InternationalFirst:
                        _AdvHan.IntlFirstHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.InternationalPriority:
                        _AdvHan.IntlPOHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.InternationalEconomy:
                        _AdvHan.IntlEconHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.InternationalGround:
                        _AdvHan.GroundHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.EuroupeFirst:
                        _AdvHan.EUFirstHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.FirstOvernightFreight:
                        _AdvHan.FOFreightHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.OneDayFreight:
                        _AdvHan.OneDayFreightHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.TwoDayFreight:
                        _AdvHan.TwoDayFreightHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.ThreeDayFreight:
                        _AdvHan.ThreeDayFreightHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.InternationalPriorityFreight:
                        _AdvHan.IntlPOFreightHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.InternationalEconomyFreight:
                        _AdvHan.IntlEconFreightHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.LTLPriority:
                        _AdvHan.LTLPOFreightHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.LTLEconomy:
                        _AdvHan.LTLEconFreightHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.FreightDirectBasic:
                        _AdvHan.FreightDirectBasicHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.FreightDirectBasicByAppt:
                        _AdvHan.FreightDirectBasicByApptHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.FreightDirectStandard:
                        _AdvHan.FreightDirectStandardHandlingAmount2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.FreightDirectPremium:
                        _AdvHan.FreightDirectPremiumHandlingAmount2 = han;
                        break;
                }
            }
        }

        /// <summary>
        /// Converts the stored text of a charge-type key into a HandlingChargeType and stores it in
        /// slot 1 or slot 2 for svctype. The text first goes through a description lookup. Whatever
        /// that returns is turned into text and parsed with Enum.TryParse, then checked with
        /// Enum.IsDefined. If either step fails, NONE is stored. The slot comes from "ChargeType1"
        /// in the key, as in the amount helper.
        /// </summary>
        private void SetHandlingChargeType(AdvanceHandlingServiceTypes svctype, string settingsKey)
        {
            bool isFirst = settingsKey.Contains("ChargeType1");

            HandlingChargeType han = HandlingChargeType.NONE;
            string enumConvert = _Parser.ProfileGetString(_ProfileItems, settingsKey);
            // Save methods write member names with spaces in place of underscores, and this
            // conversion is what turns that text back into an enum. A result that does not name a
            // member makes TryParse fail, and the slot gets NONE.
            if (Enum.TryParse(GetEnumValue.GetEnumValueFromDescription<HandlingChargeType>(enumConvert).ToString(), out han))
            {
                // Enum.IsDefined rejects parsed values that have no declared member, such as a
                // bare number. Those values are replaced with NONE instead of being stored.
                if (Enum.IsDefined(typeof(HandlingChargeType), han))
                {
                    SetAdvChargeType(svctype, isFirst, han);
                }
                else
                {
                    SetAdvChargeType(svctype, isFirst, HandlingChargeType.NONE);
                }
            }
            else
                SetAdvChargeType(svctype, isFirst, HandlingChargeType.NONE);
        }

        /// <summary>
        /// The final write for an advanced charge type, with one switch for each slot. NONE arrives
        /// here on every failed conversion, so a bad entry clears the slot instead of leaving its
        /// earlier value in place. A service value without a case changes nothing.
        /// </summary>
        private void SetAdvChargeType(AdvanceHandlingServiceTypes svctype, bool isFirst, HandlingChargeType han)
        {
            if (isFirst)
            {
                switch (svctype)
                {
                    case AdvanceHandlingServiceTypes.FirstOvernight:
                        _AdvHan.FOHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.PriorityOvernight:
                        _AdvHan.POHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.StandardOvernight:
                        _AdvHan.SOHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.TwoDay:
                        _AdvHan.TwoDayHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.TwoDayAM:
                        _AdvHan.TwoDayAMHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.ExpressSaver:
                        _AdvHan.ExpSaverHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.HomeDelivery:
                        _AdvHan.HDHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.Ground:
                        _AdvHan.GroundHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.GroundMWT:
                        _AdvHan.MWTHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.SmartPost:
                        _AdvHan.SPHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.InternationalFirst:
                        _AdvHan.IntlFirstHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.InternationalPriority:
                        _AdvHan.IntlPOHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.InternationalEconomy:
                        _AdvHan.IntlEconHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.InternationalGround:
                        _AdvHan.IntlGroundHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.EuroupeFirst:
                        _AdvHan.EUFirstHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.FirstOvernightFreight:
                        _AdvHan.FOFreightHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.OneDayFreight:
                        _AdvHan.OneDayFreightHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.TwoDayFreight:
                        _AdvHan.TwoDayFreightHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.ThreeDayFreight:
                        _AdvHan.ThreeDayFreightHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.InternationalPriorityFreight:
                        _AdvHan.IntlPOFreightHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.InternationalEconomyFreight:
                        _AdvHan.IntlEconFreightHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.LTLPriority:
                        _AdvHan.LTLPOFreightHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.LTLEconomy:
                        _AdvHan.LTLEconFreightHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.FreightDirectBasic:
                        _AdvHan.FreightDirectBasicHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.FreightDirectBasicByAppt:
                        _AdvHan.FreightDirectBasicByApptHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.FreightDirectStandard:
                        _AdvHan.FreightDirectStandardHandlingChargeType1 = han;
                        break;
                    case AdvanceHandlingServiceTypes.FreightDirectPremium:
                        _AdvHan.FreightDirectPremiumHandlingChargeType1 = han;
                        break;
                }
            }
            else
            {
                // Slot 2 switch, reached when the key did not contain "ChargeType1".
                switch (svctype)
                {
                    case AdvanceHandlingServiceTypes.FirstOvernight:
                        _AdvHan.FOHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.PriorityOvernight:
                        _AdvHan.POHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.StandardOvernight:
                        _AdvHan.SOHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.TwoDay:
                        _AdvHan.TwoDayHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.TwoDayAM:
                        _AdvHan.TwoDayAMHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.ExpressSaver:
                        _AdvHan.ExpSaverHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.HomeDelivery:
                        _AdvHan.HDHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.Ground:
                        _AdvHan.GroundHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.GroundMWT:
                        _AdvHan.MWTHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.SmartPost:
                        _AdvHan.SPHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.InternationalFirst:
                        _AdvHan.IntlFirstHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.InternationalPriority:
                        _AdvHan.IntlPOHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.InternationalEconomy:
                        _AdvHan.IntlEconHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.InternationalGround:
                        _AdvHan.GroundHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.EuroupeFirst:
                        _AdvHan.EUFirstHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.FirstOvernightFreight:
                        _AdvHan.FOFreightHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.OneDayFreight:
                        _AdvHan.OneDayFreightHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.TwoDayFreight:
                        _AdvHan.TwoDayFreightHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.ThreeDayFreight:
                        _AdvHan.ThreeDayFreightHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.InternationalPriorityFreight:
                        _AdvHan.IntlPOFreightHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.InternationalEconomyFreight:
                        _AdvHan.IntlEconFreightHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.LTLPriority:
                        _AdvHan.LTLPOFreightHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.LTLEconomy:
                        _AdvHan.LTLEconFreightHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.FreightDirectBasic:
                        _AdvHan.FreightDirectBasicHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.FreightDirectBasicByAppt:
                        _AdvHan.FreightDirectBasicByApptHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.FreightDirectStandard:
                        _AdvHan.FreightDirectStandardHandlingChargeType2 = han;
                        break;
                    case AdvanceHandlingServiceTypes.FreightDirectPremium:
                        _AdvHan.FreightDirectPremiumHandlingChargeType2 = han;
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the basic handling slots back in the same way as the advanced method: charge types
        /// first, then amounts, each from the stored value or reset to NONE or zero. All writes go
        /// to _BasicHan.
        /// </summary>
        private void ApplyBasicHandlingProfileSettings(List<ProfileItem> profileItems)
        {

            // The BasicHandlingServiceTypes argument selects the overload of SetHandlingChargeType
            // that writes _BasicHan. The advanced section calls a method with the same name, but
            // that overload writes _AdvHan.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Basic-ExpressHandlingChargeType1-20150914"))
            {
                SetHandlingChargeType(BasicHandlingServiceTypes.Express, "Hnd-Basic-ExpressHandlingChargeType1-20150914");
            }
            else
                _BasicHan.ExpressHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Basic-ExpressHandlingChargeType2-20150914"))
            {
                SetHandlingChargeType(BasicHandlingServiceTypes.Express, "Hnd-Basic-ExpressHandlingChargeType2-20150914");
            }
            else
                _BasicHan.ExpressHandlingChargeType2 = HandlingChargeType.NONE;


            // Ground pair, separate from the advanced Ground pair. A Ground key that is not
            // enabled here clears only _BasicHan.GroundHandlingChargeType1.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Basic-GroundHandlingChargeType1-20150914"))
            {
                SetHandlingChargeType(BasicHandlingServiceTypes.Ground, "Hnd-Basic-GroundHandlingChargeType1-20150914");
            }
            else
                _BasicHan.GroundHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Basic-GroundHandlingChargeType2-20150914"))
            {
                SetHandlingChargeType(BasicHandlingServiceTypes.Ground, "Hnd-Basic-GroundHandlingChargeType2-20150914");
            }
            else
                _BasicHan.GroundHandlingChargeType2 = HandlingChargeType.NONE;


            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Basic-SmartPostHandlingChargeType1-20150914"))
            {
                SetHandlingChargeType(BasicHandlingServiceTypes.SmartPost, "Hnd-Basic-SmartPostHandlingChargeType1-20150914");
            }
            else
                _BasicHan.SPHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Basic-SmartPostHandlingChargeType2-20150914"))
            {
                SetHandlingChargeType(BasicHandlingServiceTypes.SmartPost, "Hnd-Basic-SmartPostHandlingChargeType2-20150914");
            }
            else
                _BasicHan.SPHandlingChargeType2 = HandlingChargeType.NONE;


            // The ExpFrt keys with the extra hyphen still contain "ChargeType1" or "ChargeType2"
            // intact, so they split into slot 1 and slot 2 of the ExpressFrt… properties.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Basic-ExpFrt-HandlingChargeType1-20151027"))
            {
                SetHandlingChargeType(BasicHandlingServiceTypes.ExpressFreight, "Hnd-Basic-ExpFrt-HandlingChargeType1-20151027");
            }
            else
                _BasicHan.ExpressFrtHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Basic-ExpFrt-HandlingChargeType2-20151027"))
            {
                SetHandlingChargeType(BasicHandlingServiceTypes.ExpressFreight, "Hnd-Basic-ExpFrt-HandlingChargeType2-20151027");
            }
            else
                _BasicHan.ExpressFrtHandlingChargeType2 = HandlingChargeType.NONE;


            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Basic-LTLFrgt-HandlingChargeType1-20151026"))
            {
                SetHandlingChargeType(BasicHandlingServiceTypes.LTL, "Hnd-Basic-LTLFrgt-HandlingChargeType1-20151026");
            }
            else
                _BasicHan.LTLHandlingChargeType1 = HandlingChargeType.NONE;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Basic-LTLFrgt-HandlingChargeType2-20151026"))
            {
                SetHandlingChargeType(BasicHandlingServiceTypes.LTL, "Hnd-Basic-LTLFrgt-HandlingChargeType2-20151026");
            }
            else
                _BasicHan.LTLHandlingChargeType2 = HandlingChargeType.NONE;


            #region Amounts

            // Amounts for the basic groups, read through SetHandlingChargeAmount. A key that is
            // not enabled gives zero.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Basic-ExpressHandlingChargeAmount1-20150914"))
            {
                SetHandlingChargeAmount(BasicHandlingServiceTypes.Express, "Hnd-Basic-ExpressHandlingChargeAmount1-20150914");
            }
            else
                _BasicHan.ExpressHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Basic-ExpressHandlingChargeAmount2-20150914"))
            {
                SetHandlingChargeAmount(BasicHandlingServiceTypes.Express, "Hnd-Basic-ExpressHandlingChargeAmount2-20150914");
            }
            else
                _BasicHan.ExpressHandlingAmount2 = decimal.Zero;
           

            // Worked trace: "Hnd-Basic-GroundHandlingChargeAmount1-…" contains "Amount1", so the
            // decimal goes to GroundHandlingAmount1. The Amount2 key below goes to
            // GroundHandlingAmount2.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Basic-GroundHandlingChargeAmount1-20150914"))
            {
                SetHandlingChargeAmount(BasicHandlingServiceTypes.Ground, "Hnd-Basic-GroundHandlingChargeAmount1-20150914");
            }
            else
                _BasicHan.GroundHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Basic-GroundHandlingChargeAmount2-20150914"))
            {
                SetHandlingChargeAmount(BasicHandlingServiceTypes.Ground, "Hnd-Basic-GroundHandlingChargeAmount2-20150914");
            }
            else
                _BasicHan.GroundHandlingAmount2 = decimal.Zero;


            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Basic-SmartPostHandlingChargeAmount1-20150914"))
            {
                SetHandlingChargeAmount(BasicHandlingServiceTypes.SmartPost, "Hnd-Basic-SmartPostHandlingChargeAmount1-20150914");
            }
            else
                _BasicHan.SPHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Basic-SmartPostHandlingChargeAmount2-20150914"))
            {
                SetHandlingChargeAmount(BasicHandlingServiceTypes.SmartPost, "Hnd-Basic-SmartPostHandlingChargeAmount2-20150914");
            }
            else
                _BasicHan.SPHandlingAmount2 = decimal.Zero;


            // Express freight amounts land in ExpressFrtHandlingAmount1/2 through the
            // ExpressFreight case.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Basic-ExpFrt-HandlingChargeAmount1-20151027"))
            {
                SetHandlingChargeAmount(BasicHandlingServiceTypes.ExpressFreight, "Hnd-Basic-ExpFrt-HandlingChargeAmount1-20151027");
            }
            else
                _BasicHan.ExpressFrtHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Basic-ExpFrt-HandlingChargeAmount2-20151027"))
            {
                SetHandlingChargeAmount(BasicHandlingServiceTypes.ExpressFreight, "Hnd-Basic-ExpFrt-HandlingChargeAmount2-20151027");
            }
            else
                _BasicHan.ExpressFrtHandlingAmount2 = decimal.Zero;


            // LTL amounts are the last basic values read. After this step every basic slot has
            // been set from the profile or reset.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Basic-LTLFrgt-HandlingChargeAmount1-20151026"))
            {
                SetHandlingChargeAmount(BasicHandlingServiceTypes.LTL, "Hnd-Basic-LTLFrgt-HandlingChargeAmount1-20151026");
            }
            else
                _BasicHan.LTLHandlingAmount1 = decimal.Zero;

            if (_Parser.ProfileItemEnabled(_ProfileItems, "Hnd-Basic-LTLFrgt-HandlingChargeAmount2-20151026"))
            {
                SetHandlingChargeAmount(BasicHandlingServiceTypes.LTL, "Hnd-Basic-LTLFrgt-HandlingChargeAmount2-20151026");
            }
            else
                _BasicHan.LTLHandlingAmount2 = decimal.Zero;
            #endregion
        }

        /// <summary>
        /// The basic counterpart of SetAdvHandlingChargeAmount. It reads a decimal and picks the
        /// slot by "Amount1" in the key, using five cases that cover the basic service groups. The
        /// decimal is read before the switch, and a service value without a case writes nothing.
        /// </summary>
        private void SetHandlingChargeAmount(BasicHandlingServiceTypes svctype, string settingsKey)
        {
            bool isFirst = settingsKey.Contains("Amount1");

            decimal han = _Parser.ProfileGetDecimal(_ProfileItems, settingsKey);
            if (isFirst)
            {
                switch (svctype)
                {
                    case BasicHandlingServiceTypes.Express:
                        _BasicHan.ExpressHandlingAmount1 = han;
                        break;
                    case BasicHandlingServiceTypes.Ground:
                        _BasicHan.GroundHandlingAmount1 = han;
                        break;
                    case BasicHandlingServiceTypes.SmartPost:
                        _BasicHan.SPHandlingAmount1 = han;
                        break;
                    case BasicHandlingServiceTypes.ExpressFreight:
                        _BasicHan.ExpressFrtHandlingAmount1 = han;
                        break;
                    case BasicHandlingServiceTypes.LTL:
                        _BasicHan.LTLHandlingAmount1 = han;
                        break;
                }
            }
            else
            {
                // Slot 2 switch, used for every key that lacks "Amount1".
                switch (svctype)
                {
                    case BasicHandlingServiceTypes.Express:
                        _BasicHan.ExpressHandlingAmount2 = han;
                        break;
                    case BasicHandlingServiceTypes.Ground:
                        _BasicHan.GroundHandlingAmount2 = han;
                        break;
                    case BasicHandlingServiceTypes.SmartPost:
                        _BasicHan.SPHandlingAmount2 = han;
                        break;
                    case BasicHandlingServiceTypes.ExpressFreight:
                        _BasicHan.ExpressFrtHandlingAmount2 = han;
                        break;
                    case BasicHandlingServiceTypes.LTL:
                        _BasicHan.LTLHandlingAmount2 = han;
                        break;
                }
            }
        }

        /// <summary>
        /// The basic counterpart of the advanced charge-type conversion, using the same description
        /// lookup, parse and IsDefined check. Every failure stores NONE through SetBasicChargeType.
        /// The overload is chosen by the BasicHandlingServiceTypes parameter.
        /// </summary>
        private void SetHandlingChargeType(BasicHandlingServiceTypes svctype, string settingsKey)
        {
            bool isFirst = settingsKey.Contains("ChargeType1");

            HandlingChargeType han = HandlingChargeType.NONE;
            string enumConvert = _Parser.ProfileGetString(_ProfileItems, settingsKey);
            // As in the advanced version, the looked-up value is turned back into text and parsed,
            // so a lookup result that names no member ends in NONE.
            if (Enum.TryParse(GetEnumValue.GetEnumValueFromDescription<HandlingChargeType>(enumConvert).ToString(), out han))
            {
                if (Enum.IsDefined(typeof(HandlingChargeType), han))
                {
                    SetBasicChargeType(svctype, isFirst, han);
                }
                else
                {
                    SetBasicChargeType(svctype, isFirst, HandlingChargeType.NONE);
                }
            }
            else
                SetBasicChargeType(svctype, isFirst, HandlingChargeType.NONE);
        }

        /// <summary>
        /// Writes one basic charge type into slot 1 or slot 2 for the five basic service groups.
        /// NONE from a failed conversion overwrites any earlier value.
        /// </summary>
        private void SetBasicChargeType(BasicHandlingServiceTypes svctype, bool isFirst, HandlingChargeType han)
        {
            if (isFirst)
            {
                switch (svctype)
                {
                    case BasicHandlingServiceTypes.Express:
                        _BasicHan.ExpressHandlingChargeType1 = han;
                        break;
                    case BasicHandlingServiceTypes.Ground:
                        _BasicHan.GroundHandlingChargeType1 = han;
                        break;
                    case BasicHandlingServiceTypes.SmartPost:
                        _BasicHan.SPHandlingChargeType1 = han;
                        break;
                    case BasicHandlingServiceTypes.ExpressFreight:
                        _BasicHan.ExpressFrtHandlingChargeType1 = han;
                        break;
                    case BasicHandlingServiceTypes.LTL:
                        _BasicHan.LTLHandlingChargeType1 = han;
                        break;
                }
            }
            else
            {
                // Slot 2 switch, reached for keys without "ChargeType1".
                switch (svctype)
                {
                    case BasicHandlingServiceTypes.Express:
                        _BasicHan.ExpressHandlingChargeType2 = han;
                        break;
                    case BasicHandlingServiceTypes.Ground:
                        _BasicHan.GroundHandlingChargeType2 = han;
                        break;
                    case BasicHandlingServiceTypes.SmartPost:
                        _BasicHan.SPHandlingChargeType2 = han;
                        break;
                    case BasicHandlingServiceTypes.ExpressFreight:
                        _BasicHan.ExpressFrtHandlingChargeType2 = han;
                        break;
                    case BasicHandlingServiceTypes.LTL:
                        _BasicHan.LTLHandlingChargeType2 = han;
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the tracking defaults back. The scan-download flag becomes Yes or No text,
        /// reference and search types are parsed by member name, and search days are taken as text.
        /// Each field gets a fixed fallback when its key is not enabled, and the enum fields also
        /// fall back when parsing fails.
        /// </summary>
        private void ApplyTrackProfileSettings(List<ProfileItem> profileItems)
        {
            #region Download All Scans
            // A stored true gives "Yes". A stored false gives "No", and so does a key that is not
            // enabled, so "No" does not tell the two cases apart.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Trk_ScnDnlw_20160712"))
            {
                bool chargeApplicationType = _Parser.ProfileGetBool(_ProfileItems, "Trk_ScnDnlw_20160712");
                if (chargeApplicationType)
                    _Track.SelectedDownloadAllScansType = "Yes";
                else
                    _Track.SelectedDownloadAllScansType = "No";
            }
            else
                _Track.SelectedDownloadAllScansType = "No";
            #endregion

            #region Reference Type
            // Falls back to SENDER_ACOUNT_NUMBER when the text is absent, does not match a member
            // name case-sensitively, or parses to an undefined numeric value.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Trk_RefTrackType_20171004"))
            {
                ReferenceTrackingType chargeApplicationType = ReferenceTrackingType.SENDER_ACOUNT_NUMBER;
                if (Enum.TryParse(_Parser.ProfileGetString(_ProfileItems, "Trk_RefTrackType_20171004"), out chargeApplicationType))
                {
                    if (Enum.IsDefined(typeof(ReferenceTrackingType), chargeApplicationType))
                        _Track.SelectedReferenceType = chargeApplicationType;
                    else
                        _Track.SelectedReferenceType = ReferenceTrackingType.SENDER_ACOUNT_NUMBER;
                }
                else
                    _Track.SelectedReferenceType = ReferenceTrackingType.SENDER_ACOUNT_NUMBER;
            }
            else
                _Track.SelectedReferenceType = ReferenceTrackingType.SENDER_ACOUNT_NUMBER;
            #endregion

            #region Search Type
            // Falls back to TRACKING_NUMBER_OR_DOORTAG in the same three cases. The seed value
            // only fills the out variable and is overwritten by every branch.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Trk_DfltSrchType_20160712"))
            {
                TrackingTypes chargeApplicationType = TrackingTypes.TRACKING_NUMBER_OR_DOORTAG;
                if (Enum.TryParse(_Parser.ProfileGetString(_ProfileItems, "Trk_DfltSrchType_20160712"), out chargeApplicationType))
                {
                    if (Enum.IsDefined(typeof(TrackingTypes), chargeApplicationType))
                        _Track.SelectedSearchType = chargeApplicationType;
                    else
                        _Track.SelectedSearchType = TrackingTypes.TRACKING_NUMBER_OR_DOORTAG;
                }
                else
                    _Track.SelectedSearchType = TrackingTypes.TRACKING_NUMBER_OR_DOORTAG;
            }
            else
                _Track.SelectedSearchType = TrackingTypes.TRACKING_NUMBER_OR_DOORTAG;
            #endregion

            #region Search Days
            // No check is made that the stored text is one of the screen's choices. Any enabled
            // text becomes SelectedSearchDays once its leading spaces are removed.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Trk_SrchDays_20160712"))
            {
                // The leading space added on save is removed from the stored text. The
                // default below applies only when the key is not enabled.
                _Track.SelectedSearchDays = _Parser.ProfileGetString(_ProfileItems, "Trk_SrchDays_20160712").TrimStart();
            }
            else
                _Track.SelectedSearchDays = "+-15 Days";
            #endregion

        }

        /// <summary>
        /// Reads the rating defaults back. Most fields follow one rule: an enabled key whose text
        /// parses to a defined member gives the stored value, and anything else gives a fixed
        /// default. Rating, shipment and freight-direct types differ, because they go through a
        /// description lookup and keep their current value when that fails on an enabled key. The
        /// four Yes/No fields at the end keep their current value when their key is not enabled.
        /// </summary>
        private void ApplyRateSettings(List<ProfileItem> profileItems)
        {
            #region Currency Type
            // Worked case: stored "USD" parses and stays. Text such as "usd" fails the
            // case-sensitive parse. A number with no declared member fails Enum.IsDefined. Both of
            // these, like a key that is not enabled, give USD.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "General-DefaultCurrency-20150911"))
            {
                CurrencyOptions currencyType = CurrencyOptions.USD;
                if (Enum.TryParse(_Parser.ProfileGetString(_ProfileItems, "General-DefaultCurrency-20150911"), out currencyType))
                {
                    if (Enum.IsDefined(typeof(CurrencyOptions), currencyType))
                        _Rate.SelectedCurrency = currencyType;
                    else
                        _Rate.SelectedCurrency = CurrencyOptions.USD;
                }
                else
                    _Rate.SelectedCurrency = CurrencyOptions.USD;
            }
            else
                _Rate.SelectedCurrency = CurrencyOptions.USD;
            #endregion

            #region Package Type
            // PRIRAVIK_10KG_BOX is both the out-variable seed and the fallback for every path that
            // does not produce a defined PackageTypes member.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "General-DefaultPackageType-20150914"))
            {
                PackageTypes packageType = PackageTypes.PRIRAVIK_10KG_BOX;
                if (Enum.TryParse(_Parser.ProfileGetString(_ProfileItems, "General-DefaultPackageType-20150914"), out packageType))
                {
                    if (Enum.IsDefined(typeof(PackageTypes), packageType))
                        _Rate.SelectedPackageType = packageType;
                    else
                        _Rate.SelectedPackageType = PackageTypes.PRIRAVIK_10KG_BOX;
                }
                else
                    _Rate.SelectedPackageType = PackageTypes.PRIRAVIK_10KG_BOX;
            }
            else
                _Rate.SelectedPackageType = PackageTypes.PRIRAVIK_10KG_BOX;
            #endregion

            #region Service Type
            // Service type falls back to ServiceN_A_OR_UNKNOWN whenever the key is not enabled or
            // its text is not a defined member name.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "General-DefaultServiceType-20150910"))
            {
                ServiceType svcType = ServiceType.ServiceN_A_OR_UNKNOWN;
                if (Enum.TryParse(_Parser.ProfileGetString(_ProfileItems, "General-DefaultServiceType-20150910"), out svcType))
                {
                    if (Enum.IsDefined(typeof(ServiceType), svcType))
                        _Rate.SelectedServiceType = svcType;
                    else
                        _Rate.SelectedServiceType = ServiceType.ServiceN_A_OR_UNKNOWN;
                }
                else
                    _Rate.SelectedServiceType = ServiceType.ServiceN_A_OR_UNKNOWN;
            }
            else
                _Rate.SelectedServiceType = ServiceType.ServiceN_A_OR_UNKNOWN;
            #endregion

            #region Weight Type
            // Weight type falls back to LB. Weight itself is read separately below, so a stored
            // weight can end up paired with a fallback unit.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "General-DefaultWeightType-20150914"))
            {
                WeightType weightType = WeightType.LB;
                if (Enum.TryParse(_Parser.ProfileGetString(_ProfileItems, "General-DefaultWeightType-20150914"), out weightType))
                {
                    if (Enum.IsDefined(typeof(WeightType), weightType))
                        _Rate.SelectedWeightType = weightType;
                    else
                        _Rate.SelectedWeightType = WeightType.LB;
                }
                else
                    _Rate.SelectedWeightType = WeightType.LB;
            }
            else
                _Rate.SelectedWeightType = WeightType.LB;
            #endregion

            #region Weight
            // The decimal is taken as returned by ProfileGetDecimal, with no range check. A key
            // that is not enabled gives zero.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "General-DefaultWeight-20201125"))
            {
                _Rate.Weight = _Parser.ProfileGetDecimal(_ProfileItems, "General-DefaultWeight-20201125");
            }
            else
            {
                _Rate.Weight = decimal.Zero;
            }
            #endregion


            #region RatingType

            // Simple_Rate here only seeds the out variable. With the key enabled but conversion
            // failing, nothing is assigned and SelectedRatingType keeps its current value;
            // Simple_Rate is set only when the key is not enabled. Unlike the fields parsed by
            // name, there is no Enum.IsDefined check.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "General-SelectedRatingType-20150911"))
            {
                RatingType ratingType = RatingType.Simple_Rate;
                string enumConvert = _Parser.ProfileGetString(_ProfileItems, "General-SelectedRatingType-20150911");

                if (Enum.TryParse(GetEnumValue.GetEnumValueFromDescription<RatingType>(enumConvert).ToString(), out ratingType))
                {
                    _Rate.SelectedRatingType = ratingType;

                }


            }
            else
            {
                _Rate.SelectedRatingType = RatingType.Simple_Rate;
            }

            #endregion


            #region ShipmentType

            // ShipmentType here is the enum named by the alias in the using list. The lookup and
            // parse therefore target that type, and a failure with the key enabled leaves
            // SelectedShipmentType unchanged.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "General-SelectedShipmentType-20150924"))
            {
                ShipmentType shipmentType = ShipmentType.Package;
                string enumConvert = _Parser.ProfileGetString(_ProfileItems, "General-SelectedShipmentType-20150924");

                if (Enum.TryParse(GetEnumValue.GetEnumValueFromDescription<ShipmentType>(enumConvert).ToString(), out shipmentType))
                {
                    _Rate.SelectedShipmentType = shipmentType;
                }


            }
            else
            {
                _Rate.SelectedShipmentType = ShipmentType.Package;
            }

            #endregion


            #region Freight Direct Type

            // FreightDirectType.None is written only when the key is not enabled. An enabled key
            // whose text fails to convert leaves SelectedFreightDirectType as it was.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "LTLFreight-FreightDirectType-20210914"))
            {
                FreightDirectType freightDirectType = FreightDirectType.None;
                string enumConvert = _Parser.ProfileGetString(_ProfileItems, "LTLFreight-FreightDirectType-20210914");

                if (Enum.TryParse(GetEnumValue.GetEnumValueFromDescription<FreightDirectType>(enumConvert).ToString(), out freightDirectType))
                {
                    _Rate.SelectedFreightDirectType = freightDirectType;
                }
            }
            else
            {
                _Rate.SelectedFreightDirectType = FreightDirectType.None;
            }

            #endregion

            #region Signature Type
            // Signature type is parsed by name and checked with Enum.IsDefined, with None as the
            // fallback on every failure path.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "SpecSvc-SignatureType-20170718"))
            {
                SignatureTypes signatureType = SignatureTypes.None;
                if (Enum.TryParse(_Parser.ProfileGetString(_ProfileItems, "SpecSvc-SignatureType-20170718"), out signatureType))
                {
                    if (Enum.IsDefined(typeof(SignatureTypes), signatureType))
                        _Rate.SelectedSignatureType = signatureType;
                    else
                        _Rate.SelectedSignatureType = SignatureTypes.None;
                }
                else
                    _Rate.SelectedSignatureType = SignatureTypes.None;
            }
            else
                _Rate.SelectedSignatureType = SignatureTypes.None;
            #endregion

            #region DropOff Type
            // Drop-off type falls back to REGULAR_PICKUP in the same cases as the other fields
            // parsed by name.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "SpecSvc-DropOffType-20170721"))
            {
                DropOffTypes dropOffType = DropOffTypes.REGULAR_PICKUP;
                if (Enum.TryParse(_Parser.ProfileGetString(_ProfileItems, "SpecSvc-DropOffType-20170721"), out dropOffType))
                {
                    if (Enum.IsDefined(typeof(DropOffTypes), dropOffType))
                        _Rate.SelectedDropOffType = dropOffType;
                    else
                        _Rate.SelectedDropOffType = DropOffTypes.REGULAR_PICKUP;
                }
                else
                    _Rate.SelectedDropOffType = DropOffTypes.REGULAR_PICKUP;
            }
            else
                _Rate.SelectedDropOffType = DropOffTypes.REGULAR_PICKUP;
            #endregion


            #region LTL Package Type
            // LTL packaging falls back to BAG whenever the stored name is missing, unparsable or
            // undefined.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "LTLFreight-PackageType-20150928"))
            {
                LTLPackaging pkgType = LTLPackaging.BAG;
                if (Enum.TryParse(_Parser.ProfileGetString(_ProfileItems, "LTLFreight-PackageType-20150928"), out pkgType))
                {
                    if (Enum.IsDefined(typeof(LTLPackaging), pkgType))
                        _Rate.SelectedLTLPackagingType = pkgType;
                    else
                        _Rate.SelectedLTLPackagingType = LTLPackaging.BAG;
                }
                else
                    _Rate.SelectedLTLPackagingType = LTLPackaging.BAG;
            }
            else
                _Rate.SelectedLTLPackagingType = LTLPackaging.BAG;
            #endregion


            #region LTL Class Type
            // Freight class falls back to FC_50 in the same cases.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "LTLFreight-FreightClass-20150928"))
            {
                LTLNMFCClassType classType = LTLNMFCClassType.FC_50;
                if (Enum.TryParse(_Parser.ProfileGetString(_ProfileItems, "LTLFreight-FreightClass-20150928"), out classType))
                {
                    if (Enum.IsDefined(typeof(LTLNMFCClassType), classType))
                        _Rate.SelectedLTLClassType = classType;
                    else
                        _Rate.SelectedLTLClassType = LTLNMFCClassType.FC_50;
                }
                else
                    _Rate.SelectedLTLClassType = LTLNMFCClassType.FC_50;
            }
            else
                _Rate.SelectedLTLClassType = LTLNMFCClassType.FC_50;
            #endregion

            #region OneRate Enabled
            // There is no else branch. When the key is not enabled, SelectedOneRateEnabledType
            // keeps whatever it held, unlike the scan-download flag, which is reset to "No".
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Pkg-IsOneRateEnabled-20150910"))
            {
                bool chargeApplicationType = _Parser.ProfileGetBool(_ProfileItems, "Pkg-IsOneRateEnabled-20150910");
                if (chargeApplicationType)
                    _Rate.SelectedOneRateEnabledType = "Yes";
                else
                    _Rate.SelectedOneRateEnabledType = "No";
            }
            #endregion

            #region Residential
            // The stored bool becomes Yes or No text. A key that is not enabled leaves
            // SelectedResidentialType unchanged.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Pkg-DefaultResidential-20160407"))
            {
                bool chargeApplicationType = _Parser.ProfileGetBool(_ProfileItems, "Pkg-DefaultResidential-20160407");
                if (chargeApplicationType)
                    _Rate.SelectedResidentialType = "Yes";
                else
                    _Rate.SelectedResidentialType = "No";
            }
            #endregion

            #region Dimension Required
            // Same form for the dimensions flag: Yes or No text when the key is enabled, and no
            // change otherwise.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "Pkg-RequireDimensions-20160407"))
            {
                bool chargeApplicationType = _Parser.ProfileGetBool(_ProfileItems, "Pkg-RequireDimensions-20160407");
                if (chargeApplicationType)
                    _Rate.SelectedDimRequiredType = "Yes";
                else
                    _Rate.SelectedDimRequiredType = "No";
            }
            #endregion

            #region FSQRateTab Visible
            // This is the last field the load path sets. SelectedFSQTabVisibleType gets Yes or No
            // text from the stored bool and is left untouched when the key is not enabled.
            if (_Parser.ProfileItemEnabled(_ProfileItems, "FSQFreight-ShowTab-20161201"))
            {
                bool chargeApplicationType = _Parser.ProfileGetBool(_ProfileItems, "FSQFreight-ShowTab-20161201");
                if (chargeApplicationType)
                    _Rate.SelectedFSQTabVisibleType = "Yes";
                else
                    _Rate.SelectedFSQTabVisibleType = "No";
            }
            #endregion

        }
    }
}
