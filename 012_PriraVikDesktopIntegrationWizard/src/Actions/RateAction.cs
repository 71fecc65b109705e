/*
 * Re-rates a shipment when a wizard workflow passes it an AfterShipment or an
 * AfterAddPackageToShipmentModel, then raises a follow-up wizard event that carries the charges.
 * ApplyAction first checks the "Object" value and the settings type, then requires the selected
 * integration to be a wizard. It picks a rating engine either by the full type name in
 * RateActionSettings or from the transaction store. It rates an adjusted clone of the shipment and
 * wraps the charges, together with the incoming event's shipment, reply, user and machine data, in
 * a ShipmentRateAfterProcess. That object goes to the wizard engine under the
 * AfterRatePackageEvent ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.ViewModels;
using PriraVik.Client.Infrastructure;
using PriraVik.BusinessObjects.Shipping;
using System.Windows;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions
{
    public class RateAction : IAction
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        public RateAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        /// <summary>
        /// Writes an error entry only when a logger was injected and it reports logging as enabled;
        /// otherwise the message is dropped silently.
        /// </summary>
        private void LogError(string s)
        {
            if (_Logger != null && _Logger.LoggingEnabled())
            {
                _Logger.Log(s, "Link Shipping Interactions", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, 56, TraceEventType.Error);
            }
        }
        /// <summary>
        /// Each guard returns silently: null settings, no "Object" key, an object of another type,
        /// or settings of another type all end the call with no message and no event. A null Values
        /// dictionary is not guarded and throws ArgumentNullException from the LINQ Count call.
        /// </summary>
        public void ApplyAction(ref Dictionary<string, object> Values, object st)
        {
            if (st == null)
                return;

            if (Values.Count(k => k.Key == "Object") < 1)
                return;

            if (Values.First(k => k.Key == "Object").Value is AfterAddPackageToShipmentModel == false && Values.First(k => k.Key == "Object").Value is AfterShipment == false)
                return;

            // This compares exact runtime types, so a class derived from RateActionSettings is
            // rejected here even though the cast below would accept it.
            if (st.GetType() != SettingType)
                return;

            RateActionSettings Settings = (RateActionSettings)st;
            
            ISelectedIntegration integration = _Container.Resolve<ISelectedIntegration>();
            ISavedScriptsAndTranslationService _SavedScriptsandTranslationService = _Container.Resolve<ISavedScriptsAndTranslationService>();
            IIntegrationWizardEngine wizardEngine = null;
            // Non-wizard integrations stop here. If resolving the integration or the engine
            // throws, the exception is swallowed, wizardEngine stays null and the method carries
            // on into rating.
            try
            {
                ISelectedIntegration mod = _Container.Resolve<ISelectedIntegration>();
                if (mod.IsWizard)
                {
                    wizardEngine = _Container.Resolve<IIntegrationWizardEngine>();
                }
                else
                {
                    return;
                }

            }
            catch (Exception)
            {
            }

            // This check runs before engine selection, so a missing store stops the action even
            // when the settings name an engine directly.
            var tstore = _Container.Resolve<ITransactionStore>();
            if (tstore == null)
            {
                PriraVik.Client.Infrastructure.Message InformationMessage = new PriraVik.Client.Infrastructure.Message();
                InformationMessage.Title = "Transaction Store Missing";
                InformationMessage.MessageContents = "The Transaction Store is missing, please verify the module is in the framework.";
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(InformationMessage);
                return;
            }

            IRate ratingService = null;

            // A non-blank RatingEngineType must equal an engine's Type.FullName exactly, namespace
            // included. A blank or whitespace-only value falls back to the transaction store's
            // IRate provider.
            if (Settings.RatingEngineType != null && Settings.RatingEngineType.Trim() != "")
            {
                // Unity's ResolveAll yields named registrations only. The loop does not break, so
                // if two engines share a full name, the last match in enumeration order is used.
                var rateEngines = _Container.ResolveAll<IRate>();
                bool found = false;
                foreach (var engine in rateEngines)
                {
                    if (engine.GetType().FullName == Settings.RatingEngineType)
                    {
                        ratingService = engine;
                        found = true;
                    }
                }

                if (!found)
                {
                    PriraVik.Client.Infrastructure.Message InformationMessage = new PriraVik.Client.Infrastructure.Message();
                    InformationMessage.Title = "Rate Service Missing";
                    InformationMessage.MessageContents = "The Rate Service `" + Settings.RatingEngineType + "` is missing, please verify the module is in the framework.";
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(InformationMessage);
                    return;
                }


            }
            else
            {
                // The transaction store supplies the provider registered for IRate; a null result
                // shows a message and stops.
                ratingService = (IRate)tstore.ResolveTransacationProvider(typeof(IRate));
                if (ratingService == null)
                {
                    PriraVik.Client.Infrastructure.Message InformationMessage = new PriraVik.Client.Infrastructure.Message();
                    InformationMessage.Title = "Rate Service";
                    InformationMessage.MessageContents = "The rating service is missing, please verify the module is in the framework.";
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(InformationMessage);
                    return;
                }

            }
            
            object o = Values.FirstOrDefault(k => k.Key == "Object").Value;
            ShipmentRateAfterProcess rs = new ShipmentRateAfterProcess();
            // The type check above guarantees that one branch runs, and the AfterShipment test
            // comes first.
            if (o is AfterShipment)
            {
                AfterShipment m = (AfterShipment)Values.FirstOrDefault(k => k.Key == "Object").Value;

                string originalAccountNumber = m.shipment.Sender.AccountNumber;
                PaymentTypes originalPaymentType = m.shipment.Payment.PaymentType;
                string originalPaymentAccountNumber = m.shipment.Payment.AccountNumber;

                // Rating works on a clone whose payment type is forced to Sender. With
                // OverrideAccountNumber set, the sender and payment account numbers both become
                // Settings.AccountNumber; without it, the payment account number is left as it
                // was.
                Shipment s = m.shipment.Clone();
                s.Payment.PaymentType = PaymentTypes.Sender;
                
                if (Settings.OverrideAccountNumber)
                {
                    s.Sender.AccountNumber = Settings.AccountNumber;
                    s.Payment.PaymentType = PaymentTypes.Sender;
                    s.Payment.AccountNumber = Settings.AccountNumber;
                }

                // With three packages, packages 1 and 2 are removed from the clone and only
                // package 0 is rated, which is why packageIndex is reported as 0 below.
                if (s.Packages.Count > 1)
                {
                    //I need to get rid of other packages and make sure the package I am concerned with is in the first position.
                    Package p = s.Packages[0];
                    s.Packages.Clear();
                    s.Packages.Add(p);

                }

                // Only the Charges of the reply are kept.
                ShipmentReply replyRate = ratingService.Rate(s);


                // The payload carries m.shipment and m.reply from the incoming event rather than
                // the rated clone s.
                rs = new ShipmentRateAfterProcess()
                {
                    ComputerName = m.ComputerName,
                    packageIndex = 0,
                    ProcessTime = m.ProcessTime,
                    RateReply = replyRate.Charges,
                    reply = m.reply,
                    shipment = m.shipment,
                    UserName = m.UserName,
                };

            }
            else if (o is AfterAddPackageToShipmentModel)
            {
                // This branch prepares the clone the same way, except that every package on the
                // clone is rated and m.packageIndex is passed through unchanged.
                AfterAddPackageToShipmentModel m = (AfterAddPackageToShipmentModel)Values.FirstOrDefault(k => k.Key == "Object").Value;

                string originalAccountNumber = m.shipment.Sender.AccountNumber;
                PaymentTypes originalPaymentType = m.shipment.Payment.PaymentType;
                string originalPaymentAccountNumber = m.shipment.Payment.AccountNumber;

                Shipment s = m.shipment.Clone();
                s.Payment.PaymentType = PaymentTypes.Sender;

                if (Settings.OverrideAccountNumber)
                {
                    s.Sender.AccountNumber = Settings.AccountNumber;
                    s.Payment.PaymentType = PaymentTypes.Sender;
                    s.Payment.AccountNumber = Settings.AccountNumber;
                }

                ShipmentReply replyRate = ratingService.Rate(s);


                rs = new ShipmentRateAfterProcess()
                {
                    ComputerName = m.ComputerName,
                    packageIndex = m.packageIndex,
                    ProcessTime = m.ProcessTime,
                    RateReply = replyRate.Charges,
                    reply = m.reply,
                    shipment = m.shipment,
                    UserName = m.UserName,
                };

            }

            // "EventID" repeats the ID given to ProcessEvent. The unqualified Constants resolves
            // to the class in this Actions namespace, because the enclosing namespace is searched
            // before the file-level using of Models.
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("Object", rs);
            dic.Add("EventID", Constants.AfterRatePackageEvent);
            wizardEngine.ProcessEvent(Constants.AfterRatePackageEvent, dic);
        }

        /// <summary>
        /// Type of the view model the wizard opens to edit RateActionSettings.
        /// </summary>
        public Type ControlForEditing
        {
            get { return typeof(RerateActionSetupPopupViewModel); }

        }

        public string Description
        {
            get { return "Rate Package Details"; }
        }

        public Type ObjectType
        {
            get { return typeof(string); }
        }

        public bool ProceedSet
        {
            get { return false; }
        }

        /// <summary>
        /// ApplyAction compares the settings' runtime type against this exact type.
        /// </summary>
        public Type SettingType
        {
            get { return typeof(RateActionSettings); }
        }
    }

    [Serializable()]
    public class RateActionSettings
    {
        public bool OverrideAccountNumber { get; set; }
        public string AccountNumber { get; set; }
        public string IntegrationUniqueID { get; set; }
        public string RatingEngineType { get; set; }
        /// <summary>
        /// With these defaults there is no account override and RatingEngineType is blank, so new
        /// settings use the transaction store's rating provider.
        /// </summary>
        public RateActionSettings()
        {
            OverrideAccountNumber = false;
            AccountNumber = "";
            IntegrationUniqueID = "";
            RatingEngineType = "";
        }


    }

    /// <summary>
    /// Payload of the after-rate event; each property carries a DescriptionAttribute text.
    /// </summary>
    [Serializable()]
    public class ShipmentRateAfterProcess
    {
        [DescriptionAttribute("Rate Reply")]
        public Charges RateReply { get; set; }
        [DescriptionAttribute("Shipment")]
        public Shipment shipment { get; set; }
        [DescriptionAttribute("Reply")]
        public ShipmentReply reply { get; set; }
        [DescriptionAttribute("Package Index")]
        public int packageIndex { get; set; }
        [DescriptionAttribute("Process Time")]
        public DateTime ProcessTime { get; set; }
        [DescriptionAttribute("Computer Name")]
        public string ComputerName { get; set; }
        [DescriptionAttribute("User Name")]
        public string UserName { get; set; }
        public ShipmentRateAfterProcess()
        {
            shipment = null;
            reply = null;
            // -1 means no package index has been set; both ApplyAction branches overwrite it, with
            // 0 or the incoming index. RateReply starts as an empty Charges rather than null.
            packageIndex = -1;
            ProcessTime = DateTime.Now;
            ComputerName = "";
            UserName = "";
            RateReply = new Charges();
        }
    }


}
