/*
 * Reads a weight from the scale service and writes it into a configured screen field. ApplyAction
 * resolves IScale, calls Read, and publishes IntegrationSetControlValue with the field name and
 * the weight as text when the weight is positive. Scale errors, too-small weights and exceptions
 * are collected into one message. That message is shown through DisplayMessageEvent only when
 * ReportScaleErrors is set.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Actions
{
    public class ReadScaleValueAction : IAction
    {
        IEventAggregator _EventAggregator = null;
        IUnityContainer _Container = null;
        ILogger _Logger = null;
        IUserSecurityPermissions _SecurityRegistry = null;
        public ReadScaleValueAction(IEventAggregator eventaggregator,
            IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public void ApplyAction(ref Dictionary<string, object> Values, object settings)
        {
            ISavedScriptsAndTranslationService _SavedScriptsAndTranslationService = _Container.Resolve<ISavedScriptsAndTranslationService>();

            if (settings.GetType() == SettingType)
            {
                // The exact-type check above makes this cast succeed.
                ReadScaleSetFieldAction sst = (ReadScaleSetFieldAction)settings;

                // This stays empty unless a step below records a problem, and its length decides
                // whether a message is shown.
                string ErrorMessage = "";

                try
                {

                    IScale iscale = _Container.Resolve<IScale>();
                    ScaleResults sr = iscale.Read();
                    // A reported error skips the weight checks, so no value is written.
                    if (sr.Error)
                    {
                        ErrorMessage = sr.Message;
                    }
                    else
                    {
                        // The two checks are independent. A weight of 0 sets the error and
                        // publishes nothing, 0.0005 sets the error and is still published, 1.25 is
                        // published with no error, and a null weight does neither.
                        if (sr.Weight.HasValue && (Decimal)(sr.Weight) < 0.001M)
                        {
                            ErrorMessage = "Please place a weight on the scale.  The scale returned an invalid weight.";
                        }
                        if (sr.Weight.HasValue && (Decimal)(sr.Weight) > 0)
                        {

                            _EventAggregator.GetEvent<IntegrationSetControlValue>().Publish(
                                (new SetFieldValueEventArgs()
                                {
                                    FieldName = sst.Field.FieldName,
                                    FieldValue = ((Decimal)(sr.Weight)).ToString(),
                                })
                                );
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Failures in resolving IScale or in Read land here, prefixed with "Error
                    // reading scale: ".
                    ErrorMessage = "Error reading scale: " + ex.Message.ToString();
                }

                // When ReportScaleErrors is false, any recorded error is dropped and nothing is
                // shown.
                if (sst.ReportScaleErrors)
                {
                    if (ErrorMessage.Length > 0)
                    {
                        Message m = new Message()
                        {
                            Title = "Scale Error",
                            MessageContents = ErrorMessage,
                        };

                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                    }
                }
            }
        }

        public Type ControlForEditing
        {
            get { return typeof(ReadScaleActionPopupViewModel); }
        }

        public string Description
        {
            get { return "Read Scale set to screen"; }
        }

        public Type SettingType
        {
            get { return typeof(ReadScaleSetFieldAction); }
        }

        public Type ObjectType
        {
            get { return typeof(string); }
        }

        public bool ProceedSet
        {
            get { return false; }
        }
    }

}
