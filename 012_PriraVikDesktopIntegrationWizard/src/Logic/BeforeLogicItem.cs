/*
 * Evaluates saved logic statements before a shipping event runs. It names LogicResolver as its
 * editing control and LogicStatements as its setting type. At run time it evaluates the persisted
 * statements against the object held by the before-object service. ProcessLogicEvent returns true
 * only when evaluation yields the text TRUE, ignoring case and surrounding whitespace. Null or
 * differently typed settings, or a failure to resolve the interaction service, give false. Saved
 * scripts and translations are resolved once, at construction, from the Unity container.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Logic
{
    public class BeforeLogicItem : PriraVik.Client.Infrastructure.IntegrationWizard.ILogicItem
    {
        private Microsoft.Practices.Prism.Events.IEventAggregator _EventAggregator;
        private global::Unity.IUnityContainer _Container;
        private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;
        private PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions _SecurityRegistry;

        private PriraVik.Client.Infrastructure.ISavedScriptsAndTranslationService _scripts;

        #region Constructor
        public BeforeLogicItem(Microsoft.Practices.Prism.Events.IEventAggregator eventaggregator,
            global::Unity.IUnityContainer container, PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger, PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions securityRegistry)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;

            // Resolved once here; its ScriptedTranslations and SavedTranslations are handed to
            // every evaluation in ProcessLogicEvent.
            this._scripts = global::Unity.UnityContainerExtensions.Resolve<PriraVik.Client.Infrastructure.ISavedScriptsAndTranslationService>(_Container, new global::Unity.Resolution.ResolverOverride[0]);
        }
        #endregion

        public Type ControlForEditing
        {
            // all editors will allow the previously created logic editor to be used for now.
            get { return typeof(Logic.LogicResolver); }
        }

        public string Description
        {
            get { return "Before event logic item (shipping)"; }
        }

        public Type SettingType
        {
            // the logic item for editing is a logic statement
            get { return typeof(PriraVik.DataHelper.Translation.LogicStatements); }
        }

        public bool ProcessLogicEvent(ref Dictionary<string, object> Values, object persistedSettings)
        {
            // A null setting means no logic has been saved, and it is treated as not passing.
            if (persistedSettings == null) return false;
            // This is an exact type match, so an object whose runtime type merely derives from
            // LogicStatements falls through to false.
            if (persistedSettings.GetType() == this.SettingType)
            {
                //find the before service
                PriraVik.Client.Infrastructure.Services.IIntegrationInteractionService _TranslationService = global::Unity.UnityContainerExtensions.Resolve<PriraVik.Client.Infrastructure.Services.IIntegrationInteractionService>(_Container, new global::Unity.Resolution.ResolverOverride[0]);
                // If the container yields no interaction service, evaluation stops with false, and
                // an error is logged only when a logger exists and logging is on.
                if (_TranslationService == null)
                {
                    if (_Logger != null && _Logger.LoggingEnabled())
                    {
                        _Logger.Log("Unable to resolve IIntegrationInteractionService to find field", "Link Shipping Interactions", Client.Infrastructure.Adapters.Logging.Priority.High, 55, Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                    }
                    return false;
                }

                if (persistedSettings is PriraVik.DataHelper.Translation.LogicStatements)
                {
                    PriraVik.DataHelper.Translation.LogicStatements logic = (PriraVik.DataHelper.Translation.LogicStatements)persistedSettings;
                    IIntegrationWizardBeforeObjectService BeforeInfo = global::Unity.UnityContainerExtensions.Resolve<IIntegrationWizardBeforeObjectService>(_Container, new global::Unity.Resolution.ResolverOverride[0]);
                    // The statements are evaluated against the object captured by the
                    // before-object service, using the saved script and translation tables.
                    String result = logic.Evaluate(BeforeInfo.ReceivedObject, this._scripts.ScriptedTranslations, this._scripts.SavedTranslations).ToUpper();
                    // Trim lets padded results still count: for example, " true " becomes "TRUE"
                    // and passes, while "FALSE" or any other text fails.
                    if (result.ToUpper().Trim() == "TRUE") return true;
                }

            }
            // Every path that does not reach a TRUE evaluation ends here.
            return false;

        }


        /// <summary>
        /// The string type admits the blank string that some quick-create paths pass.
        /// </summary>
        public Type EditingType
        {
            // the editor of the item uses a string. some of the quick create just pass a blank string
            get { return typeof(string); }
        }
    }
}
