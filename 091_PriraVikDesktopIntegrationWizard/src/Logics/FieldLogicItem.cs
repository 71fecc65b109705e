/*
 * Checks a stored list of field conditions against the current screen and returns one combined
 * true or false. The screen interaction service reads each condition's source field. State and
 * Country objects are reduced to their Code. The value then passes through the condition's
 * manipulations, using the translation service resolved in the constructor. Each condition is
 * evaluated on its own, and the results are folded left to right with each condition's join
 * operation.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.DataHelper.Translation;
using System.Windows;
using PriraVik.Client.Infrastructure.Extensions;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models;
using PriraVik.Client.Infrastructure.Services.UserSettings;
using PriraVik.BusinessObjects;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using LogicItem = PriraVik.DataHelper.Translation.LogicItem;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ViewModels;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Logics
{
    public class FieldLogicItem : ILogicItem
    {
        IEventAggregator _EventAggregator = null;
        IUnityContainer _Container = null;
        ILogger _Logger = null;
        IUserSecurityPermissions _SecurityRegistry = null;
        ISavedScriptsAndTranslationService _scripts = null;

        public FieldLogicItem(
            IEventAggregator eventaggregator
            , IUnityContainer container
            , ILogger logger
            , IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // The translation service is resolved once, here, and the same instance is reused on
            // every evaluation.
            _scripts = _Container.Resolve<ISavedScriptsAndTranslationService>();
        }

        public Type ControlForEditing => typeof(FieldLogicEventEditorPopupViewModel);

        public string Description => "Check field values";

        public Type SettingType => typeof(List<LogicItem>);

        /// <summary>
        /// Returns false for null settings, for settings that are not exactly
        /// List&lt;LogicItem&gt;, or when the field reader cannot be resolved. An empty list also
        /// gives false, because result starts false and the loop never runs.
        /// </summary>
        public bool ProcessLogicEvent(ref Dictionary<string, object> Values, object persistedSettings)
        {
            if (persistedSettings == null)
                return false;
            else
            {
                if (persistedSettings.GetType() == SettingType)
                {
                    var fieldreader = _Container.Resolve<IIntegrationInteractionService>();
                    // When the field reader is missing, the failure is logged only if a logger
                    // exists and has logging enabled; otherwise it returns false silently.
                    if (fieldreader == null)
                    {
                        if (_Logger != null && _Logger.LoggingEnabled())
                        {
                            _Logger.Log("Unable to resolve IIntegrationInteractionService to find field", "Link Screen Events", Priority.Medium, 55, TraceEventType.Error);
                        }
                        return false;
                    }

                    List<CustomTranslation> special = new List<CustomTranslation>();

                    Boolean result = false;
                    bool first = true;

                    foreach (LogicItem item in (List<LogicItem>)persistedSettings)
                    {
                        object val = fieldreader.GetFieldContents(item.Column.SourceColumnName);
                        // State and Country are compared by their Code rather than the whole
                        // object, so a condition written against a code string can match them.
                        if (val is State) { val = ((State)val).Code; }
                        if (val is Country) { val = ((Country)val).Code; }
                        string p_manipulated = item.Column.Manipulations.Apply(val, _scripts.ScriptedTranslations, _scripts.SavedTranslations);
                        Boolean evalresult = item.Evaluate(p_manipulated, null);

                        // The first condition sets the starting result and its own join operation
                        // is never applied.
                        if (first)
                        {
                            result = evalresult;
                            first = false;
                        }
                        else
                        {
                            // Each later condition joins the running result with its own
                            // JoinCondition, left to right, with no precedence. Any value other
                            // than Or acts as And. For example, true, then Or false, then And
                            // false gives (true or false) and false, which is false.
                            if (item.JoinCondition == JoinOperation.Or)
                            {
                                result |= evalresult;
                            }
                            else
                            {
                                result &= evalresult;
                            }
                        }
                    }
                    return result;
                }
                return false;
            }
        }

        public Type EditingType => typeof(string);
    }
}
