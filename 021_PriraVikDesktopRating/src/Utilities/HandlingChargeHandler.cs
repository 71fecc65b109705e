/*
 * Works out customer handling charges for a shipment from profile settings and adds them to rate
 * replies. InitializeHandler stores the shipment and profile items that every later call reads.
 * The Determine methods pick Basic or Advanced mode from one profile key, then use the service
 * type, the first package's weight and any LTL freight lines to choose key names.
 * SetHandlingChargeAmount and SetHandlingChargeType use those names to fill two amount/type slots
 * on the shipment's HandlingCharge. CalculateHandlingCharge walks the replies and refills the
 * slots for each reply unless the caller says they were modified. It sends each non-NONE slot to
 * the shipment or package calculator, which adds fixed amounts or percentages to the reply's list,
 * net, one-rate and multi-weight totals.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Rating.BusinessObjects.Enums;
using PriraVik.Rating.BusinessObjects.Models;
using PriraVik.Rating.BusinessObjects.Profiles;
using PriraVik.Rating.BusinessObjects.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Desktop.Rating.Utilities
{
    /// <summary>
    /// Holds one shipment and one profile item list between calls, so one instance serves one
    /// shipment at a time. InitializeHandler must run first, or every lookup reads an empty profile
    /// list and the placeholder shipment.
    /// </summary>
    public class HandlingChargeHandler
    {
        /// <summary>
        /// Reads enabled flags, strings and decimals from _ProfileItems by key. Every profile
        /// lookup in this class goes through it.
        /// </summary>
        private ProfileParser _Parser = new ProfileParser();
        /// <summary>
        /// The shipment whose HandlingCharge slots (Amount1/Type1 and Amount2/Type2) act as shared
        /// working state. The Determine and Set methods write these slots; CalculateHandlingCharge
        /// and the calculators read them back.
        /// </summary>
        private ShipmentLite _Shipment = new ShipmentLite();
        /// <summary>
        /// Profile entries searched by key. The list starts empty and is replaced in
        /// InitializeHandler.
        /// </summary>
        private List<ProfileItem> _ProfileItems = new List<ProfileItem>();

        /// <summary>
        /// Stores references, so later changes to HandlingCharge land on the caller's own shipment
        /// object. The same object is returned by DetermineHandlingChargeSettings.
        /// </summary>
        public void InitializeHandler(ShipmentLite shipment, List<ProfileItem> profileItems)
        {
            _Shipment = shipment;
            _ProfileItems = profileItems;
        }

        /// <summary>
        /// Recomputes both handling-charge slots for the stored shipment's own service type and
        /// returns the same shipment instance it changed. Any earlier slot values are discarded
        /// first.
        /// </summary>
        public ShipmentLite DetermineHandlingChargeSettings()
        {
            // Clearing first matters because SetHandlingChargeAmount and SetHandlingChargeType
            // write only when their key is enabled. Without the reset, values from an earlier call
            // would survive any disabled key. The Basic path does not reset on its own, so it
            // relies on this call.
            this.ResetHandlingChargeSettings();
            // If the mode parses to a value other than Basic or Advanced, neither branch runs and
            // the slots stay cleared (amounts 0, types NONE).
            HandlingChargeApplicationType handlingChargeApplicationType = this.DetermineHandlingChargeApplicationType();
            if (handlingChargeApplicationType == HandlingChargeApplicationType.Basic)
            {
                this.DetermineBasicHandlingChargeSettings(this._Shipment.ServiceType);
            }
            else if (handlingChargeApplicationType == HandlingChargeApplicationType.Advanced)
            {
                this.DetermineAdvancedHandlingChargeSettings(this._Shipment.ServiceType);
            }
            // The caller gets the stored shipment itself, with its HandlingCharge slots now set.
            return this._Shipment;
        }

        /// <summary>
        /// Reads which handling-charge scheme the profile selects. Basic is used when the mode key
        /// is disabled.
        /// </summary>
        private HandlingChargeApplicationType DetermineHandlingChargeApplicationType()
        {
            // Basic is the fallback only when the profile key is disabled. Once the key is
            // enabled, TryParse decides the result.
            HandlingChargeApplicationType result = HandlingChargeApplicationType.Basic;
            if (this._Parser.ProfileItemEnabled(this._ProfileItems, "Hnd-HandlingChargeApplicationType-20151016"))
            {
                // The profile string must match a member name of HandlingChargeApplicationType
                // (case-sensitive with this overload) or a number. If parsing fails, TryParse
                // writes the enum's zero value into result, replacing the Basic set above.
                Enum.TryParse<HandlingChargeApplicationType>(this._Parser.ProfileGetString(this._ProfileItems, "Hnd-HandlingChargeApplicationType-20151016"), out result);
            }
            return result;
        }

        /// <summary>
        /// Chooses Advanced-mode keys by service, each with its own pair of amount/type settings.
        /// Keys are applied in order (amount1, type1, amount2, type2). Each setter writes only when
        /// its key is enabled, so a disabled key leaves that slot at whatever the reset or an
        /// earlier key left.
        /// </summary>
        private void DetermineAdvancedHandlingChargeSettings(ServiceType serviceType)
        {
            // Resets the slots here as well, because CalculateHandlingCharge calls this method
            // directly for each reply. Values from the previous reply must not carry over into the
            // next one.
            this.ResetHandlingChargeSettings();
            // Cases mostly return right after setting their keys. Only the LTL priority case and
            // the default case break out.
            switch (serviceType)
            {
                case ServiceType.Ground:
                    // Slot 1 takes Amount1 and Type1, and slot 2 takes Amount2 and Type2. The
                    // setters pick the slot from the digit in the key name, not from the call
                    // order.
                    this.SetHandlingChargeAmount("Hnd-Adv-GroundHandlingChargeAmount1-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-GroundHandlingChargeType1-20151016");
                    this.SetHandlingChargeAmount("Hnd-Adv-GroundHandlingChargeAmount2-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-GroundHandlingChargeType2-20151016");
                    return;
                case ServiceType.HomeDelivery:
                    this.SetHandlingChargeAmount("Hnd-Adv-HomeDelHandlingChargeAmount1-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-HomeDelHandlingChargeType1-20151016");
                    this.SetHandlingChargeAmount("Hnd-Adv-HomeDelHandlingChargeAmount2-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-HomeDelHandlingChargeType2-20151016");
                    return;
                case ServiceType.FirstOvernight:
                    this.SetHandlingChargeAmount("Hnd-Adv-FOHandlingChargeAmount1-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-FOHandlingChargeType1-20151016");
                    this.SetHandlingChargeAmount("Hnd-Adv-FOHandlingChargeAmount2-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-FOHandlingChargeType2-20151016");
                    return;
                case ServiceType.PriorityOvernight:
                    this.SetHandlingChargeAmount("Hnd-Adv-POHandlingChargeAmount1-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-POHandlingChargeType1-20151016");
                    this.SetHandlingChargeAmount("Hnd-Adv-POHandlingChargeAmount2-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-POHandlingChargeType2-20151016");
                    return;
                case ServiceType.StandardOvernight:
                    this.SetHandlingChargeAmount("Hnd-Adv-SOHandlingChargeAmount1-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-SOHandlingChargeType1-20151016");
                    this.SetHandlingChargeAmount("Hnd-Adv-SOHandlingChargeAmount2-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-SOHandlingChargeType2-20151016");
                    return;
                case ServiceType.TwoDay:
                    this.SetHandlingChargeAmount("Hnd-Adv-2DayHandlingChargeAmount1-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-2DayHandlingChargeType1-20151016");
                    this.SetHandlingChargeAmount("Hnd-Adv-2DayHandlingChargeAmount2-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-2DayHandlingChargeType2-20151016");
                    return;
                case ServiceType.TwoDayAM:
                    this.SetHandlingChargeAmount("Hnd-Adv-2DayAMHandlingChargeAmount1-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-2DayAMHandlingChargeType1-20151016");
                    this.SetHandlingChargeAmount("Hnd-Adv-2DayAMHandlingChargeAmount2-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-2DayAMHandlingChargeType2-20151016");
                    return;
                case ServiceType.ExpressSaver:
                    this.SetHandlingChargeAmount("Hnd-Adv-ExpSavHandlingChargeAmount1-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-ExpSavHandlingChargeType1-20151016");
                    this.SetHandlingChargeAmount("Hnd-Adv-ExpSavHandlingChargeAmount2-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-ExpSavHandlingChargeType2-20151016");
                    return;
                case ServiceType.InternationalEconomy:
                    this.SetHandlingChargeAmount("Hnd-Adv-IntlEconHandlingChargeAmount1-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-IntlEconHandlingChargeType1-20151016");
                    this.SetHandlingChargeAmount("Hnd-Adv-IntlEconHandlingChargeAmount2-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-IntlEconHandlingChargeType2-20151016");
                    return;
                case ServiceType.InternationalFirst:
                    this.SetHandlingChargeAmount("Hnd-Adv-IntlFirstHandlingChargeAmount1-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-IntlFirstHandlingChargeType1-20151016");
                    this.SetHandlingChargeAmount("Hnd-Adv-IntlFirstHandlingChargeAmount2-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-IntlFirstHandlingChargeType2-20151016");
                    return;
                case ServiceType.PriraVikInternationalPriority:
                    this.SetHandlingChargeAmount("Hnd-Adv-IntlPriorityHandlingChargeAmount1-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-IntlPriorityHandlingChargeType1-20151016");
                    this.SetHandlingChargeAmount("Hnd-Adv-IntlPriorityHandlingChargeAmount2-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-IntlPriorityHandlingChargeType2-20151016");
                    return;
                // All SmartPost variants share one set of Advanced keys.
                case ServiceType.SMART_POST:
                case ServiceType.SmartPostBoundPrintedMatter:
                case ServiceType.SmartPostMedia:
                case ServiceType.SmartPostParcelSelect:
                case ServiceType.SmartPostParcelPost:
                    this.SetHandlingChargeAmount("Hnd-Adv-SmartPostHandlingChargeAmount1-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-SmartPostHandlingChargeType1-20151016");
                    this.SetHandlingChargeAmount("Hnd-Adv-SmartPostHandlingChargeAmount2-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-SmartPostHandlingChargeType2-20151016");
                    return;
                case ServiceType.FirstOvernightFreight:
                    this.SetHandlingChargeAmount("Hnd-Adv-FOFreightHandlingChargeAmount1-20151026");
                    this.SetHandlingChargeType("Hnd-Adv-FOFreightHandlingChargeType1-20151026");
                    this.SetHandlingChargeAmount("Hnd-Adv-FOFreightHandlingChargeAmount2-20151026");
                    this.SetHandlingChargeType("Hnd-Adv-FOFreightHandlingChargeType2-20151026");
                    return;
                case ServiceType.OneDayFreight:
                    this.SetHandlingChargeAmount("Hnd-Adv-1DayFreightHandlingChargeAmount1-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-1DayFreightHandlingChargeType1-20151016");
                    this.SetHandlingChargeAmount("Hnd-Adv-1DayFreightHandlingChargeAmount2-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-1DayFreightHandlingChargeType2-20151016");
                    return;
                case ServiceType.TwoDayFreight:
                    this.SetHandlingChargeAmount("Hnd-Adv-2DayFreightHandlingChargeAmount1-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-2DayFreightHandlingChargeType1-20151016");
                    this.SetHandlingChargeAmount("Hnd-Adv-2DayFreightHandlingChargeAmount2-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-2DayFreightHandlingChargeType2-20151016");
                    return;
                case ServiceType.ThreeDayFreight:
                    this.SetHandlingChargeAmount("Hnd-Adv-3DayFreightHandlingChargeAmount1-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-3DayFreightHandlingChargeType1-20151016");
                    this.SetHandlingChargeAmount("Hnd-Adv-3DayFreightHandlingChargeAmount2-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-3DayFreightHandlingChargeType2-20151016");
                    return;
                case ServiceType.InternationalEconomyFreight:
                    this.SetHandlingChargeAmount("Hnd-Adv-IntlEconFrtHandlingChargeAmount1-20151027");
                    this.SetHandlingChargeType("Hnd-Adv-IntlEconFrtHandlingChargeType1-20151027");
                    this.SetHandlingChargeAmount("Hnd-Adv-IntlEconFrtHandlingChargeAmount2-20151027");
                    this.SetHandlingChargeType("Hnd-Adv-IntlEconFrtHandlingChargeType2-20151027");
                    return;
                case ServiceType.InternationalPriorityFreight:
                    this.SetHandlingChargeAmount("Hnd-Adv-IntlPOFrtHandlingChargeAmount1-20151027");
                    this.SetHandlingChargeType("Hnd-Adv-IntlPOFrtHandlingChargeType1-20151027");
                    this.SetHandlingChargeAmount("Hnd-Adv-IntlPOFrtHandlingChargeAmount2-20151027");
                    this.SetHandlingChargeType("Hnd-Adv-IntlPOFrtHandlingChargeType2-20151027");
                    return;
                case ServiceType.InternationalEuropeFirst:
                    this.SetHandlingChargeAmount("Hnd-Adv-EuropeFirstHandlingChargeAmount1-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-EuropeFirstHandlingChargeType1-20151016");
                    this.SetHandlingChargeAmount("Hnd-Adv-EuropeFirstHandlingChargeAmount2-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-EuropeFirstHandlingChargeType2-20151016");
                    return;
                case ServiceType.LTL_FREIGHT_SERVICE:
                    this.SetHandlingChargeAmount("Hnd-Adv-LTLFrtEconHandlingChargeAmount1-20151027");
                    this.SetHandlingChargeType("Hnd-Adv-LTLFrtEconHandlingChargeType1-20151027");
                    this.SetHandlingChargeAmount("Hnd-Adv-LTLFrtEconHandlingChargeAmount2-20151027");
                    this.SetHandlingChargeType("Hnd-Adv-LTLFrtEconHandlingChargeType2-20151027");
                    // LTL economy: the LTL keys are applied first. A Freight Direct option of
                    // Basic or BasicByAppt then applies its own four keys, and each enabled
                    // Freight Direct key replaces the matching LTL value. Disabled Freight Direct
                    // keys leave the LTL values in place.
                    if (this._Shipment.LTLFreight.SpecialServices.FreightDirectOptions != FreightDirectType.None)
                    {
                        switch (this._Shipment.LTLFreight.SpecialServices.FreightDirectOptions)
                        {
                            case FreightDirectType.Basic:
                                this.SetHandlingChargeAmount("Hnd-Adv-FDBasicHandlingChargeAmount1-20210909");
                                this.SetHandlingChargeType("Hnd-Adv-FDBasicHandlingChargeType1-20210909");
                                this.SetHandlingChargeAmount("Hnd-Adv-FDBasicHandlingChargeAmount2-20210909");
                                this.SetHandlingChargeType("Hnd-Adv-FDBasicHandlingChargeType2-20210909");
                                return;
                            case FreightDirectType.BasicByAppt:
                                this.SetHandlingChargeAmount("Hnd-Adv-FDByApptHandlingChargeAmount1-20210909");
                                this.SetHandlingChargeType("Hnd-Adv-FDByApptHandlingChargeType1-20210909");
                                this.SetHandlingChargeAmount("Hnd-Adv-FDByApptHandlingChargeAmount2-20210909");
                                this.SetHandlingChargeType("Hnd-Adv-FDByApptHandlingChargeType2-20210909");
                                return;
                            // Any other Freight Direct option keeps the LTL economy settings.
                            // CalculateShipmentHandlingCharge and CalculatePackageHandlingCharge
                            // later skip LTL_FREIGHT_SERVICE replies whose option is Standard or
                            // Premium.
                            default:
                                return;
                        }
                    }
                    else
                    {
                        return;
                    }
                // LTL priority handles four Freight Direct options, each layered over the LTL
                // priority keys in the same way as the economy case.
                case ServiceType.LTL_FREIGHT_PRIORITY_SERVICE:
                    this.SetHandlingChargeAmount("Hnd-Adv-LTLFrtPOHandlingChargeAmount1-20151028");
                    this.SetHandlingChargeType("Hnd-Adv-LTLFrtPOHandlingChargeType1-20151028");
                    this.SetHandlingChargeAmount("Hnd-Adv-LTLFrtPOHandlingChargeAmount2-20151028");
                    this.SetHandlingChargeType("Hnd-Adv-LTLFrtPOHandlingChargeType2-20151028");
                    if (this._Shipment.LTLFreight.SpecialServices.FreightDirectOptions != FreightDirectType.None)
                    {
                        switch (this._Shipment.LTLFreight.SpecialServices.FreightDirectOptions)
                        {
                            case FreightDirectType.Basic:
                                this.SetHandlingChargeAmount("Hnd-Adv-FDBasicHandlingChargeAmount1-20210909");
                                this.SetHandlingChargeType("Hnd-Adv-FDBasicHandlingChargeType1-20210909");
                                this.SetHandlingChargeAmount("Hnd-Adv-FDBasicHandlingChargeAmount2-20210909");
                                this.SetHandlingChargeType("Hnd-Adv-FDBasicHandlingChargeType2-20210909");
                                return;
                            case FreightDirectType.BasicByAppt:
                                this.SetHandlingChargeAmount("Hnd-Adv-FDByApptHandlingChargeAmount1-20210909");
                                this.SetHandlingChargeType("Hnd-Adv-FDByApptHandlingChargeType1-20210909");
                                this.SetHandlingChargeAmount("Hnd-Adv-FDByApptHandlingChargeAmount2-20210909");
                                this.SetHandlingChargeType("Hnd-Adv-FDByApptHandlingChargeType2-20210909");
                                return;
                            case FreightDirectType.Standard:
                                this.SetHandlingChargeAmount("Hnd-Adv-FDStandardHandlingChargeAmount1-20210909");
                                this.SetHandlingChargeType("Hnd-Adv-FDStandardHandlingChargeType1-20210909");
                                this.SetHandlingChargeAmount("Hnd-Adv-FDStandardHandlingChargeAmount2-20210909");
                                this.SetHandlingChargeType("Hnd-Adv-FDStandardHandlingChargeType2-20210909");
                                return;
                            case FreightDirectType.Premium:
                                this.SetHandlingChargeAmount("Hnd-Adv-FDPremiumHandlingChargeAmount1-20210909");
                                this.SetHandlingChargeType("Hnd-Adv-FDPremiumHandlingChargeType1-20210909");
                                this.SetHandlingChargeAmount("Hnd-Adv-FDPremiumHandlingChargeAmount2-20210909");
                                this.SetHandlingChargeType("Hnd-Adv-FDPremiumHandlingChargeType2-20210909");
                                return;
                        }
                    }
                    // Reached when Freight Direct is None or an option not listed above, so the
                    // LTL priority values stay as they are.
                    break;
                // Services with no case of their own use the PriorityOvernight Advanced keys.
                default:
                    this.SetHandlingChargeAmount("Hnd-Adv-POHandlingChargeAmount1-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-POHandlingChargeType1-20151016");
                    this.SetHandlingChargeAmount("Hnd-Adv-POHandlingChargeAmount2-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-POHandlingChargeType2-20151016");
                    break;
            }
        }

        /// <summary>
        /// Basic mode sorts the shipment into small parcel, heavy parcel or LTL by the first
        /// package's weight and whether LTL line items exist. The service type matters only in the
        /// small-parcel branch. This method does not reset the slots, so callers clear them first.
        /// </summary>
        private void DetermineBasicHandlingChargeSettings(ServiceType serviceType)
        {
            // Only Packages[0].Weight is checked. For example, a first package of 120 with a
            // second of 300 still counts as small parcel, because 120 <= 150.0 and there are no
            // LTL lines.
            if (this._Shipment.Packages.Count > 0 && this._Shipment.Packages[0].Weight <= 150.0 && this._Shipment.LTLFreight.LTLLineItems.Count < 1)
            {
                switch (serviceType)
                {
                    case ServiceType.SMART_POST:
                    case ServiceType.SmartPostBoundPrintedMatter:
                    case ServiceType.SmartPostMedia:
                    case ServiceType.SmartPostParcelSelect:
                    case ServiceType.SmartPostParcelPost:
                        this.SetHandlingChargeAmount("Hnd-Basic-SmartPostHandlingChargeAmount1-20150914");
                        this.SetHandlingChargeType("Hnd-Basic-SmartPostHandlingChargeType1-20150914");
                        this.SetHandlingChargeAmount("Hnd-Basic-SmartPostHandlingChargeAmount2-20150914");
                        this.SetHandlingChargeType("Hnd-Basic-SmartPostHandlingChargeType2-20150914");
                        return;
                    // HomeDelivery shares the Ground Basic keys.
                    case ServiceType.HomeDelivery:
                    case ServiceType.Ground:
                        this.SetHandlingChargeAmount("Hnd-Basic-GroundHandlingChargeAmount1-20150914");
                        this.SetHandlingChargeType("Hnd-Basic-GroundHandlingChargeType1-20150914");
                        this.SetHandlingChargeAmount("Hnd-Basic-GroundHandlingChargeAmount2-20150914");
                        this.SetHandlingChargeType("Hnd-Basic-GroundHandlingChargeType2-20150914");
                        return;
                    // All listed express and international services use the Express Basic keys.
                    case ServiceType.TwoDayAM:
                    case ServiceType.FirstOvernight:
                    case ServiceType.PriorityOvernight:
                    case ServiceType.StandardOvernight:
                    case ServiceType.TwoDay:
                    case ServiceType.ExpressSaver:
                    case ServiceType.InternationalFirst:
                    case ServiceType.InternationalEconomy:
                    case ServiceType.PriraVikInternationalPriority:
                        this.SetHandlingChargeAmount("Hnd-Basic-ExpressHandlingChargeAmount1-20150914");
                        this.SetHandlingChargeType("Hnd-Basic-ExpressHandlingChargeType1-20150914");
                        this.SetHandlingChargeAmount("Hnd-Basic-ExpressHandlingChargeAmount2-20150914");
                        this.SetHandlingChargeType("Hnd-Basic-ExpressHandlingChargeType2-20150914");
                        return;
                    // The default uses the same Express keys as the group above, so any service
                    // without its own case is treated as express.
                    default:
                        this.SetHandlingChargeAmount("Hnd-Basic-ExpressHandlingChargeAmount1-20150914");
                        this.SetHandlingChargeType("Hnd-Basic-ExpressHandlingChargeType1-20150914");
                        this.SetHandlingChargeAmount("Hnd-Basic-ExpressHandlingChargeAmount2-20150914");
                        this.SetHandlingChargeType("Hnd-Basic-ExpressHandlingChargeType2-20150914");
                        return;
                }
            }
            else if (this._Shipment.Packages.Count > 0 && this._Shipment.Packages[0].Weight > 150.0 && this._Shipment.LTLFreight.LTLLineItems.Count < 1)
            {
                this.SetHandlingChargeAmount("Hnd-Basic-ExpFrt-HandlingChargeAmount1-20151027");
                this.SetHandlingChargeType("Hnd-Basic-ExpFrt-HandlingChargeType1-20151027");
                this.SetHandlingChargeAmount("Hnd-Basic-ExpFrt-HandlingChargeAmount2-20151027");
                this.SetHandlingChargeType("Hnd-Basic-ExpFrt-HandlingChargeType2-20151027");
            }
            else if (this._Shipment.LTLFreight.LTLLineItems.Count > 0)
            {
                this.SetHandlingChargeAmount("Hnd-Basic-LTLFrgt-HandlingChargeAmount1-20151026");
                this.SetHandlingChargeType("Hnd-Basic-LTLFrgt-HandlingChargeType1-20151026");
                this.SetHandlingChargeAmount("Hnd-Basic-LTLFrgt-HandlingChargeAmount2-20151026");
                this.SetHandlingChargeType("Hnd-Basic-LTLFrgt-HandlingChargeType2-20151026");
            }
        }

        /// <summary>
        /// Adds handling charges to every reply in the list, in place. When
        /// IsHandlingChargeModified is true, the slots already on _Shipment.HandlingCharge are used
        /// as they stand, without being recomputed. Otherwise they are rebuilt for each reply from
        /// that reply's service, so one request can hold different charges per service.
        /// </summary>
        public void CalculateHandlingCharge(ref List<ShipmentReply> replies, bool IsHandlingChargeModified)
        {
            for (int index = 0; index < replies.Count; ++index)
            {
                // The slots are rebuilt from the profile only when they have not been modified. A
                // modified flag keeps the same slot values for every reply.
                if (!IsHandlingChargeModified)
                {
                    // The Basic path does not clear the slots itself, so this reset stops one
                    // reply's settings from leaking into the next.
                    this.ResetHandlingChargeSettings();
                    // The mode is read again on every pass. Advanced and Basic choose their keys
                    // from the reply's Service, not from the shipment's ServiceType.
                    if (this.DetermineHandlingChargeApplicationType() == HandlingChargeApplicationType.Advanced)
                    {
                        this.DetermineAdvancedHandlingChargeSettings(replies[index].Service);
                    }
                    else
                    {
                        // Every mode other than Advanced takes the Basic path here.
                        // DetermineHandlingChargeSettings, by contrast, does nothing for a mode
                        // that is neither.
                        this.DetermineBasicHandlingChargeSettings(replies[index].Service);
                    }
                }

                // Slot 1 is applied before slot 2, and each slot is skipped when its type is NONE.
                // The isGroundMWT argument is false here, so the list, net and one-rate totals
                // receive the charge.
                if (this._Shipment.HandlingCharge.HandlingChargeType1 != global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType.NONE)
                {
                    // A fixed per-shipment amount goes straight to the shipment calculator. Every
                    // other type goes through the package calculator, which scales fixed
                    // per-package amounts by package count first.
                    if (this._Shipment.HandlingCharge.HandlingChargeType1 == global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType.Fixed_Amount_Per_Shipment)
                    {
                        ShipmentReply shipmentReply = this.CalculateShipmentHandlingCharge(replies[index], this._Shipment.HandlingCharge.HandlingChargeAmount1, this._Shipment.HandlingCharge.HandlingChargeType1, false);
                        replies[index] = shipmentReply;
                    }
                    else
                    {
                        ShipmentReply shipmentReply = this.CalculatePackageHandlingCharge(replies[index], this._Shipment.HandlingCharge.HandlingChargeAmount1, this._Shipment.HandlingCharge.HandlingChargeType1, false);
                        replies[index] = shipmentReply;
                    }
                }

                // Slot 2 adds on top of whatever slot 1 already added to the same totals. For
                // example, a fixed 5.00 in slot 1 and a fixed 2.00 in slot 2 raise each total by
                // 7.00.
                if (this._Shipment.HandlingCharge.HandlingChargeType2 != global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType.NONE)
                {
                    if (this._Shipment.HandlingCharge.HandlingChargeType2 == global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType.Fixed_Amount_Per_Shipment)
                    {
                        ShipmentReply shipmentReply = this.CalculateShipmentHandlingCharge(replies[index], this._Shipment.HandlingCharge.HandlingChargeAmount2, this._Shipment.HandlingCharge.HandlingChargeType2, false);
                        replies[index] = shipmentReply;
                    }
                    else
                    {
                        ShipmentReply shipmentReply = this.CalculatePackageHandlingCharge(replies[index], this._Shipment.HandlingCharge.HandlingChargeAmount2, this._Shipment.HandlingCharge.HandlingChargeType2, false);
                        replies[index] = shipmentReply;
                    }
                }

                // Ground replies with a multi-weight base charge above zero need a second pass.
                // The pass above deliberately leaves MultiWeightCharge alone for Ground. With
                // modified settings, the same slot values are applied again, aimed only at
                // MultiWeightCharge.
                if (IsHandlingChargeModified && replies[index].Service == ServiceType.Ground && replies[index].Charges.MultiWeightCharge != null && replies[index].Charges.MultiWeightCharge.BaseCharge > 0m)
                {
                    this.DetermineMWTHandlingCharges(replies, index);
                }
                else if (!IsHandlingChargeModified && replies[index].Service == ServiceType.Ground && replies[index].Charges.MultiWeightCharge != null && replies[index].Charges.MultiWeightCharge.BaseCharge > 0m)
                {
                    // Without modification, the Ground multi-weight keys are applied over the
                    // current slots without a reset. A disabled MWT key therefore leaves the
                    // Ground value from the pass above in place. These writes change shared state,
                    // and the next reply's reset clears them.
                    this.SetHandlingChargeAmount("Hnd-Adv-GroundMWTHandlingChargeAmount1-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-GroundMWTHandlingChargeType1-20151016");
                    this.SetHandlingChargeAmount("Hnd-Adv-GroundMWTHandlingChargeAmount2-20151016");
                    this.SetHandlingChargeType("Hnd-Adv-GroundMWTHandlingChargeType2-20151016");
                    // Runs the multi-weight-only pass with the slot values now in place.
                    this.DetermineMWTHandlingCharges(replies, index);
                }
            }
        }

        /// <summary>
        /// Applies both slots to one reply with isGroundMWT set to true. Only the MultiWeightCharge
        /// totals of replies[i] change. The routing is the same as in CalculateHandlingCharge:
        /// fixed per-shipment to the shipment calculator, everything else to the package
        /// calculator.
        /// </summary>
        private void DetermineMWTHandlingCharges(List<ShipmentReply> replies, int i)
        {
            // A NONE type skips its slot entirely, even when the matching amount is non-zero.
            if (this._Shipment.HandlingCharge.HandlingChargeType1 != global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType.NONE)
            {
                if (this._Shipment.HandlingCharge.HandlingChargeType1 == global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType.Fixed_Amount_Per_Shipment)
                {
                    ShipmentReply shipmentReply = this.CalculateShipmentHandlingCharge(replies[i], this._Shipment.HandlingCharge.HandlingChargeAmount1, this._Shipment.HandlingCharge.HandlingChargeType1, true);
                    replies[i] = shipmentReply;
                }
                else
                {
                    ShipmentReply shipmentReply = this.CalculatePackageHandlingCharge(replies[i], this._Shipment.HandlingCharge.HandlingChargeAmount1, this._Shipment.HandlingCharge.HandlingChargeType1, true);
                    replies[i] = shipmentReply;
                }
            }
            if (this._Shipment.HandlingCharge.HandlingChargeType2 != global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType.NONE)
            {
                if (this._Shipment.HandlingCharge.HandlingChargeType2 == global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType.Fixed_Amount_Per_Shipment)
                {
                    ShipmentReply shipmentReply = this.CalculateShipmentHandlingCharge(replies[i], this._Shipment.HandlingCharge.HandlingChargeAmount2, this._Shipment.HandlingCharge.HandlingChargeType2, true);
                    replies[i] = shipmentReply;
                }
                else
                {
                    ShipmentReply shipmentReply = this.CalculatePackageHandlingCharge(replies[i], this._Shipment.HandlingCharge.HandlingChargeAmount2, this._Shipment.HandlingCharge.HandlingChargeType2, true);
                    replies[i] = shipmentReply;
                }
            }
        }

        /// <summary>
        /// Sets both slots to amount 0 and type NONE, which CalculateHandlingCharge and
        /// DetermineMWTHandlingCharges treat as no charge.
        /// </summary>
        private void ResetHandlingChargeSettings()
        {
            this._Shipment.HandlingCharge.HandlingChargeAmount1 = 0m;
            this._Shipment.HandlingCharge.HandlingChargeAmount2 = 0m;
            this._Shipment.HandlingCharge.HandlingChargeType1 = global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType.NONE;
            this._Shipment.HandlingCharge.HandlingChargeType2 = global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType.NONE;
        }

        /// <summary>
        /// Turns a slot's amount into the value passed to CalculateShipmentHandlingCharge. Fixed
        /// per-package amounts are multiplied by package counts. The two percentage types pass the
        /// amount through unchanged. The isGroundMWT flag is forwarded to choose which totals
        /// change.
        /// </summary>
        private ShipmentReply CalculatePackageHandlingCharge(ShipmentReply reply, decimal amount, global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType type, bool isGroundMWT)
        {
            // LTL economy replies whose Freight Direct option is Standard or Premium come back
            // untouched, matching the same check in CalculateShipmentHandlingCharge.
            if (reply.Service == ServiceType.LTL_FREIGHT_SERVICE)
            {
                switch (this._Shipment.LTLFreight.SpecialServices.FreightDirectOptions)
                {
                    case global::PriraVik.Rating.BusinessObjects.Enums.FreightDirectType.Standard:
                    case global::PriraVik.Rating.BusinessObjects.Enums.FreightDirectType.Premium:
                        {
                            // Do not apply the seting to Rate Reply
                            return reply;
                        }
                }
            }
            ShipmentReply shipmentReply = new ShipmentReply();
            // Per package: the amount is multiplied by each package entry's NumberOfPackages.
            if (type == global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType.Fixed_Amount_Per_Package)
            {
                if (_Shipment.Packages.Count > 0)
                {
                    // The calculator is called once per package entry with that entry's
                    // NumberOfPackages times amount, and each call receives the same reply
                    // argument. For example, 2.50 over entries of 3 and 2 packages gives calls
                    // with 7.50 and 5.00, and the last call's return value is kept.
                    foreach (PackageLite package in this._Shipment.Packages)
                    {
                        shipmentReply = this.CalculateShipmentHandlingCharge(reply, amount * (decimal)package.NumberOfPackages, type, isGroundMWT);
                    }
                }
                else
                {
                    int totalPackages = 0;
                    foreach (PackageLite package in _Shipment.Packages)
                    {
                        totalPackages = totalPackages + package.NumberOfPackages;
                    }
                    shipmentReply = this.CalculateShipmentHandlingCharge(reply, amount * (decimal)totalPackages, type, isGroundMWT);
                }
            }
            else if (type == global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType.PercentageListRatePackage || type == global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType.PercentageNetFreightPackage)
            {
                // Percentage types are not scaled by package count. The shipment calculator takes
                // the percentage of whole-reply totals.
                shipmentReply = this.CalculateShipmentHandlingCharge(reply, amount, type, isGroundMWT);
            }
            return shipmentReply;
        }

        /// <summary>
        /// Adds one slot's charge to a reply's TotalCustomerHandlingCharge fields and returns the
        /// reply. With isGroundMWT false, it updates the list, net and one-rate totals, plus the
        /// multi-weight total for non-Ground services that have a positive multi-weight base
        /// charge. With isGroundMWT true, it updates only the multi-weight total, which must then
        /// be non-null.
        /// </summary>
        private ShipmentReply CalculateShipmentHandlingCharge(ShipmentReply reply, decimal amount, global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType type, bool isGroundMWT)
        {
            // Holds the percentage as a fraction. It stays 0 for the fixed types.
            decimal d = default(decimal);
            // LTL economy with Freight Direct Standard or Premium returns the reply unchanged,
            // before any total is touched or rounded.
            if (reply.Service == ServiceType.LTL_FREIGHT_SERVICE)
            {
                switch (_Shipment.LTLFreight.SpecialServices.FreightDirectOptions)
                {
                    case global::PriraVik.Rating.BusinessObjects.Enums.FreightDirectType.Standard:
                    case global::PriraVik.Rating.BusinessObjects.Enums.FreightDirectType.Premium:
                        {
                            // Do not apply the seting to Rate Reply
                            return reply;
                        }
                }
            }
            // Both fixed types add the amount as given. For per-package charges, the package
            // calculator has already multiplied it by the count.
            switch (type)
            {
                case global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType.Fixed_Amount_Per_Shipment:
                case global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType.Fixed_Amount_Per_Package:
                    // For Ground, the multi-weight total is left to the separate isGroundMWT pass,
                    // so Ground multi-weight is never charged twice in one slot pass.
                    if (!isGroundMWT)
                    {
                        reply.Charges.ListCharge.TotalCustomerHandlingCharge = reply.Charges.ListCharge.TotalCustomerHandlingCharge + amount;
                        reply.Charges.NetCharge.TotalCustomerHandlingCharge = reply.Charges.NetCharge.TotalCustomerHandlingCharge + amount;
                        reply.Charges.OneRateCharge.TotalCustomerHandlingCharge = reply.Charges.OneRateCharge.TotalCustomerHandlingCharge + amount;
                        if (reply.Service != ServiceType.Ground && reply.Charges.MultiWeightCharge != null && reply.Charges.MultiWeightCharge.BaseCharge > 0m)
                        {
                            reply.Charges.MultiWeightCharge.TotalCustomerHandlingCharge = reply.Charges.MultiWeightCharge.TotalCustomerHandlingCharge + amount;
                        }
                    }
                    else
                    {
                        reply.Charges.MultiWeightCharge.TotalCustomerHandlingCharge = reply.Charges.MultiWeightCharge.TotalCustomerHandlingCharge + amount;
                    }
                    break;
                // The list-rate percentage is taken of each charge block's own
                // TotalNetChargeWithHandling.
                case global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType.PercentageListRatePackage:
                    // Turns a whole-number percent into a fraction. For example, an amount of 10
                    // gives d = 0.10, and a TotalNetChargeWithHandling of 50.00 adds 5.00 to that
                    // block's handling total.
                    d = amount * Convert.ToDecimal(0.01);
                    if (!isGroundMWT)
                    {
                        reply.Charges.ListCharge.TotalCustomerHandlingCharge = reply.Charges.ListCharge.TotalCustomerHandlingCharge + reply.Charges.ListCharge.TotalNetChargeWithHandling * d;
                        reply.Charges.NetCharge.TotalCustomerHandlingCharge = reply.Charges.NetCharge.TotalCustomerHandlingCharge + reply.Charges.NetCharge.TotalNetChargeWithHandling * d;
                        reply.Charges.OneRateCharge.TotalCustomerHandlingCharge = reply.Charges.OneRateCharge.TotalCustomerHandlingCharge + reply.Charges.OneRateCharge.TotalNetChargeWithHandling * d;
                        if (reply.Service != ServiceType.Ground && reply.Charges.MultiWeightCharge != null && reply.Charges.MultiWeightCharge.BaseCharge > 0m)
                        {
                            reply.Charges.MultiWeightCharge.TotalCustomerHandlingCharge = reply.Charges.MultiWeightCharge.TotalCustomerHandlingCharge + reply.Charges.MultiWeightCharge.TotalNetChargeWithHandling * d;
                        }
                    }
                    else
                    {
                        reply.Charges.MultiWeightCharge.TotalCustomerHandlingCharge = reply.Charges.MultiWeightCharge.TotalCustomerHandlingCharge + reply.Charges.MultiWeightCharge.TotalNetChargeWithHandling * d;
                    }
                    break;
                // The net-freight percentage works like the list-rate case, but it is taken of
                // each block's NetFreightCharge. For example, 5 percent of 80.00 adds 4.00.
                case global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType.PercentageNetFreightPackage:
                    d = amount * Convert.ToDecimal(0.01);
                    if (!isGroundMWT)
                    {
                        reply.Charges.ListCharge.TotalCustomerHandlingCharge = reply.Charges.ListCharge.TotalCustomerHandlingCharge + reply.Charges.ListCharge.NetFreightCharge * d;
                        reply.Charges.NetCharge.TotalCustomerHandlingCharge = reply.Charges.NetCharge.TotalCustomerHandlingCharge + reply.Charges.NetCharge.NetFreightCharge * d;
                        reply.Charges.OneRateCharge.TotalCustomerHandlingCharge = reply.Charges.OneRateCharge.TotalCustomerHandlingCharge + reply.Charges.OneRateCharge.NetFreightCharge * d;
                        if (reply.Service != ServiceType.Ground && reply.Charges.MultiWeightCharge != null && reply.Charges.MultiWeightCharge.BaseCharge > 0m)
                        {
                            reply.Charges.MultiWeightCharge.TotalCustomerHandlingCharge = reply.Charges.MultiWeightCharge.TotalCustomerHandlingCharge + reply.Charges.MultiWeightCharge.NetFreightCharge * d;
                        }
                    }
                    else
                    {
                        reply.Charges.MultiWeightCharge.TotalCustomerHandlingCharge = reply.Charges.MultiWeightCharge.TotalCustomerHandlingCharge + reply.Charges.MultiWeightCharge.NetFreightCharge * d;
                    }
                    break;
            }
            // The multi-weight total is rounded to two decimals by formatting with "0.00" and
            // parsing back, both in the current culture. For example, 1.234 becomes 1.23. The
            // list, net and one-rate totals are not rounded here, and this step runs even when
            // type matched no case above.
            if (reply.Charges.MultiWeightCharge != null && decimal.TryParse(reply.Charges.MultiWeightCharge.TotalCustomerHandlingCharge.ToString("0.00"), out decimal d2))
            {
                reply.Charges.MultiWeightCharge.TotalCustomerHandlingCharge = d2;
            }
            return reply;
        }

        /// <summary>
        /// Copies a profile decimal into amount slot 1 or 2. A disabled key writes nothing, so the
        /// slot keeps its earlier value.
        /// </summary>
        private void SetHandlingChargeAmount(string profileSettingsKey)
        {
            if (this._Parser.ProfileItemEnabled(this._ProfileItems, profileSettingsKey))
            {
                // The slot comes from the key text. A key containing "Amount1" fills slot 1 and
                // any other key fills slot 2. For example,
                // "Hnd-Adv-GroundHandlingChargeAmount2-20151016" goes to HandlingChargeAmount2.
                bool @bool = profileSettingsKey.Contains("Amount1");
                decimal decimalFromProfile = this._Parser.ProfileGetDecimal(this._ProfileItems, profileSettingsKey);
                if (@bool)
                {
                    this._Shipment.HandlingCharge.HandlingChargeAmount1 = decimalFromProfile;
                    return;
                }
                this._Shipment.HandlingCharge.HandlingChargeAmount2 = decimalFromProfile;
            }
        }

        /// <summary>
        /// Reads a charge-type description from the profile and stores the matching
        /// HandlingChargeType in slot 1 or 2. The description is converted to an enum, written as a
        /// name, and parsed back. A disabled key or an unparsable value leaves the slot unchanged.
        /// </summary>
        private void SetHandlingChargeType(string profileSettingsKey)
        {
            // Collects every declared HandlingChargeType value, so the check below can reject
            // numbers that name no declared member.
            List<global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType> selectorValues = new List<global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType>();
            foreach (global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType item in Enum.GetValues(typeof(global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType)))
            {
                selectorValues.Add(item);
            }
            if (this._Parser.ProfileItemEnabled(this._ProfileItems, profileSettingsKey))
            {
                // Slot 1 is chosen when the key contains "ChargeType1". Otherwise slot 2 is used,
                // e.g. for "...HandlingChargeType2-...".
                bool chargeType = profileSettingsKey.Contains("ChargeType1");
                global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType value = global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType.NONE;
                string valueDescription = this._Parser.ProfileGetString(this._ProfileItems, profileSettingsKey);
                // Converts the profile's description text into an enum value, then into its string
                // form, for the TryParse below.
                string enumValueFromDescription = GetEnumValue.GetEnumValueFromDescription<global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType>(valueDescription).ToString();
                // TryParse accepts member names and numeric strings. A string it cannot parse
                // skips every assignment, so the slot keeps its earlier type.
                if (Enum.TryParse<global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType>(enumValueFromDescription, out value))
                {
                    // A parsed value outside the declared members, such as a bare number with no
                    // matching member, is replaced by NONE in the chosen slot instead of being
                    // stored.
                    if (selectorValues.Contains(value))
                    {
                        if (chargeType)
                        {
                            this._Shipment.HandlingCharge.HandlingChargeType1 = value;
                            return;
                        }
                        this._Shipment.HandlingCharge.HandlingChargeType2 = value;
                        return;
                    }
                    else if (chargeType)
                    {
                        this._Shipment.HandlingCharge.HandlingChargeType1 = global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType.NONE;
                    }
                    else
                    {
                        this._Shipment.HandlingCharge.HandlingChargeType2 = global::PriraVik.Rating.BusinessObjects.Enums.HandlingChargeType.NONE;
                    }
                }
            }
        }
    }
}
