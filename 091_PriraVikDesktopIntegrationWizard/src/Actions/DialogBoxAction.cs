/*
 * Shows a modal message box configured by DialogBoxSettings and sends the user's choice back to
 * the integration wizard engine. ApplyAction first checks that the settings object is exactly
 * DialogBoxSettings and that a wizard is active. It then turns the stored image and button choices
 * into WPF message box values, waits for the user, converts the result into a DialogBoxStatus and
 * passes it to the engine's ProcessEvent. The event ID it raises is the same string that
 * DialogBoxSelectionMadeEvent uses as its ListeningID, so a wizard step listening for that event
 * can react once the dialog closes.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ViewModels;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure.Integration;
using MessageBox = System.Windows.MessageBox;
using MessageBoxResult = System.Windows.MessageBoxResult;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Actions
{
    /// <summary>
    /// An action the wizard can attach to a step. The wizard engine is not stored in a field;
    /// ApplyAction looks it up through the container each time it runs.
    /// </summary>
    public class DialogBoxAction : IAction
    {
        IEventAggregator _EventAggregator = null;
        IUnityContainer _Container = null;
        ILogger _Logger = null;
        IUserSecurityPermissions _SecurityRegistry = null;

        public DialogBoxAction(
            IEventAggregator eventaggregator
            , IUnityContainer container
            , ILogger logger
            , IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        /// <summary>
        /// A null st throws NullReferenceException at GetType. A subclass of DialogBoxSettings
        /// fails the exact type comparison, so in that case no dialog is shown and no event is
        /// raised.
        /// </summary>
        public void ApplyAction(ref Dictionary<string, object> Values, object st)
        {
            if (st.GetType() == this.SettingType)
            {
                IIntegrationWizardEngine _scriptEngine = null;
                try
                {
                    // Outside the wizard, the action returns before showing anything, because the
                    // result can only be sent back to the wizard engine. If resolution throws, the
                    // exception is swallowed and the action returns without showing the dialog.
                    var eng = _Container.Resolve<ISelectedIntegration>();
                    if (eng.IsWizard)
                    {
                        _scriptEngine = _Container.Resolve<IIntegrationWizardEngine>();
                    }
                    else
                    {
                        //ignore as we can only back populate the wizard engine
                        return;
                    }
                }
                catch (Exception)
                {
                    //ignore as we can only back populate the wizard engine
                    return;
                }

                // This cast cannot fail, because the exact type was checked above.
                DialogBoxSettings dsettings = ((DialogBoxSettings)st);
                MessageBoxImage imgtype = MessageBoxImage.None;
                MessageBoxButton btntype = MessageBoxButton.OK;

                // Error maps to Hand and Information maps to Asterisk, which WPF treats as the
                // same icons as Error and Information. Any image value not listed here keeps the
                // None assigned above.
                switch (dsettings.Image)
                {
                    case DialogBoxImageTypes.Error:
                        {
                            imgtype = MessageBoxImage.Hand;
                            break;
                        }
                    case DialogBoxImageTypes.Exclamation:
                        {
                            imgtype = MessageBoxImage.Exclamation;
                            break;
                        }
                    case DialogBoxImageTypes.Information:
                        {
                            imgtype = MessageBoxImage.Asterisk;
                            break;
                        }
                    case DialogBoxImageTypes.None:
                        {
                            imgtype = MessageBoxImage.None;
                            break;
                        }
                    case DialogBoxImageTypes.Question:
                        {
                            imgtype = MessageBoxImage.Question;
                            break;
                        }
                }
                // None and Ok both give a single OK button. Any unlisted value also ends up with
                // OK through the default assigned above.
                switch (dsettings.Buttons)
                {
                    case DialogBoxButtonTypes.None:
                        {
                            btntype = MessageBoxButton.OK;
                            break;
                        }
                    case DialogBoxButtonTypes.Ok:
                        {
                            btntype = MessageBoxButton.OK;
                            break;
                        }
                    case DialogBoxButtonTypes.OkCancel:
                        {
                            btntype = MessageBoxButton.OKCancel;
                            break;
                        }
                    case DialogBoxButtonTypes.YesNo:
                        {
                            btntype = MessageBoxButton.YesNo;
                            break;
                        }
                    case DialogBoxButtonTypes.YesNoCancel:
                        {
                            btntype = MessageBoxButton.YesNoCancel;
                            break;
                        }
                }

                // MessageBox.Show blocks until the box is closed, so the engine hears about it
                // only after the user has answered. Cancel is passed as the default result.
                MessageBoxResult result = MessageBox.Show(dsettings.Message, dsettings.Title, btntype, imgtype, MessageBoxResult.Cancel);

                // Starts at Ok, so a result not listed in the switch below is reported as Ok.
                DialogBoxStatus status = DialogBoxStatus.Ok;

                // A None result is reported as Cancel, so listeners see the same status as for an
                // explicit Cancel. For example, Yes gives Yes, while None or Cancel both give
                // Cancel.
                switch (result)
                {
                    case MessageBoxResult.Cancel:
                        {
                            status = DialogBoxStatus.Cancel;
                            break;
                        }
                    case MessageBoxResult.No:
                        {
                            status = DialogBoxStatus.No;
                            break;
                        }
                    case MessageBoxResult.None:
                        {
                            status = DialogBoxStatus.Cancel;
                            break;
                        }
                    case MessageBoxResult.OK:
                        {
                            status = DialogBoxStatus.Ok;
                            break;
                        }
                    case MessageBoxResult.Yes:
                        {
                            status = DialogBoxStatus.Yes;
                            break;
                        }
                }

                // The arguments carry the status, the event ID and the ListeningID from the
                // settings. The ListeningID lets a listener tell which configured dialog produced
                // the result when a wizard has several.
                Dictionary<string, object> args = new Dictionary<string, object>();
                args.Add("DialogBoxActionResults_20150610", status);
                args.Add("EventID", "DilBxCplt_530E464F-3727-4F1B-82BE-9CE0628FA14B");
                args.Add("DialogBoxListeningEventID_20150624", dsettings.ListeningID);

                // The first argument repeats the EventID entry, so the engine can route this call
                // to the dialog box selection event whose ListeningID is the same string.
                _scriptEngine.ProcessEvent("DilBxCplt_530E464F-3727-4F1B-82BE-9CE0628FA14B", args);
            }
        }
        /// <summary>
        /// The editor view model that is opened when this action's settings are edited.
        /// </summary>
        public Type ControlForEditing => typeof(DialogBoxActionPopupViewModel);

        public string Description => "Dialog Box";

        /// <summary>
        /// ApplyAction compares against this type exactly, so the stored settings must be
        /// DialogBoxSettings itself.
        /// </summary>
        public Type SettingType =>
            typeof(Models.DialogBoxSettings);

        public Type ObjectType => typeof(string);

        public bool ProceedSet => false;
    }
}
